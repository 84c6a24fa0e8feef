/*
 * Builds map triggers through RandomMap: CreateTrigger adds a trigger and sets its flags, and each
 * condition or effect helper adds one part and then sets that part's named parameters. None of the
 * helpers takes a trigger or part handle, so they act on the trigger created last and the part
 * added last. A trigger's parts must therefore follow its CreateTrigger call before the next
 * trigger is made, and each part's parameters must be set before another part is added.
 */
using System;

public partial class RMScript {

  // Makes the trigger that the following conditions and effects go to, and returns its index.
  private int CreateTrigger(string name, bool active, bool runImmediately, bool loop = false) {
    // This index is what TriggerEffect_FireEvent and TriggerEffect_ArmyMove take to fire the
    // trigger later.
    int triggerIndex = RandomMap.AddTrigger(name);
    // Active, run-immediately and loop are set on the trigger just added, so they must follow
    // AddTrigger directly.
    RandomMap.SetTriggerActive(active);
    RandomMap.SetTriggerRunImmediately(runImmediately);
    RandomMap.SetTriggerLoop(loop);
    return triggerIndex;
  }

  private void TriggerCondition_Timer(float seconds) {
    RandomMap.AddTriggerCondition("Timer");
    RandomMap.SetTriggerParameter("seconds", seconds);
  }

  /// <summary>
  /// The op string is the comparison applied between the army's distance and the given distance.
  /// </summary>
  private void TriggerCondition_ArmyDistanceToPoint(int player, int army, string location, string op, float distance) {
    RandomMap.AddTriggerCondition("ArmyDistanceToPoint");
    RandomMap.SetTriggerParameter("player", player);
    RandomMap.SetTriggerParameter("army", army);
    RandomMap.SetTriggerParameter("location", location);
    RandomMap.SetTriggerParameter("op", op);
    RandomMap.SetTriggerParameter("distance", distance);
  }

  /// <summary>
  /// Compares the player's count of that unit type with count through op; a spawn loop can use
  /// "&lt;" to keep a maintained number of units.
  /// </summary>
  private void TriggerCondition_PlayerUnitCount(int player, string protoUnit, string op, int count) {
    RandomMap.AddTriggerCondition("PlayerUnitCount");
    RandomMap.SetTriggerParameter("player", player);
    RandomMap.SetTriggerParameter("protoUnit", protoUnit);
    RandomMap.SetTriggerParameter("op", op);
    RandomMap.SetTriggerParameter("count", count);
  }

  private void TriggerCondition_QuestVarCheck(string questVar, string op, int value) {
    RandomMap.AddTriggerCondition("QuestVarCheck");
    RandomMap.SetTriggerParameter("questVar", questVar);
    RandomMap.SetTriggerParameter("op", op);
    RandomMap.SetTriggerParameter("value", value);
  }

  private void TriggerCondition_PlayerPopulation(int player, string op, int count) {
    RandomMap.AddTriggerCondition("PlayerPopulation");
    RandomMap.SetTriggerParameter("player", player);
    RandomMap.SetTriggerParameter("op", op);
    RandomMap.SetTriggerParameter("count", count);
  }

  // Where a loop trigger index is given, the move also fires that trigger, so the loop starts.
  private void TriggerEffect_ArmyMove(int player, int army, string location, string flag, int loopTriggerIndex = -1) {
    RandomMap.AddTriggerEffect("ArmyMove");
    RandomMap.SetTriggerParameter("player", player);
    RandomMap.SetTriggerParameter("army", army);
    RandomMap.SetTriggerParameter("location", location);
    RandomMap.SetTriggerParameter("flag", flag);
    // Only an index of zero or more adds the FireEvent, and the default of -1 leaves it out. It is
    // added after the move's parameters, because a parameter set after it would go to the
    // FireEvent part instead.
    if(loopTriggerIndex > -1) {
      TriggerEffect_FireEvent(loopTriggerIndex);
    }
  }

  private void TriggerEffect_ArmyDeploy(int player, int army, string protoUnit, string location, int count, string flag) {
    RandomMap.AddTriggerEffect("ArmyDeploy");
    RandomMap.SetTriggerParameter("player", player);
    RandomMap.SetTriggerParameter("army", army);
    RandomMap.SetTriggerParameter("protoUnit", protoUnit);
    RandomMap.SetTriggerParameter("location", location);
    RandomMap.SetTriggerParameter("count", count);
    RandomMap.SetTriggerParameter("flag", flag);
  }

  private void TriggerEffect_FireEvent(int triggerIndex) {
    RandomMap.AddTriggerEffect("FireEvent");
    RandomMap.SetTriggerParameter("triggerIndex", triggerIndex);
  }

  // Places the grouping for the player at x, z in metres, named from the prefix and index, turned at
  // random when rotate is set.
  private void UtilsAH_AddGrouping(int player, string grouping, float x, float z, string prefix, int index, bool rotate) {
    // A random rotation in degrees, from 0 to 360, when rotate is set; otherwise the grouping is
    // not turned.
    float rotation = rotate ? RandomMap.RandFloat(0.0f, 360.0f) : 0.0f;
    // The int index is joined into the name, so prefix "CAMP" with index 3 gives "CAMP3_GROUPING".
    RandomMap.PlaceGrouping(player, grouping, prefix + index + "_GROUPING", x, z, rotation, playerGroupingClass);
  }
}
