/*
 * Builds a water map of islands for a set of players and sets up trigger-driven enemy camps. Main
 * reads the mapSize variable to size the map, picks one of three terrains and fills the map with
 * water. It then raises a main island and four more, each behind a random check, and places
 * players and quest areas. After that it fills the land with hills, forests, mines, animals,
 * berries, trees, fish and nuggets, using constraints built once up front. The two Core_MakeCamp
 * methods each place a spawner and chain timer triggers that deploy units and march them to a
 * target. Both share the m_CurrentCampIndex counter and the m_MaxPopAllowed cap, and their trigger
 * calls carry no trigger index, so the order of the calls decides which trigger each condition and
 * effect joins.
 */
using System;
using System.Collections.Generic;

public partial class RMScript : RandomMap {

  public RMScript() {
  }

  public Dictionary<string, RMScript.TerrainData> terrainList = new Dictionary<string, RMScript.TerrainData>();

  public Dictionary<TerrainPickerRegionType, RMScript.AnimalCollective> animalList = new Dictionary<TerrainPickerRegionType, RMScript.AnimalCollective>();

  private Class playerGroupingClass = new Class("player Grouping");

  private string m_PopupTextResourceBonus = "{61954}";

  // this is the starting index of our trigger names
  // each time we create a trigger we use this number as the index and then increase the index by 1
  private int m_CurrentCTTriggerIndex = 1001;
  private int m_CurrentCHTriggerIndex = 1001;

  private int m_TechStatusActive = 2;
  private int m_TechStatusObtainable = 1;
  /// <summary>
  /// Eight entries; the three age tables below each have eight rows of three columns, so a row
  /// index valid here is valid in all four arrays.
  /// </summary>
  private int[] m_TechData_Start = new int[] { 74, 113, 780, 833, 1916, 1420, 1576, 2364 };

  private int[,] m_TechData_Age = new int[,] {
    { 0, 1, 2 },
    { 110, 111, 112 },
    { 773, 774, 775 },
    { 830, 831, 832 },
    { 1917, 1918, 1919 },
    { 1483, 1418, 1419 },
    { 1573, 1574, 1575 },
    { 2365, 2366, 2367 },
  };
  private int[,] m_TechData_ChampionAge = new int[,] {
    { 0, 1498, 1179 },
    { 110, 111, 112 },
    { 1777, 1499, 1181 },
    { 1757, 1500, 1180 },
    { 1917, 1992, 1993 },
    { 1483, 1501, 1505 },
    { 1744, 1646, 1648 },
    { 2365, 2467, 2468 },
  };
  /// <summary>
  /// All but four slots hold -1, so a lookup here can return -1 where the other two age tables hold
  /// a real value.
  /// </summary>
  private int[,] m_TechData_DummyAge = new int[,] {
    { -1, -1, -1 },
    { 442, 443, 444 },
    { -1, -1, -1 },
    { -1, -1, -1 },
    { -1, -1, -1 },
    { 1484, -1, -1 },
    { -1, -1, -1 },
    { -1, -1, -1 },
  };
  private int _gtCurrentTrackingIndex = 1001;
  private readonly int _gtLevelsPerTier = 5;
  private readonly int _gtMaxPlayerLevel = 40;
  /// <summary>
  /// new[] infers float from the float literals, so the int literals 225, 450 and 700 are converted
  /// implicitly and the array holds five floats like the two DPS arrays.
  /// </summary>
  private readonly float[] _gtNuggetHp = new[] { 150f, 180f, 225, 450, 700 };
  private readonly float[] _gtNuggetMeleeDps = new[] { 0.18f, 0.18f, 0.27f, 0.55f, 0.7f };
  private readonly float[] _gtNuggetRangedDps = new[] { 0.15f, 0.15f, 0.27f, 0.55f, 0.7f };
  private readonly string _gtPlayerTier = "GT_PlayerTier";
  private readonly int _gtStartingPlayerLevel = 20;

  private int m_CurrentCampIndex = 1001;
  private int m_CurrentGroupIndex = 1001;
  private int m_CurrentForceCompleteIndex = 1;
  // this is the starting index of our object names
  // each time we create a trigger we use this number as the index and then increase the index by 1
  private int m_CurrentObjectIndex = 1;
  // this is the starting index of our area names
  // each time we create a trigger we use this number as the index and then increase the index by 1
  private int m_CurrentAreaIndex = 1;
  // this is the maximum mayor starting pop for this game type.
  private int m_MaxPopAllowed = 180;

  ///////////////////////////////////////////////
  //                                           //
  // TRIGGER FUNCTIONS TO BE USED IN THE SCRIPT //
  //                                           //
  ///////////////////////////////////////////////

  // Attacker spawn function: village version
  private int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount = 0, int nPredefinedArmyID = -1) {
    // Returns -1 before creating anything when there is no area or no factory unit, so
    // m_CurrentCampIndex advances only for a camp that was built; otherwise returns the spawn
    // trigger's index. Every army, factory, constraint and trigger name below embeds the current
    // camp index, which keeps one camp's names apart from the next.
    if(spawnArea == null || string.IsNullOrEmpty(strFactoryUnit)) {
      return -1;
    }

    // used to convert the string to metres for the trigger location
    float locationX, locationZ;
    // Both camp methods advance the same m_CurrentCampIndex, so their indices interleave; the
    // differing prefix shows which method built a camp.
    string campPrefix = "UtilsCA_CAMPA_";
    string deployFlag = "true";
    // this gets the trigger location string generated
    string triggerLocation = null;
    // this is the index of the trigger we use to move the army
    int TriggerMoveIndex = -1;
    int TriggerLoopIndex = -1;
    // this is the index of the trigger we use to deploy our unit
    int TriggerSpawnIndex = -1;
    // create the deployment army
    int deployArmy = nPredefinedArmyID;
    // A caller can pass an existing army in nPredefinedArmyID so units from more than one camp go
    // to it; the default -1 creates a fresh army named after this camp.
    if(deployArmy == -1) {
      deployArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
    }

    // add the spawner factory
    ObjectDef spawnFactory = new ObjectDef((campPrefix + m_CurrentCampIndex + "_FACTORY"));
    spawnFactory.AddItem(strFactoryUnit, 1, 0f);
    spawnFactory.AddToClass(cSpawnerClass);

    // A zero or negative edge or class distance adds no constraint, so the factory may sit
    // anywhere in spawnArea.
    if(nEdgeDist > 0.0f) {
      Constraint spawnerEdgeConstraint = new EdgeDistanceConstraint((campPrefix + m_CurrentCampIndex + "_EDGE"), spawnArea, nEdgeDist);
      spawnFactory.AddConstraint(spawnerEdgeConstraint);
    }
    if(nClassDist > 0) {
      Constraint spawnerClassConstraint = new ClassDistanceConstraint((campPrefix + m_CurrentCampIndex + "_CLASS"), cSpawnerClass, nClassDist);
      spawnFactory.AddConstraint(spawnerClassConstraint);
    }

    // One factory is placed for playerID somewhere inside the area, so its real position is read
    // back from the placed unit rather than assumed.
    spawnFactory.PlaceInArea(playerID, spawnArea, 1);

    // Grab the unit location
    RandomMap.GetUnitPosition(spawnFactory.GetUnitPlacedOfPlayer(playerID), out locationX, out locationZ);
    // This point is where units deploy and the point the spawner army is checked against.
    triggerLocation = RandomMap.GetTriggerLocationString(locationX, locationZ);

    // add the spawn factory to the army list
    int spawnArmy = RandomMap.CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
    // Putting the factory in its own army lets the spawn trigger test the factory's distance to
    // its placed point.
    RandomMap.AddUnitsToArmy(playerID, spawnArmy, spawnFactory.mID);

    if(!string.IsNullOrEmpty(strCampGrouping)) {
      // The grouping is placed at the factory's position shifted by offsetX and offsetZ, under the
      // same prefix and camp index.
      UtilsAH_AddGrouping(playerID, strCampGrouping, locationX + offsetX, locationZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
    }
    {
      if(!string.IsNullOrEmpty(strTargetLoc)) {
        if(bForceArmy) {
          // Created before the move trigger so its index can be handed to the move effect; once
          // started, it re-issues the move order to the deploy army on a fixed 19 timer.
          TriggerLoopIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP"), false, false, true);
          TriggerCondition_Timer(19);
          TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true");
        }

        // Create a trigger to move the attacker army
        TriggerMoveIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE"), false, false);
        // send the attacking army to the player target, and start the loop trigger if there is one
        TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true", TriggerLoopIndex);
      }

      // Everything up to the next CreateTrigger call joins this spawn trigger: the timer, the
      // checks below, then the deploy and move effects.
      TriggerSpawnIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN"), true, false, true);
      TriggerCondition_Timer(nSpawnInterval);

      // if we want to check the spawner position
      if(spawnArmy > -1) {
        // Holds spawning unless the spawner army is within 10 of the point read back after
        // placement.
        TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmy, triggerLocation, "<", 10);
      }
      if(MaintainCount > 0) {
        // Spawning pauses once the player has MaintainCount of the deploy unit.
        TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
      }

      if(!string.IsNullOrEmpty(strReqQuestVar)) {
        // Any nonzero value in the named quest variable holds spawning.
        TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
      }

      // Spawning pauses while the player has m_MaxPopAllowed or more population, and stops for good
      // once ATTACK_COMPLETE is no longer 0.
      TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
      TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
      // Send the units from the platform
      TriggerEffect_ArmyDeploy(playerID, deployArmy, strDeployUnit, triggerLocation, 1, deployFlag);
      // Each deploy fires the move trigger, which sends the deploy army to strTargetLoc and starts
      // the loop trigger when bForceArmy created one; with no target, units stay at the deploy
      // point.
      if(TriggerMoveIndex > -1) {
        TriggerEffect_FireEvent(TriggerMoveIndex);
      }

      if(nStartDelay > 0) {
        // SetTriggerActive runs before the next CreateTrigger so it switches off the spawn
        // trigger; the start trigger then fires the spawn trigger once nStartDelay has passed.
        // Swapping the two calls would disable the start trigger instead.
        RandomMap.SetTriggerActive(false);
        CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_START"), true, false);
        TriggerCondition_Timer(nStartDelay);
        TriggerEffect_FireEvent(TriggerSpawnIndex);
      }

      // Advanced only after every name for this camp has been built, so all of them share one
      // index.
      m_CurrentCampIndex++;
      return TriggerSpawnIndex;
    }
  }

  /// <summary>
  /// Builds the same camp as Core_MakeCampInArea but anchored at fractional map coordinates locX,
  /// locZ. It adds optional factory constraints, a placement ring from minFactoryDistance to
  /// maxFactoryDistance around that point, and an adjustable loop delay. It has no early exit. With
  /// no factory unit it still builds every trigger, units deploy straight at the converted point,
  /// and the spawner distance check is left out because spawnArmy stays -1.
  /// </summary>
  private int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping = null, float offsetX = 0, float offsetZ = 0, bool bRotate = false, string strReqQuestVar = null, int MaintainCount = 0, List<Constraint> factoryConstraints = null, float minFactoryDistance = 0, float maxFactoryDistance = 5, float nLoopDelay = 19, int nPredefinedArmyID = -1) {
    // used to grab the real units X and Z location
    float locationX, locationZ;
    string campPrefix = "UtilsCA_CAMPL_";
    string deployFlag = "true";
    // this is the trigger location for our spawner
    string triggerLocation = null;
    // this is the index of the trigger we use to move the army
    int TriggerMoveIndex = -1;
    int TriggerLoopIndex = -1;
    // this is the index of the trigger we use to deploy our unit
    int TriggerSpawnIndex = -1;
    int spawnArmy = -1;
    // create the deployment army
    int deployArmy = nPredefinedArmyID;
    if(deployArmy == -1) {
      deployArmy = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_DEPLOY");
    }
    // create the spawner
    if(!string.IsNullOrEmpty(strFactoryUnit)) {
      ObjectDef spawnFactory = new ObjectDef(campPrefix + m_CurrentCampIndex + "_FACTORY");
      spawnFactory.AddItem(strFactoryUnit, 1, 0f);
      // The factory lands between these distances from (locX, locZ); the defaults are 0 and 5.
      spawnFactory.SetMinDistance(minFactoryDistance);
      spawnFactory.SetMaxDistance(maxFactoryDistance);
      spawnFactory.AddToClass(cSpawnerClass);
      // A null list adds nothing; each listed constraint is shared, not copied per camp.
      if(factoryConstraints != null) {
        foreach(Constraint factoryConstraint in factoryConstraints) {
          spawnFactory.AddConstraint(factoryConstraint);
        }
      }
      spawnFactory.PlaceAtLoc(playerID, locX, locZ, 1);

      // Grab the unit location
      RandomMap.GetUnitPosition(spawnFactory.GetUnitPlacedOfPlayer(playerID), out locationX, out locationZ);
      // this sets our trigger location string
      triggerLocation = RandomMap.GetTriggerLocationString(locationX, locationZ);

      // add the spawn factory to the army list
      spawnArmy = CreateArmy(playerID, campPrefix + m_CurrentCampIndex + "_ARMY_SPAWN");
      AddUnitsToArmy(playerID, spawnArmy, spawnFactory.mID);
    } else {
      // With no factory there is nothing to read back, so the fractions are converted to metres
      // directly; offsets and the deploy point use this converted position.
      locationX = RandomMap.XFractionToMeters(locX);
      locationZ = RandomMap.ZFractionToMeters(locZ);
      triggerLocation = RandomMap.GetTriggerLocationString(locationX, locationZ);
    }

    // Do the grouping
    if(!string.IsNullOrEmpty(strCampGrouping)) {
      UtilsAH_AddGrouping(playerID, strCampGrouping, locationX + offsetX, locationZ + offsetZ, campPrefix, m_CurrentCampIndex, bRotate);
    }

    // if we have a target loction, then we should move troops to it
    if(!string.IsNullOrEmpty(strTargetLoc)) {
      if(bForceArmy) {
        TriggerLoopIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_LOOP"), false, false, true);
        // nLoopDelay defaults to 19, the same value the area version uses as a fixed timer.
        TriggerCondition_Timer(nLoopDelay);
        TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true");
      }

      TriggerMoveIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_MOVE"), false, false);
      TriggerEffect_ArmyMove(playerID, deployArmy, strTargetLoc, "true", TriggerLoopIndex);
    }

    TriggerSpawnIndex = CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_SPAWN"), true, false, true);
    // Intervals of 5 or less get trigger priority 4; longer intervals keep whatever priority
    // CreateTrigger set.
    if(nSpawnInterval <= 5) {
      SetTriggerPriority(4);
    }
    TriggerCondition_Timer(nSpawnInterval);

    // if we want to check the spawner position
    if(spawnArmy > -1) {
      TriggerCondition_ArmyDistanceToPoint(playerID, spawnArmy, triggerLocation, "<", 10);
    }
    if(MaintainCount > 0) {
      TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
    }
    if(!string.IsNullOrEmpty(strReqQuestVar)) {
      TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
    }

    // Same hold conditions as the area version: the population cap from m_MaxPopAllowed and a zero
    // ATTACK_COMPLETE quest variable.
    TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
    TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
    // Send the units from the platform
    TriggerEffect_ArmyDeploy(playerID, deployArmy, strDeployUnit, triggerLocation, 1, deployFlag);
    if(TriggerMoveIndex > -1) {
      TriggerEffect_FireEvent(TriggerMoveIndex);
    }

    if(nStartDelay > 0) {
      // Must precede the start trigger's CreateTrigger so it deactivates the spawn trigger, which
      // the start trigger later fires.
      SetTriggerActive(false);
      CreateTrigger((campPrefix + m_CurrentCampIndex + "_TRIGGER_START"), true, false);
      TriggerCondition_Timer(nStartDelay);
      TriggerEffect_FireEvent(TriggerSpawnIndex);
    }

    m_CurrentCampIndex++;
    return TriggerSpawnIndex;
  }

  /// <summary>
  /// Builds the map in a fixed order: size, terrain and water, islands, players, quest areas, then
  /// scenery and resources. Status text advances from 0.01 to 1.0 along the way. Later placements
  /// rely on classes such as thisPlayer, questArea and forestClass, which earlier steps fill.
  /// </summary>
  public override void Main() {
    // Pre-load map data.
    UtilsGT_PreInit();

    RandomMap.SetStatusText("", 0.01f);

    // calculate map size based on number of players
    String mapSizeCode = RandomMap.VariableGet("mapSize", "Standard");
    // sizeMultiplier feeds the square root below and forestMultiplier scales nearly every resource
    // count; Standard, and any unrecognised mapSize, keeps 30000 and 2.
    int sizeMultiplier = 30000;
    // this is used later but we need to declare it here
    int forestMultiplier = 2;
    if(String.Compare(mapSizeCode, "Small", true) == 0) {
      // doing this because we have 4 players on this map as standard
      sizeMultiplier = 18000;
      forestMultiplier = 1;
    } else if(String.Compare(mapSizeCode, "Large", true) == 0) {
      // doing this because we have 4 players on this map as standard
      sizeMultiplier = 42000;
      forestMultiplier = 4;
    }
    // The side length in metres is 2.5 times the square root, truncated: Standard gives 2.5 ×
    // 173.2 = 433, Small 335 and Large 512.
    int mapSize = (int)(2.5 * System.Math.Sqrt(sizeMultiplier));

    RandomMap.Info("Map size=" + mapSize.ToString() + "m x " + mapSize.ToString() + "m");
    RandomMap.SetMapSize(mapSize, mapSize);

    // Any result other than 0 or 1 selects Greek Rocky.
    int rand = RandomMap.RandInt(0, 2);
    if(rand == 0) {
      GetTerrain("Greek Coast");
    } else if(rand == 1) {
      GetTerrain("Greek Isles");
    } else {
      GetTerrain("Greek Rocky");
    }

    // The whole map starts as water; waterType and baseMix are read only after the terrain choice
    // above.
    RandomMap.InitializeAsWater(waterType, 5, 2);
    RandomMap.SetMapType("Water"); // for commands that check terrain type (e.g. TownCenter)

    // Text
    RandomMap.SetStatusText("", 0.1f);

    // Set up classes.
    Class thisPlayer = new Class("player");
    Class cliffClass = new Class("cliff");
    Class forestClass = new Class("forest");
    Class WaterClass = new Class("Water");
    Class questTargets = new Class("questTargets");
    Class questArea = new Class("questArea");
    Class hill = new Class("hill");

    // Constraints
    Constraint avoidAll = new ClassDistanceConstraint("avoid all", Class.All, 2.0f);
    Constraint avoidWater = new TerrainDistanceConstraint("avoid water", "Land", false, 5.0f);
    Constraint landConstraint = new TerrainDistanceConstraint("land constraint", "Land", true, 3.0f);
    Constraint avoidForest = new ClassDistanceConstraint("avoid forest", forestClass, 5.0f);
    Constraint avoidPlayerNear = new ClassDistanceConstraint("keep away from the player", thisPlayer, 35.0f);
    Constraint avoidQuestArea = new ClassDistanceConstraint("keep away from quest areas", questArea, 20.0f);
    Constraint avoidQuestTargets = new ClassDistanceConstraint("quest target constraint", questTargets, 5.0f);
    Constraint avoidQuestTargetsFar = new ClassDistanceConstraint("quest target constraint far", questTargets, 30.0f);
    Constraint avoidCliffs = new ClassDistanceConstraint("avoid cliffs", cliffClass, 5.0f);
    // Keeps each forest 4 away from objects of type resource.
    Constraint TCForestConstraint = new TypeDistanceConstraint("forest", "resource", 4.0f);// by the TC
    Constraint avoidsimilarForest = new ClassDistanceConstraint("forest vs forest", forestClass, 40.0f);
    Constraint goldMineAvoidGold = new TypeDistanceConstraint("gold vs gold", "MineGold", 75.0f);
    Constraint StoneMineAvoidStone = new TypeDistanceConstraint("stone vs stone", "MineStone", 75.0f);
    Constraint avoidHuntable = new TypeDistanceConstraint("deer vs deer", huntableType, 25.0f);
    Constraint avoidGoldMine = new TypeDistanceConstraint("deer vs gold", "gold", 5.0f);
    avoidGoldMine.SetBufferDistance(10);
    Constraint avoidStoneMine = new TypeDistanceConstraint("deer vs stone", "stone", 5.0f);
    avoidStoneMine.SetBufferDistance(10);
    Constraint avoidTree = new TypeDistanceConstraint("deer vs tree", "tree", 6.0f);
    avoidTree.SetBufferDistance(10);
    Constraint fishVsFish = new TypeDistanceConstraint("fish vs fish", "Resource_Fish", 30.0f);
    Constraint nearShore = new TerrainMaxDistanceConstraint("fish Near Shore", "Land", true, 6.0f);
    Constraint berryVsBerry = new TypeDistanceConstraint("berry vs berry", "BerryBush", 40.0f);
    Constraint avoidHill = new ClassDistanceConstraint("hill v hill", hill, 25.0f);
    Constraint predatorAvoidsPred = new TypeDistanceConstraint("predator vs predator", predatorType, 80.0f);
    Constraint predatorAvoidsForest = new ClassDistanceConstraint("predator vs forest", forestClass, 10.0f);
    Class nuggetClass = new Class("nugget");
    Constraint nuggetAvoidsPlayer = new ClassDistanceConstraint("nugget vs player", thisPlayer, 30.0f);
    Constraint nuggetAvoidsNugget = new ClassDistanceConstraint("nugget vs nugget", nuggetClass, 30.0f);
    Constraint dangerousAvoidsDangerous = new TypeDistanceConstraint("dangerous vs dangerous", dangerousType, 60.0f);
    Constraint dangerousAvoidsForest = new ClassDistanceConstraint("dangerous vs forest", forestClass, 10.0f);

    // Text
    RandomMap.SetStatusText("", 0.3f);

    // Base terrain.
    Area playerIsland = new Area("coast");
    // The main island sits at (0.74, 0.74) as 3 to 5 blobs spaced 20 to 30 apart, and does not
    // obey the world circle constraint.
    playerIsland.SetSize(0.1f, 0.1f);
    playerIsland.SetBaseHeight(3.5f);
    playerIsland.SetMix(baseMix);
    playerIsland.SetMinBlobs(3);
    playerIsland.SetMaxBlobs(5);
    playerIsland.SetMinBlobDistance(20);
    playerIsland.SetMaxBlobDistance(30);
    playerIsland.SetLocation(0.74f, 0.74f);
    playerIsland.SetCoherence(0.4f);
    playerIsland.SetSmoothDistance(40);
    playerIsland.SetObeyWorldCircleConstraint(false);
    playerIsland.Build();

    // Islands A, B and C are 0.1 by 0.05 and ignore the world circle; island D, near the middle,
    // is 0.1 by 0.13 and is the only one that obeys it.
    if(RandomMap.RandFloat(0, 1) <= 1.0f) {
      Area BaseIsland = new Area("random island A");
      BaseIsland.SetSize(0.1f, 0.05f);
      BaseIsland.SetBaseHeight(3.5f);
      BaseIsland.SetMix(baseMix);
      BaseIsland.SetLocation(0.35f, 0.01f);
      BaseIsland.SetCoherence(0.3f);
      BaseIsland.SetSmoothDistance(40);
      BaseIsland.SetObeyWorldCircleConstraint(false);
      BaseIsland.Build();
    }

    if(RandomMap.RandFloat(0, 1) <= 1.0f) {
      Area BaseIsland = new Area("random island B");
      BaseIsland.SetSize(0.1f, 0.05f);
      BaseIsland.SetBaseHeight(3.5f);
      BaseIsland.SetMix(baseMix);
      BaseIsland.SetLocation(0.63f, 0.01f);
      BaseIsland.SetCoherence(0.3f);
      BaseIsland.SetSmoothDistance(40);
      BaseIsland.SetObeyWorldCircleConstraint(false);
      BaseIsland.Build();
    }

    if(RandomMap.RandFloat(0, 1) <= 1.0f) {
      Area BaseIsland = new Area("random island C");
      BaseIsland.SetSize(0.1f, 0.05f);
      BaseIsland.SetBaseHeight(3.5f);
      BaseIsland.SetMix(baseMix);
      BaseIsland.SetLocation(0.28f, 0.72f);
      BaseIsland.SetCoherence(0.3f);
      BaseIsland.SetSmoothDistance(40);
      BaseIsland.SetObeyWorldCircleConstraint(false);
      BaseIsland.Build();
    }

    if(RandomMap.RandFloat(0, 1) <= 1.0f) {
      Area BaseIsland = new Area("random island D");
      BaseIsland.SetSize(0.1f, 0.13f);
      BaseIsland.SetBaseHeight(3.5f);
      BaseIsland.SetMix(baseMix);
      BaseIsland.SetLocation(0.5f, 0.42f);
      BaseIsland.SetCoherence(0.3f);
      BaseIsland.SetSmoothDistance(40);
      BaseIsland.SetObeyWorldCircleConstraint(true);
      BaseIsland.Build();
    }

    RandomMap.SetPlacementTeam(0);
    RandomMap.SetPlacementSection(0.9f, 0.103f);
    RandomMap.PlacePlayersCircular(0.43f, 0.43f, 0.0f);
    // Passing thisPlayer gives avoidPlayerNear and nuggetAvoidsPlayer the class they measure from.
    CreatePlayerAreas(thisPlayer, 100, false);

    // Text
    RandomMap.SetStatusText("", 0.4f);

    //Quest
    //away from tc by 26 m each axis. So roughly 37m away.
    Area questAreaA = new Area("Quest_Area_A");
    questAreaA.SetQuest(true);
    questAreaA.SetSize(RandomMap.AreaTilesToFraction(10), RandomMap.AreaTilesToFraction(10));
    questAreaA.SetLocation(0.57f, 0.50f);
    questAreaA.AddToClass(questArea);
    questAreaA.SetCoherence(1.0f);
    // Only quest area A gets an explicit base height; B keeps the default.
    questAreaA.SetBaseHeight(4.0f);
    questAreaA.Build();

    Area questAreaB = new Area("Quest_Area_B");
    questAreaB.SetQuest(true);
    questAreaB.SetSize(RandomMap.AreaTilesToFraction(10), RandomMap.AreaTilesToFraction(10));
    questAreaB.SetLocation(0.52f, 0.34f);
    questAreaB.SetCoherence(1.0f);
    questAreaB.AddToClass(questArea);
    questAreaB.Build();

    // Areas E and G must avoid players and other quest areas, so Build can fail. Each pass
    // rebuilds only the one still failing, for up to 100 passes, and nothing after the loop checks
    // the two flags.
    bool firstIslandIsGood = false;
    bool secondIslandIsGood = false;
    for(int failedTimes = 0; (firstIslandIsGood == false || secondIslandIsGood == false) && failedTimes < 100; failedTimes++) {
      if(firstIslandIsGood == false) {
        Area questAreaE = new Area("Quest_Area_E");
        questAreaE.SetQuest(true);
        questAreaE.SetSize(RandomMap.AreaTilesToFraction(800), RandomMap.AreaTilesToFraction(800));
        questAreaE.SetLocation(0.1f, 0.25f);
        questAreaE.SetCoherence(1.0f);
        questAreaE.AddToClass(questArea);
        questAreaE.AddConstraint(avoidPlayerNear);
        questAreaE.AddConstraint(avoidQuestArea);
        firstIslandIsGood = questAreaE.Build();
      }
      if(secondIslandIsGood == false) {
        Area questAreaG = new Area("Quest_Area_G");
        questAreaG.SetQuest(true);
        questAreaG.SetSize(RandomMap.AreaTilesToFraction(800), RandomMap.AreaTilesToFraction(800));
        questAreaG.SetLocation(0.9f, 0.4f);
        questAreaG.SetCoherence(1.0f);
        questAreaG.AddToClass(questArea);
        questAreaG.AddConstraint(avoidPlayerNear);
        questAreaG.AddConstraint(avoidQuestArea);
        secondIslandIsGood = questAreaG.Build();
      }
    }
    // C, D and F are tried once; they avoid players but not other quest areas, and their Build
    // results are not checked.
    Area questAreaC = new Area("Quest_Area_C");
    questAreaC.SetQuest(true);
    questAreaC.SetSize(RandomMap.AreaTilesToFraction(800), RandomMap.AreaTilesToFraction(800));
    questAreaC.SetCoherence(1.0f);
    questAreaC.SetLocation(0.1f, 0.62f);
    questAreaC.AddToClass(questArea);
    questAreaC.AddConstraint(avoidPlayerNear);
    questAreaC.Build();
    Area questAreaD = new Area("Quest_Area_D");
    questAreaD.SetQuest(true);
    questAreaD.SetSize(RandomMap.AreaTilesToFraction(800), RandomMap.AreaTilesToFraction(800));
    questAreaD.SetCoherence(1.0f);
    questAreaD.SetLocation(0.9f, 0.22f);
    questAreaD.AddToClass(questArea);
    questAreaD.AddConstraint(avoidPlayerNear);
    questAreaD.Build();
    Area questAreaF = new Area("Quest_Area_F");
    questAreaF.SetQuest(true);
    questAreaF.SetSize(RandomMap.AreaTilesToFraction(800), RandomMap.AreaTilesToFraction(800));
    questAreaF.SetCoherence(1.0f);
    questAreaF.SetLocation(0.5f, 0.9f);
    questAreaF.AddToClass(questArea);
    questAreaF.AddConstraint(avoidPlayerNear);
    questAreaF.Build();

    // Fills questTargets, which avoidQuestTargets and avoidQuestTargetsFar measure from in every
    // placement below.
    PlaceExternalObjects(questTargets, 0.0f);

    // Greek Tower Defense Scripting
    UtilsGT_Init();

    RandomMap.SetStatusText("", 0.5f);
    // Twelve hill attempts; each avoids other hills by 25, water and quest targets, and failures
    // are not reported.
    for(int hillNum = 0; hillNum < 12; hillNum++) {
      Area hillArea = new Area("hill" + hillNum);
      int hillTiles = RandomMap.RandInt(100, 250);
      float hillBlobSideLength = RandomMap.AreaTilesToFraction(hillTiles);
      hillArea.SetSize(hillBlobSideLength, hillBlobSideLength);
      hillArea.SetCoherence(RandomMap.RandFloat(0.7f, 0.9f));
      hillArea.SetSmoothDistance(RandomMap.RandInt(5, 10));
      hillArea.SetMinBlobs(2);
      hillArea.SetMaxBlobs(4);
      hillArea.SetMinBlobDistance(5);
      hillArea.SetMaxBlobDistance(15);
      // Bigger hills may rise higher. maxHeight grows linearly from 2 at 100 tiles to 4 at 250, so
      // 175 tiles gives 2 + 2 × 75 / 150 = 3, and height is drawn between 2 and that. The float
      // factor keeps the division from truncating.
      float maxHeight = 2.0f + (4.0f - 2.0f) * (hillTiles - 100) / (250 - 100);
      float height = RandomMap.RandFloat(2.0f, maxHeight);
      hillArea.SetBaseHeight(height);
      hillArea.SetElevationType(ElevationType.ELEVATION_HILL);
      hillArea.SetElevationEdgeFalloffDist(6);
      hillArea.SetElevationRelative(true);
      hillArea.SetHeightBlend(2);
      hillArea.SetWarnFailure(false);
      hillArea.AddConstraint(avoidHill);
      hillArea.AddConstraint(avoidWater);
      hillArea.AddConstraint(avoidQuestTargets);
      hillArea.AddToClass(hill);
      hillArea.Build();

    }
    RandomMap.SetStatusText("", 0.6f);

    // Eight patches per multiplier: 16 on Standard, 8 on Small, 32 on Large.
    int forestPatches = 8 * forestMultiplier;
    int forestFails = 0;
    for(int i = 0; i < forestPatches; i++) {
      Area forestArea = new Area("forest" + i);
      forestArea.SetWarnFailure(false);
      forestArea.SetSize(RandomMap.AreaTilesToFraction(150), RandomMap.AreaTilesToFraction(350));
      forestArea.SetForestType(forestType);
      forestArea.SetForestDensity(0.6f);
      forestArea.SetForestClumpiness(0.4f);
      forestArea.SetForestUnderbrush(0.0f);
      forestArea.SetMinBlobs(2);
      forestArea.SetMaxBlobs(4);
      forestArea.SetMinBlobDistance(5);
      forestArea.SetMaxBlobDistance(20);
      forestArea.SetCoherence(0.5f);
      forestArea.SetSmoothDistance(5);
      forestArea.AddToClass(forestClass);
      forestArea.AddConstraint(avoidAll);
      forestArea.AddConstraint(avoidQuestArea);
      forestArea.AddConstraint(avoidWater);
      forestArea.AddConstraint(avoidCliffs);
      forestArea.AddConstraint(avoidsimilarForest);
      forestArea.AddConstraint(TCForestConstraint);
      forestArea.AddConstraint(avoidQuestTargets);
      // Five failed builds in a row end the loop, and a success resets the count. A failed attempt
      // still uses one of forestPatches, so fewer patches than requested may exist.
      if(!forestArea.Build()) {
        forestFails++;
        if(forestFails < 5) {
          continue;
        }
        break;
      }
      forestFails = 0;
    }

    RandomMap.SetStatusText("", 0.7f);

    // Mines
    int StartingGoldMaxNum = 6 * forestMultiplier;
    // Asks for 6 × forestMultiplier gold mines, 12 on Standard, placed from the map centre out to
    // half the map's X extent and kept 75 apart.
    ObjectDef GoldMinefield = new ObjectDef("GoldMine");
    GoldMinefield.AddItem("MineGold", 1, 0.0f);
    GoldMinefield.SetMinDistance(0.0f);
    GoldMinefield.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
    GoldMinefield.AddConstraint(avoidAll);
    GoldMinefield.AddConstraint(avoidWater);
    GoldMinefield.AddConstraint(avoidCliffs);
    GoldMinefield.AddConstraint(avoidQuestTargets);
    GoldMinefield.AddConstraint(goldMineAvoidGold);
    GoldMinefield.PlaceAtLoc(0, 0.5f, 0.5f, StartingGoldMaxNum);

    // Stone follows the same pattern and count as gold, kept 75 from other stone but not from
    // gold.
    int StartingStoneMaxNum = 6 * forestMultiplier;
    ObjectDef StoneMinefield = new ObjectDef("StoneMine");
    StoneMinefield.AddItem("MineStone", 1, 0.0f);
    StoneMinefield.SetMinDistance(0.0f);
    StoneMinefield.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
    StoneMinefield.AddConstraint(avoidAll);
    StoneMinefield.AddConstraint(avoidWater);
    StoneMinefield.AddConstraint(avoidCliffs);
    StoneMinefield.AddConstraint(avoidQuestTargets);
    StoneMinefield.AddConstraint(StoneMineAvoidStone);
    StoneMinefield.PlaceAtLoc(0, 0.5f, 0.5f, StartingStoneMaxNum);

    RandomMap.SetStatusText("", 0.8f);

    // Drawn once, so every hunting area uses the same herd size.
    int amountOfAnimals = RandomMap.RandInt(6, 8);
    // i starts at 1, so this runs 10 × forestMultiplier − 1 times: 19 areas on Standard, 9 on
    // Small.
    for(int i = 1; i < 10 * forestMultiplier; i++) {
      GenericHuntingArea huntingArea = new GenericHuntingArea(region, huntableType, amountOfAnimals);
      huntingArea.MainArea.AddConstraint(avoidQuestTargets);
      huntingArea.MainArea.AddConstraint(avoidCliffs);
      huntingArea.MainArea.AddConstraint(avoidHuntable);
      huntingArea.MainArea.AddConstraint(avoidGoldMine);
      huntingArea.MainArea.AddConstraint(avoidStoneMine);
      huntingArea.MainArea.AddConstraint(avoidTree);
      huntingArea.MainArea.AddConstraint(avoidWater);
      huntingArea.MainArea.AddConstraint(avoidQuestArea);
      huntingArea.Place();
    }

    int predatorAmountMultiplier = -1;
    ObjectDef Predator = new ObjectDef("predator");
    {
      // The group size is drawn once from 1 to suggestedPredatorNum and shared by all 2 ×
      // forestMultiplier predator groups.
      predatorAmountMultiplier = RandomMap.RandInt(1, suggestedPredatorNum);
      Predator.AddItem(predatorType, predatorAmountMultiplier, 4.0f);
      Predator.SetMinDistance(0.0f);
      Predator.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
      Predator.AddConstraint(avoidAll);
      Predator.AddConstraint(predatorAvoidsPred);
      Predator.AddConstraint(predatorAvoidsForest);
      Predator.AddConstraint(avoidQuestTargetsFar);
      Predator.PlaceAtLoc(0, 0.5f, 0.5f, 2 * forestMultiplier);

      ObjectDef Dangerous = new ObjectDef("dangerous");
      Dangerous.AddItem(dangerousType, suggestedDangerousTypeNum, 4.0f);
      Dangerous.SetMinDistance(0.0f);
      Dangerous.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
      Dangerous.AddConstraint(avoidAll);
      Dangerous.AddConstraint(avoidWater);
      Dangerous.AddConstraint(avoidPlayerNear);
      Dangerous.AddConstraint(dangerousAvoidsDangerous);
      Dangerous.AddConstraint(dangerousAvoidsForest);
      Dangerous.AddConstraint(avoidQuestTargets);
      // i starts at 1, so this places 3 × forestMultiplier − 1 single groups: 5 on Standard, 2 on
      // Small.
      for(int i = 1; i < 3 * forestMultiplier; i++) {
        Dangerous.PlaceAtLoc(0, 0.5f, 0.5f, 1);
      }
    }

    int berryAmount = -1;
    {
      ObjectDef berries = new ObjectDef("BerryBush");
      // Four bushes per group and 3 × forestMultiplier groups, so Standard asks for 6 groups of 4.
      berryAmount = 3 * forestMultiplier;
      berries.AddItem("BerryBush", 4, 3.0f);
      berries.SetMinDistance(0.0f);
      berries.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
      berries.AddConstraint(avoidAll);
      berries.AddConstraint(avoidWater);
      berries.AddConstraint(berryVsBerry);
      berries.AddConstraint(avoidForest);
      berries.AddConstraint(avoidPlayerNear);
      berries.AddConstraint(avoidQuestTargets);
      berries.PlaceAtLoc(0, 0.5f, 0.5f, berryAmount);
    }

    //staggler trees
    ObjectDef stragglerTrees = new ObjectDef("StragglerTree");
    // Groups of 4 trees spread over 6, placed at least 0.2 from the centre, with 15 ×
    // forestMultiplier groups: 30 on Standard.
    stragglerTrees.AddItem(stragglerTreeType, 4, 6.0f);
    stragglerTrees.SetMinDistance(0.2f);
    stragglerTrees.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
    stragglerTrees.AddConstraint(avoidAll);
    stragglerTrees.AddConstraint(avoidWater);
    stragglerTrees.PlaceAtLoc(0, 0.5f, 0.5f, 15 * forestMultiplier);

    //fish
    ObjectDef greekShoreFish = new ObjectDef("shoreFish");
    greekShoreFish.AddItem("Resource_Fish", 1, 0.0f);
    greekShoreFish.SetMinDistance(0.0f);
    greekShoreFish.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
    // Both fish sets share fishVsFish, so the deep-water fish placed next keep 30 from these shore
    // fish as well as from each other.
    greekShoreFish.AddConstraint(fishVsFish);
    greekShoreFish.AddConstraint(nearShore);
    greekShoreFish.AddConstraint(landConstraint);
    greekShoreFish.PlaceAtLoc(0, 0.5f, 0.5f, 8 * forestMultiplier);

    ObjectDef deepWaterFish = new ObjectDef("fish");
    deepWaterFish.AddItem("Resource_Fish", 1, 0.0f);
    deepWaterFish.SetMinDistance(0.0f);
    deepWaterFish.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
    deepWaterFish.AddConstraint(fishVsFish);
    deepWaterFish.AddConstraint(landConstraint);
    deepWaterFish.PlaceAtLoc(0, 0.5f, 0.5f, 7 * forestMultiplier);
    //Nuggets
    {
      // nuggets is drawn from RandInt(3, 5); any Nugget whose IsValid is false is skipped rather
      // than replaced, so fewer may appear.
      int nuggets = RandomMap.RandInt(3, 5);
      for(int i = 0; i < nuggets; i++) {
        Nugget nugget = new Nugget(i);
        if(nugget.IsValid()) {
          nugget.SetMinDistance(0.0f);
          nugget.SetMaxDistance(RandomMap.XFractionToMeters(.5f));
          nugget.AddToClass(nuggetClass);
          nugget.AddConstraint(avoidForest);
          nugget.AddConstraint(avoidWater);
          nugget.AddConstraint(nuggetAvoidsPlayer);
          nugget.AddConstraint(nuggetAvoidsNugget);
          nugget.AddConstraint(avoidQuestTargets);
          nugget.PlaceAtLoc(0, 0.5f, 0.5f, 1);
        }
      }
    }

    // Text
    RandomMap.SetStatusText("", 1.0f);
  }
}

// end of script file
