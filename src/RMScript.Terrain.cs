public partial class RMScript
{
/// <summary>
/// GetTerrain fills these from one TerrainData and from its region's AnimalCollective. Until it
/// runs, the strings are null and the counts are 0.
/// </summary>
public string waterType;
public string baseMix;
public string forestType;
public string stragglerTreeType;
public string huntableType;
public string predatorType;
public string dangerousType;
public string fishType;
public int suggestedPredatorNum;
public int suggestedDangerousTypeNum;

/// <summary>
/// Sets the terrain fields from terrainList[strTerrain], and the animal fields from that terrain's
/// region.
/// </summary>
private void GetTerrain(string strTerrain)
{
    // The tables are filled on the first call only, and later calls find terrainList non-empty and
    // skip the Add calls. animalList is filled in the same block, so it is filled exactly when
    // terrainList is.
    if (terrainList.Count == 0)
    {
        terrainList.Add("Greek Coast", (TerrainData)new TerrainData(TerrainPickerRegionType.Greek, "Greek Coast Water", "Greek Coast Sand Grass", "Greek Olive Forest", "Olive Tree"));
        terrainList.Add("Greek Isles", (TerrainData)new TerrainData(TerrainPickerRegionType.Greek, "Greek Isles Shallows", "Greek Isles Grass", "Greek Cypress Forest", "Cypress Tree"));
        terrainList.Add("Greek Rocky", (TerrainData)new TerrainData(TerrainPickerRegionType.Greek, "Greek Rocky Water", "Greek Rocky Dirt", "Greek Pine Forest", "Pine Tree"));
        animalList.Add(TerrainPickerRegionType.Greek, (AnimalCollective)new AnimalCollective("Deer", "Wolf", "Boar", "Tuna", 3, 2));
    }
    // strTerrain must be one of the three keys added above, since GetTerrain adds no other.
    TerrainData terrain=terrainList[strTerrain];
    waterType=terrain.waterType;
    baseMix=terrain.baseMix;
    forestType=terrain.forestType;
    stragglerTreeType=terrain.stragglerTreeType;
    // All three terrains are Greek, so every choice gets the same animals: Deer, Wolf, Boar and
    // Tuna, with 3 suggested predators and 2 suggested dangerous animals.
    AnimalCollective animals=animalList[terrain.region];
    huntableType=animals.huntableType;
    predatorType=animals.predatorType;
    dangerousType=animals.dangerousType;
    fishType=animals.fishType;
    suggestedPredatorNum=animals.suggestedPredatorNum;
    suggestedDangerousTypeNum=animals.suggestedDangerousTypeNum;
}
}
