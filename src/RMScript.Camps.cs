using System;

public partial class RMScript {

  // the enemy player that owns every attacker camp
  private readonly int _gtAttackerPlayer = 2;
  private readonly string _gtCampFactoryUnit = "GT_AttackerCamp";
  private readonly string _gtCampDeployUnit = "GT_Attacker";
  private readonly string _gtCampGrouping = "GT_AttackerCampGrouping";
  private readonly int _gtCampMaintainCount = 10;
  private readonly Class _gtCampClass = new Class("GT_Camp");

  // Makes the attacker camps, whose units move to the defenders' side: quest area A, by the town
  // centre.
  private void UtilsGT_Init() {
    Area targetArea = RandomMap.FindBuiltArea("Quest_Area_A");
    string targetLocation = RandomMap.GetTriggerLocationString(targetArea.X, targetArea.Z);

    // the big quest islands, which Main retries until they build
    Core_MakeCampInArea(_gtAttackerPlayer, _gtCampFactoryUnit, _gtCampDeployUnit, 60, 20, targetLocation, true, _gtCampClass, RandomMap.FindBuiltArea("Quest_Area_E"), 5, 20, _gtCampGrouping, 0, 0, true, null);
    Core_MakeCampInArea(_gtAttackerPlayer, _gtCampFactoryUnit, _gtCampDeployUnit, 90, 15, targetLocation, false, _gtCampClass, RandomMap.FindBuiltArea("Quest_Area_G"), 5, 20, _gtCampGrouping, 0, 0, true, null, _gtCampMaintainCount);

    // quest areas C, D and F may fail to build, so these camps stand at the areas' map fractions
    Core_MakeCampAtLoc(_gtAttackerPlayer, _gtCampFactoryUnit, _gtCampDeployUnit, 120, 20, targetLocation, true, _gtCampClass, 0.1f, 0.62f, _gtCampGrouping, 0, 0, true);
    Core_MakeCampAtLoc(_gtAttackerPlayer, _gtCampFactoryUnit, _gtCampDeployUnit, 150, 5, targetLocation, false, _gtCampClass, 0.9f, 0.22f, _gtCampGrouping, 0, 0, true, null, _gtCampMaintainCount);
    Core_MakeCampAtLoc(_gtAttackerPlayer, _gtCampFactoryUnit, _gtCampDeployUnit, 180, 15, targetLocation, false, _gtCampClass, 0.5f, 0.9f, _gtCampGrouping, 0, 0, true);
  }
}
