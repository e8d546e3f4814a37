/// <summary>
/// Plain records whose values GetTerrain copies into RMScript's fields. TerrainData names one
/// terrain's water, base mix, forest and straggler tree. Its region is the key into animalList,
/// whose AnimalCollective gives the animal types and the suggested predator and dangerous counts.
/// Both constructors only copy their arguments into the fields in the order given, and Greek is the
/// only region.
/// </summary>
public enum TerrainPickerRegionType
{
    Greek
}

public class TerrainData
{
    public TerrainPickerRegionType region;
    public string waterType;
    public string baseMix;
    public string forestType;
    public string stragglerTreeType;

    public TerrainData(TerrainPickerRegionType region, string strWaterType, string strBaseMix, string strForestType, string strStragglerTreeType)
    {
        this.region=region;
        waterType=strWaterType;
        baseMix=strBaseMix;
        forestType=strForestType;
        stragglerTreeType=strStragglerTreeType;
    }
}

public class AnimalCollective
{
    public string huntableType;
    public string predatorType;
    public string dangerousType;
    public string fishType;
    public int suggestedPredatorNum;
    public int suggestedDangerousTypeNum;

    public AnimalCollective(string strHuntableType, string strPredatorType, string strDangerousType, string strFishType, int nSuggestedPredatorNum, int nSuggestedDangerousTypeNum)
    {
        huntableType=strHuntableType;
        predatorType=strPredatorType;
        dangerousType=strDangerousType;
        fishType=strFishType;
        suggestedPredatorNum=nSuggestedPredatorNum;
        suggestedDangerousTypeNum=nSuggestedDangerousTypeNum;
    }
}
