// Stand-in for the game's random-map engine: object definitions and nuggets. A placement lands at a
// random spot in reach, with each item's units around it; no constraint is enforced.
using System;
using System.Collections.Generic;
using System.Linq;

public class ObjectDef {
  public int mID;
  public string Name;
  public List<(string Type, int Count, float ClusterDistance)> Items = new List<(string, int, float)>();
  public float MinDistance, MaxDistance;
  public List<Class> Classes = new List<Class>();
  public List<Constraint> Constraints = new List<Constraint>();

  public ObjectDef(string name) {
    Name = name;
    mID = RandomMap.ObjectDefCount++;
  }

  public void AddItem(string type, int count, float clusterDistance) { Items.Add((type, count, clusterDistance)); }
  public void SetMinDistance(float distance) { MinDistance = distance; }
  public void SetMaxDistance(float distance) { MaxDistance = distance; }
  public void AddToClass(Class objectClass) { Classes.Add(objectClass); }
  public void AddConstraint(Constraint constraint) { Constraints.Add(constraint); }

  // each placement at a random distance between the min and max distance from the point
  public void PlaceAtLoc(int player, float xFraction, float zFraction, int count) {
    for(int i = 0; i < count; i++) {
      Place(player, RandomMap.XFractionToMeters(xFraction), RandomMap.ZFractionToMeters(zFraction), RandomMap.RandFloat(MinDistance, MaxDistance));
    }
  }

  // each placement at a random spot inside the area
  public void PlaceInArea(int player, Area area, int count) {
    for(int i = 0; i < count; i++) {
      Place(player, area.X, area.Z, RandomMap.RandFloat(0, area.Radius));
    }
  }

  // the first unit that this definition placed for the player, or -1
  public int GetUnitPlacedOfPlayer(int player) {
    Unit unit = RandomMap.Units.FirstOrDefault(u => u.DefID == mID && u.Player == player);
    return unit == null ? -1 : unit.ID;
  }

  // a point at that distance from x, z in a random direction, inside the map
  private static (float X, float Z) Around(float x, float z, float distance) {
    double angle = RandomMap.RandFloat(0, 2 * (float)Math.PI);
    return (RandomMap.ClampX(x + distance * (float)Math.Cos(angle)), RandomMap.ClampZ(z + distance * (float)Math.Sin(angle)));
  }

  private void Place(int player, float x, float z, float distance) {
    Placement placement = new Placement { Name = Name, Player = player };
    (placement.X, placement.Z) = Around(x, z, distance);
    foreach(var item in Items) {
      for(int i = 0; i < item.Count; i++) {
        Unit unit = new Unit { ID = RandomMap.Units.Count, Player = player, DefID = mID, Type = item.Type };
        (unit.X, unit.Z) = Around(placement.X, placement.Z, RandomMap.RandFloat(0, item.ClusterDistance));
        RandomMap.Units.Add(unit);
        placement.Units.Add(unit);
      }
    }
    RandomMap.Placements.Add(placement);
  }
}

// The nugget of that index in the variable "nuggets" (comma-separated types); valid where there is one.
public class Nugget : ObjectDef {
  private bool valid;

  public Nugget(int index) : base("nugget" + index) {
    string[] types = RandomMap.VariableGet("nuggets", "").Split(',', StringSplitOptions.RemoveEmptyEntries);
    valid = index < types.Length;
    if(valid) {
      AddItem(types[index], 1, 0.0f);
    }
  }

  public bool IsValid() {
    return valid;
  }
}
