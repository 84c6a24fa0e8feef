// Stand-in for the game's random-map engine: the host start. Each name=value argument becomes a map
// variable; then it runs the script and prints the map that the script laid out.
using System;
using System.Collections.Generic;
using System.Linq;

public static class Host {

  public static void Main(string[] args) {
    Start(args);
    Print();
  }

  // starts a new map from the arguments and runs a new script on it
  public static RMScript Start(params string[] args) {
    Dictionary<string, string> variables = new Dictionary<string, string>();
    foreach(string arg in args) {
      int equals = arg.IndexOf('=');
      variables[arg.Substring(0, equals)] = arg.Substring(equals + 1);
    }
    RandomMap.NewMap(variables);
    RMScript script = new RMScript();
    script.Main();
    return script;
  }

  private static void Print() {
    Console.WriteLine($"Map: {RandomMap.MapSizeX} x {RandomMap.MapSizeZ} m, type {RandomMap.MapType}, water {RandomMap.WaterType}");
    foreach(var start in RandomMap.PlayerStarts) {
      Console.WriteLine($"Player {start.Player} starts at {start.X:0.#}, {start.Z:0.#}");
    }
    foreach(Area area in RandomMap.BuiltAreas) {
      Console.WriteLine($"Area {area.Name} at {area.X:0.#}, {area.Z:0.#}, radius {area.Radius:0.#}{(area.Quest ? ", quest" : "")}, classes [{string.Join(", ", area.Classes.Select(c => c.Name))}]");
    }
    foreach(Placement placement in RandomMap.Placements) {
      string units = string.Join(", ", placement.Units.GroupBy(u => u.Type).Select(g => g.Count() + " " + g.Key));
      Console.WriteLine($"Object {placement.Name}: {units} for player {placement.Player} at {placement.X:0.#}, {placement.Z:0.#}");
    }
    foreach(Grouping grouping in RandomMap.Groupings) {
      Console.WriteLine($"Grouping {grouping.Name} ({grouping.Type}) for player {grouping.Player} at {grouping.X:0.#}, {grouping.Z:0.#}, rotation {grouping.Rotation:0.#}");
    }
    foreach(Army army in RandomMap.Armies) {
      Console.WriteLine($"Army {army.Name} of player {army.Player}: units [{string.Join(", ", army.UnitIDs)}]");
    }
    foreach(Trigger trigger in RandomMap.Triggers) {
      Console.WriteLine($"Trigger {trigger.Index} {trigger.Name}: active {trigger.Active}, run immediately {trigger.RunImmediately}, loop {trigger.Loop}, priority {trigger.Priority}");
      foreach(TriggerPart condition in trigger.Conditions) {
        Console.WriteLine("  condition " + Describe(condition));
      }
      foreach(TriggerPart effect in trigger.Effects) {
        Console.WriteLine("  effect " + Describe(effect));
      }
    }
  }

  private static string Describe(TriggerPart part) {
    return part.Type + "(" + string.Join(", ", part.Parameters.Select(p => p.Key + "=" + p.Value)) + ")";
  }
}
