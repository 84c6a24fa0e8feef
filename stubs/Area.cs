// Stand-in for the game's random-map engine: areas, classes, constraints and hunting areas. An area
// records what it is asked for and builds as a circle at its location; no constraint is enforced.
using System;
using System.Collections.Generic;

public class Class {
  public static readonly Class All = new Class("all");

  public string Name;

  public Class(string name) {
    Name = name;
  }
}

public enum ElevationType {
  ELEVATION_HILL,
}

public enum TerrainPickerRegionType {
  Coast,
  Isles,
  Rocky,
}

public class Area {
  public string Name, Mix, ForestType;
  public bool Quest;
  // fractions of the map, where one is set
  public float? LocationX, LocationZ;
  public float MinSize, MaxSize;
  // where it was built, in metres
  public float X, Z, Radius;
  public List<Class> Classes = new List<Class>();
  public List<Constraint> Constraints = new List<Constraint>();
  // every other setting, as it was set
  public Dictionary<string, object> Settings = new Dictionary<string, object>();

  public Area(string name) {
    Name = name;
  }

  public void SetSize(float minFraction, float maxFraction) {
    MinSize = minFraction;
    MaxSize = maxFraction;
  }

  public void SetLocation(float xFraction, float zFraction) {
    LocationX = xFraction;
    LocationZ = zFraction;
  }

  public void SetQuest(bool quest) { Quest = quest; }
  public void SetMix(string mix) { Mix = mix; }
  public void SetForestType(string forestType) { ForestType = forestType; }
  public void AddToClass(Class areaClass) { Classes.Add(areaClass); }
  public void AddConstraint(Constraint constraint) { Constraints.Add(constraint); }
  public void SetBaseHeight(float height) { Settings["BaseHeight"] = height; }
  public void SetCoherence(float coherence) { Settings["Coherence"] = coherence; }
  public void SetSmoothDistance(int distance) { Settings["SmoothDistance"] = distance; }
  public void SetObeyWorldCircleConstraint(bool obey) { Settings["ObeyWorldCircleConstraint"] = obey; }
  public void SetMinBlobs(int blobs) { Settings["MinBlobs"] = blobs; }
  public void SetMaxBlobs(int blobs) { Settings["MaxBlobs"] = blobs; }
  public void SetMinBlobDistance(float distance) { Settings["MinBlobDistance"] = distance; }
  public void SetMaxBlobDistance(float distance) { Settings["MaxBlobDistance"] = distance; }
  public void SetElevationType(ElevationType type) { Settings["ElevationType"] = type; }
  public void SetElevationEdgeFalloffDist(float distance) { Settings["ElevationEdgeFalloffDist"] = distance; }
  public void SetElevationRelative(bool relative) { Settings["ElevationRelative"] = relative; }
  public void SetHeightBlend(int blend) { Settings["HeightBlend"] = blend; }
  public void SetWarnFailure(bool warn) { Settings["WarnFailure"] = warn; }
  public void SetForestDensity(float density) { Settings["ForestDensity"] = density; }
  public void SetForestClumpiness(float clumpiness) { Settings["ForestClumpiness"] = clumpiness; }
  public void SetForestUnderbrush(float underbrush) { Settings["ForestUnderbrush"] = underbrush; }

  // Puts the area at its location (a random one where none is set), with a size between its
  // smallest and largest, and records it.
  public bool Build() {
    float size = RandomMap.RandFloat(MinSize, MaxSize) * RandomMap.MapSizeX * RandomMap.MapSizeZ;
    Radius = (float)Math.Sqrt(size / Math.PI);
    X = RandomMap.XFractionToMeters(LocationX ?? RandomMap.RandFloat(0, 1));
    Z = RandomMap.ZFractionToMeters(LocationZ ?? RandomMap.RandFloat(0, 1));
    RandomMap.BuiltAreas.Add(this);
    return true;
  }
}

// every kind keeps the distance that it asks for
public class Constraint {
  public string Name;
  public float Distance, BufferDistance;

  public Constraint(string name, float distance) {
    Name = name;
    Distance = distance;
  }

  public void SetBufferDistance(float distance) {
    BufferDistance = distance;
  }
}

public class ClassDistanceConstraint : Constraint {
  public Class Class;

  public ClassDistanceConstraint(string name, Class avoidClass, float distance) : base(name, distance) {
    Class = avoidClass;
  }
}

public class TypeDistanceConstraint : Constraint {
  public string Type;

  public TypeDistanceConstraint(string name, string type, float distance) : base(name, distance) {
    Type = type;
  }
}

public class TerrainDistanceConstraint : Constraint {
  public string Terrain;
  public bool SameTerrain;

  public TerrainDistanceConstraint(string name, string terrain, bool sameTerrain, float distance) : base(name, distance) {
    Terrain = terrain;
    SameTerrain = sameTerrain;
  }
}

public class TerrainMaxDistanceConstraint : TerrainDistanceConstraint {
  public TerrainMaxDistanceConstraint(string name, string terrain, bool sameTerrain, float distance) : base(name, terrain, sameTerrain, distance) {
  }
}

public class EdgeDistanceConstraint : Constraint {
  public Area Area;

  public EdgeDistanceConstraint(string name, Area area, float distance) : base(name, distance) {
    Area = area;
  }
}

// A hunting area of the region: Place() builds its MainArea and places the herd in it for player 0.
public class GenericHuntingArea {
  public Area MainArea = new Area("hunting area");
  public TerrainPickerRegionType Region;
  public string HuntableType;
  public int Count;

  public GenericHuntingArea(TerrainPickerRegionType region, string huntableType, int count) {
    Region = region;
    HuntableType = huntableType;
    Count = count;
  }

  public void Place() {
    MainArea.Build();
    ObjectDef herd = new ObjectDef("herd");
    herd.AddItem(HuntableType, Count, 4.0f);
    herd.PlaceInArea(0, MainArea, 1);
  }
}
