// Stand-in for the game's random-map engine: it keeps one map at a time in static state, records
// what the script asks for and places it simply. It enforces no constraint and draws nothing.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public abstract class RandomMap {

  public abstract void Main();

  // an area tile is this many metres a side
  public const float TileSize = 2.0f;

  public static Dictionary<string, string> Variables;
  public static Random Rng;
  public static int MapSizeX, MapSizeZ, PlacementTeam, ObjectDefCount;
  public static string MapType, WaterType, StatusText;
  public static float WaterHeight, StatusProgress, SectionStart, SectionEnd;
  public static List<string> InfoLines;
  public static List<(int Player, float X, float Z)> PlayerStarts;
  public static List<Area> BuiltAreas;
  public static List<Unit> Units;
  public static List<Placement> Placements;
  public static List<Army> Armies;
  public static List<Grouping> Groupings;
  public static List<Trigger> Triggers;
  private static TriggerPart lastTriggerPart;

  static RandomMap() {
    NewMap(new Dictionary<string, string>());
  }

  // Starts a new, empty map from the given variables; the variable "seed" seeds the random numbers.
  public static void NewMap(Dictionary<string, string> variables) {
    Variables = variables;
    string seed;
    Rng = variables.TryGetValue("seed", out seed) ? new Random(int.Parse(seed)) : new Random();
    MapSizeX = MapSizeZ = PlacementTeam = ObjectDefCount = 0;
    MapType = WaterType = StatusText = null;
    WaterHeight = StatusProgress = SectionStart = SectionEnd = 0;
    InfoLines = new List<string>();
    PlayerStarts = new List<(int, float, float)>();
    BuiltAreas = new List<Area>();
    Units = new List<Unit>();
    Placements = new List<Placement>();
    Armies = new List<Army>();
    Groupings = new List<Grouping>();
    Triggers = new List<Trigger>();
    lastTriggerPart = null;
  }

  public static string VariableGet(string name, string defaultValue) {
    string value;
    return Variables.TryGetValue(name, out value) ? value : defaultValue;
  }

  // both ends inclusive
  public static int RandInt(int min, int max) {
    return Rng.Next(min, max + 1);
  }

  public static float RandFloat(float min, float max) {
    return min + (float)Rng.NextDouble() * (max - min);
  }

  public static void SetStatusText(string text, float progress) {
    StatusText = text;
    StatusProgress = progress;
  }

  public static void Info(string text) {
    InfoLines.Add(text);
    Console.WriteLine("Info: " + text);
  }

  public static void SetMapSize(int x, int z) {
    MapSizeX = x;
    MapSizeZ = z;
  }

  public static float XFractionToMeters(float fraction) {
    return fraction * MapSizeX;
  }

  public static float ZFractionToMeters(float fraction) {
    return fraction * MapSizeZ;
  }

  public static float AreaTilesToFraction(int tiles) {
    return tiles * TileSize * TileSize / (MapSizeX * MapSizeZ);
  }

  public static void InitializeAsWater(string type, float height, float variance) {
    WaterType = type;
    WaterHeight = height;
  }

  public static void SetMapType(string type) {
    MapType = type;
  }

  public static void SetPlacementTeam(int team) {
    PlacementTeam = team;
  }

  // the part of the circle, as fractions of a turn, that the players are placed on
  public static void SetPlacementSection(float start, float end) {
    SectionStart = start;
    SectionEnd = end;
  }

  // Puts the players (as many as the variable "players") evenly on the circle within the section.
  public static void PlacePlayersCircular(float xRadius, float zRadius, float variance) {
    int players = int.Parse(VariableGet("players", "1"));
    float span = (SectionEnd - SectionStart + 1.0f) % 1.0f;
    for(int i = 0; i < players; i++) {
      double angle = 2 * Math.PI * (SectionStart + span * (i + 0.5f) / players);
      PlayerStarts.Add((i + 1, XFractionToMeters(0.5f + xRadius * (float)Math.Cos(angle)), ZFractionToMeters(0.5f + zRadius * (float)Math.Sin(angle))));
    }
  }

  // Builds an area for each placed player at its start and places its town centre there.
  public static void CreatePlayerAreas(Class playerClass, int tiles, bool warnFailure) {
    foreach(var start in PlayerStarts) {
      Area playerArea = new Area("player" + start.Player);
      playerArea.SetSize(AreaTilesToFraction(tiles), AreaTilesToFraction(tiles));
      playerArea.SetLocation(start.X / MapSizeX, start.Z / MapSizeZ);
      playerArea.AddToClass(playerClass);
      playerArea.Build();
      ObjectDef townCenter = new ObjectDef("TownCenter");
      townCenter.AddItem("TownCenter", 1, 0.0f);
      townCenter.PlaceAtLoc(start.Player, start.X / MapSizeX, start.Z / MapSizeZ, 1);
    }
  }

  // Places the quest's own objects, given here as the variable "externalObjects" (Type@AreaName,
  // comma-separated), each inside that built area; an unknown area is skipped.
  public static void PlaceExternalObjects(Class objectClass, float distance) {
    foreach(string entry in VariableGet("externalObjects", "").Split(',', StringSplitOptions.RemoveEmptyEntries)) {
      string[] parts = entry.Split('@');
      Area area = FindBuiltArea(parts[1]);
      if(area == null) {
        continue;
      }
      ObjectDef externalObject = new ObjectDef(parts[0]);
      externalObject.AddItem(parts[0], 1, 0.0f);
      externalObject.AddToClass(objectClass);
      externalObject.PlaceInArea(0, area, 1);
    }
  }

  // the last area built under this name, or null
  public static Area FindBuiltArea(string name) {
    return BuiltAreas.LastOrDefault(a => a.Name == name);
  }

  public static float ClampX(float x) {
    return Math.Clamp(x, 0, MapSizeX);
  }

  public static float ClampZ(float z) {
    return Math.Clamp(z, 0, MapSizeZ);
  }

  public static void PlaceGrouping(int player, string type, string name, float x, float z, float rotation, Class groupingClass) {
    Groupings.Add(new Grouping { Player = player, Type = type, Name = name, X = x, Z = z, Rotation = rotation, Class = groupingClass });
  }

  public static int CreateArmy(int player, string name) {
    Armies.Add(new Army { Player = player, Name = name });
    return Armies.Count - 1;
  }

  // adds the units that the object definition placed for the player
  public static void AddUnitsToArmy(int player, int army, int objectDefID) {
    Armies[army].UnitIDs.AddRange(Units.Where(u => u.DefID == objectDefID && u.Player == player).Select(u => u.ID));
  }

  // the unit's position in metres
  public static void GetUnitPosition(int unit, out float x, out float z) {
    x = Units[unit].X;
    z = Units[unit].Z;
  }

  public static string GetTriggerLocationString(float x, float z) {
    return string.Format(CultureInfo.InvariantCulture, "{0:0.##},{1:0.##}", x, z);
  }

  // The trigger primitives: the flags, conditions and effects go to the trigger created last, and a
  // parameter to the condition or effect added last.
  public static int AddTrigger(string name) {
    Triggers.Add(new Trigger { Name = name, Index = Triggers.Count });
    return Triggers.Count - 1;
  }

  public static void SetTriggerActive(bool active) {
    Triggers[Triggers.Count - 1].Active = active;
  }

  public static void SetTriggerRunImmediately(bool runImmediately) {
    Triggers[Triggers.Count - 1].RunImmediately = runImmediately;
  }

  public static void SetTriggerLoop(bool loop) {
    Triggers[Triggers.Count - 1].Loop = loop;
  }

  public static void SetTriggerPriority(int priority) {
    Triggers[Triggers.Count - 1].Priority = priority;
  }

  public static void AddTriggerCondition(string type) {
    lastTriggerPart = new TriggerPart { Type = type };
    Triggers[Triggers.Count - 1].Conditions.Add(lastTriggerPart);
  }

  public static void AddTriggerEffect(string type) {
    lastTriggerPart = new TriggerPart { Type = type };
    Triggers[Triggers.Count - 1].Effects.Add(lastTriggerPart);
  }

  public static void SetTriggerParameter(string name, object value) {
    lastTriggerPart.Parameters[name] = Convert.ToString(value, CultureInfo.InvariantCulture);
  }
}

public class Unit {
  public int ID, Player, DefID;
  public string Type;
  public float X, Z;
}

public class Placement {
  public string Name;
  public int Player;
  public float X, Z;
  public List<Unit> Units = new List<Unit>();
}

public class Army {
  public int Player;
  public string Name;
  public List<int> UnitIDs = new List<int>();
}

public class Grouping {
  public int Player;
  public string Type, Name;
  public float X, Z, Rotation;
  public Class Class;
}

public class Trigger {
  public string Name;
  public int Index, Priority;
  public bool Active, RunImmediately, Loop;
  public List<TriggerPart> Conditions = new List<TriggerPart>();
  public List<TriggerPart> Effects = new List<TriggerPart>();
}

public class TriggerPart {
  public string Type;
  public Dictionary<string, string> Parameters = new Dictionary<string, string>();
}
