/*
 * Holds the three terrains the map can be laid out in and the animal set of each terrain region,
 * and copies one picked terrain, with the animals of its region, into the script's fields.
 * UtilsGT_PreInit must run before GetTerrain, since GetTerrain reads both collections that it
 * fills, and it reaches the animals only through the picked terrain's region.
 */
using System;
using System.Collections.Generic;

public partial class RMScript {

  // a terrain that the map can be laid out in
  public class TerrainData {
    public string waterType;
    public string baseMix;
    public string forestType;
    public string stragglerTreeType;
    /// <summary>
    /// The key into animalList, so it ties this terrain to its huntable, predator and dangerous
    /// animals.
    /// </summary>
    public TerrainPickerRegionType region;

    public TerrainData(string waterType, string baseMix, string forestType, string stragglerTreeType, TerrainPickerRegionType region) {
      this.waterType = waterType;
      this.baseMix = baseMix;
      this.forestType = forestType;
      this.stragglerTreeType = stragglerTreeType;
      this.region = region;
    }
  }

  // the animals of a region
  public class AnimalCollective {
    public string huntableType;
    public string predatorType;
    public string dangerousType;
    public int suggestedPredatorNum;
    public int suggestedDangerousTypeNum;

    public AnimalCollective(string huntableType, string predatorType, string dangerousType, int suggestedPredatorNum, int suggestedDangerousTypeNum) {
      this.huntableType = huntableType;
      this.predatorType = predatorType;
      this.dangerousType = dangerousType;
      this.suggestedPredatorNum = suggestedPredatorNum;
      this.suggestedDangerousTypeNum = suggestedDangerousTypeNum;
    }
  }

  // the picked terrain, set by GetTerrain
  private string waterType;
  private string baseMix;
  private string forestType;
  private string stragglerTreeType;
  private TerrainPickerRegionType region;
  private string huntableType;
  private string predatorType;
  private string dangerousType;
  private int suggestedPredatorNum;
  private int suggestedDangerousTypeNum;

  // Fills the terrains that Main picks from, and the animals of their regions.
  private void UtilsGT_PreInit() {
    // The water types must stay distinct across terrains: the tests tell which terrain was picked
    // by matching RandomMap.WaterType against them.
    terrainList["Greek Coast"] = new TerrainData("GreekCoastWater", "GreekCoastGrass", "GreekCoastForest", "GreekCoastTree", TerrainPickerRegionType.Coast);
    terrainList["Greek Isles"] = new TerrainData("GreekIslesWater", "GreekIslesSand", "GreekIslesForest", "GreekIslesTree", TerrainPickerRegionType.Isles);
    terrainList["Greek Rocky"] = new TerrainData("GreekRockyWater", "GreekRockyStone", "GreekRockyForest", "GreekRockyTree", TerrainPickerRegionType.Rocky);

    // Every region that a terrain above uses needs an entry here, because GetTerrain looks it up
    // right after reading the terrain.
    animalList[TerrainPickerRegionType.Coast] = new AnimalCollective("Deer", "Wolf", "Boar", 2, 2);
    animalList[TerrainPickerRegionType.Isles] = new AnimalCollective("Goat", "Wolf", "Boar", 2, 1);
    animalList[TerrainPickerRegionType.Rocky] = new AnimalCollective("Ibex", "Bear", "Boar", 1, 2);
  }

  /// <summary>
  /// Copies the named terrain's five settings, then the animals of its region; for example, "Greek
  /// Isles" gives region Isles, so Goat for herds, Wolf and Boar, with 2 predators and 1 dangerous
  /// animal suggested.
  /// </summary>
  private void GetTerrain(string name) {
    TerrainData terrain = terrainList[name];
    waterType = terrain.waterType;
    baseMix = terrain.baseMix;
    forestType = terrain.forestType;
    stragglerTreeType = terrain.stragglerTreeType;
    region = terrain.region;

    AnimalCollective animals = animalList[region];
    huntableType = animals.huntableType;
    predatorType = animals.predatorType;
    dangerousType = animals.dangerousType;
    suggestedPredatorNum = animals.suggestedPredatorNum;
    suggestedDangerousTypeNum = animals.suggestedDangerousTypeNum;
  }
}
