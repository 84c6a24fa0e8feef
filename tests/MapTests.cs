/*
 * Runs the whole script through Host.Start with fixed seeds and checks what it recorded in
 * RandomMap's static lists: the map size and number of hunting areas for each mapSize value, that
 * forests and herds match the picked terrain, and the triggers of the attacker camps. Each test
 * reads the map that its own Host.Start call built, so no test depends on another's state.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// the engine stand-in keeps its map in static state
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests {

  /// <summary>
  /// Single throws when no trigger, or more than one, has the name, so this also checks that
  /// trigger names are unique.
  /// </summary>
  private static Trigger Find(string name) {
    return RandomMap.Triggers.Single(t => t.Name == name);
  }

  /// <summary>
  /// The triggerIndex parameters of the FireEvent effects, as strings and in the order they were
  /// added.
  /// </summary>
  private static List<string> Fired(Trigger trigger) {
    return trigger.Effects.Where(e => e.Type == "FireEvent").Select(e => e.Parameters["triggerIndex"]).ToList();
  }

  /// <summary>
  /// Lowercase "small" is expected to give the Small size, while the misspelled "Lrage" is expected
  /// to give the Standard size and 19 hunting areas.
  /// </summary>
  [Theory]
  [InlineData("Small", 335, 9)]
  [InlineData("Standard", 433, 19)]
  [InlineData("Large", 512, 39)]
  [InlineData("small", 335, 9)]
  [InlineData("Lrage", 433, 19)]
  public void MapSizeFollowsTheMapSizeVariable(string mapSize, int metres, int huntingAreas) {
    // A fixed seed makes every random draw, and so the count of built areas, repeat from run to
    // run.
    Host.Start("mapSize=" + mapSize, "seed=7");

    Assert.Equal(metres, RandomMap.MapSizeX);
    Assert.Equal(metres, RandomMap.MapSizeZ);
    // GenericHuntingArea names its main area "hunting area", so this counts the hunting areas that
    // were placed.
    Assert.Equal(huntingAreas, RandomMap.BuiltAreas.Count(a => a.Name == "hunting area"));
  }

  [Fact]
  public void WaterForestsAndHerdsBelongToThePickedTerrain() {
    HashSet<string> picked = new HashSet<string>();
    for(int seed = 1; seed <= 8; seed++) {
      RMScript script = Host.Start("seed=" + seed);
      // Fails unless exactly one terrain has the water type that was set, which is how the test
      // identifies the pick.
      var terrain = script.terrainList.Single(t => t.Value.waterType == RandomMap.WaterType);
      string huntable = script.animalList[terrain.Value.region].huntableType;
      picked.Add(terrain.Key);

      Assert.All(RandomMap.BuiltAreas.Where(a => a.Name.StartsWith("forest")), a => Assert.Equal(terrain.Value.forestType, a.ForestType));
      Assert.Contains(RandomMap.Placements, p => p.Name == "herd");
      Assert.All(RandomMap.Placements.Where(p => p.Name == "herd").SelectMany(p => p.Units), u => Assert.Equal(huntable, u.Type));
    }
    // Eight seeds giving at least two different terrains shows that the pick is random and not
    // fixed.
    Assert.True(picked.Count > 1);
  }

  [Fact]
  public void CampSpawnTriggerHoldsItsConditionsAndStartsAfterTheDelay() {
    Host.Start("seed=3");
    // camp 1002, on Quest_Area_G, keeps a maintain count
    Trigger spawn = Find("UtilsCA_CAMPA_1002_TRIGGER_SPAWN");
    Trigger move = Find("UtilsCA_CAMPA_1002_TRIGGER_MOVE");
    Trigger start = Find("UtilsCA_CAMPA_1002_TRIGGER_START");

    Assert.True(spawn.Loop);
    Assert.Equal(new[] { "Timer", "ArmyDistanceToPoint", "PlayerUnitCount", "PlayerPopulation", "QuestVarCheck" }, spawn.Conditions.Select(c => c.Type));
    // Index 2 is the PlayerUnitCount condition from the list above; "<" lets the loop deploy units
    // only while fewer than the maintain count are alive.
    Assert.Equal("<", spawn.Conditions[2].Parameters["op"]);
    Assert.Equal("ATTACK_COMPLETE", spawn.Conditions[4].Parameters["questVar"]);
    Assert.Equal("ArmyDeploy", spawn.Effects[0].Type);
    // The spawn trigger's only FireEvent targets its move trigger.
    Assert.Equal(new[] { move.Index.ToString() }, Fired(spawn));
    // a start delay leaves the spawn trigger inactive until the start trigger fires it
    Assert.False(spawn.Active);
    Assert.True(start.Active);
    Assert.Equal("Timer", start.Conditions.Single().Type);
    Assert.Equal(new[] { spawn.Index.ToString() }, Fired(start));
    // with no maintain count there is no unit-count condition
    Assert.DoesNotContain(Find("UtilsCA_CAMPA_1001_TRIGGER_SPAWN").Conditions, c => c.Type == "PlayerUnitCount");
  }

  [Fact]
  public void CampsMoveTheirArmiesToTheTargetUnderRisingIndices() {
    Host.Start("seed=5");
    Area questAreaA = RandomMap.FindBuiltArea("Quest_Area_A");
    string target = RandomMap.GetTriggerLocationString(questAreaA.X, questAreaA.Z);
    // CAMPA names the two camps made in quest areas and CAMPL the three made at map fractions,
    // with numbers rising from 1001 in the order they were created.
    string[] camps = { "UtilsCA_CAMPA_1001", "UtilsCA_CAMPA_1002", "UtilsCA_CAMPL_1003", "UtilsCA_CAMPL_1004", "UtilsCA_CAMPL_1005" };

    // Spawn triggers appear in the order they were created, so this checks both the names and the
    // order.
    Assert.Equal(camps, RandomMap.Triggers.Where(t => t.Name.EndsWith("_TRIGGER_SPAWN")).Select(t => t.Name.Replace("_TRIGGER_SPAWN", "")));
    foreach(string camp in camps) {
      TriggerPart deploy = Find(camp + "_TRIGGER_SPAWN").Effects.Single(e => e.Type == "ArmyDeploy");
      TriggerPart moveEffect = Find(camp + "_TRIGGER_MOVE").Effects.Single(e => e.Type == "ArmyMove");
      // Both parameters are strings, so the deploy and the move must name the same army index.
      Assert.Equal(deploy.Parameters["army"], moveEffect.Parameters["army"]);
      Assert.Equal(target, moveEffect.Parameters["location"]);
    }
    // a camp's force-army loop is started by its move trigger, in both camp functions
    foreach(string camp in new[] { "UtilsCA_CAMPA_1001", "UtilsCA_CAMPL_1003" }) {
      Trigger loop = Find(camp + "_TRIGGER_LOOP");
      // The loop trigger starts inactive and runs only once the move trigger fires it.
      Assert.False(loop.Active);
      Assert.Equal(new[] { loop.Index.ToString() }, Fired(Find(camp + "_TRIGGER_MOVE")));
    }
  }
}
