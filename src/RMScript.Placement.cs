public partial class RMScript
{
/// <summary>
/// Builds an area "Player"+i of nTiles tiles at each player's spot, in cPlayerClass. With bBaseMix
/// it is painted with baseMix.
/// </summary>
private void CreatePlayerAreas(Class cPlayerClass, int nTiles, bool bBaseMix)
{
    for(int i=1 ; i<=cNumberNonGaiaPlayers ; i++)
    {
        Area playerArea=(Area)new Area("Player" + i);
        playerArea.SetSize(RandomMap.AreaTilesToFraction(nTiles), RandomMap.AreaTilesToFraction(nTiles));
        playerArea.SetLocPlayer(i);
        playerArea.SetCoherence(1.0f);
        playerArea.AddToClass(cPlayerClass);
        if (bBaseMix)
            playerArea.SetMix(this.baseMix);
        playerArea.Build();
    }
}

/// <summary>
/// Places 1, 2 or 4 Gaia nuggets per player for Small, the default size and Large, over the whole
/// world circle. Unless bWater, they keep off the water.
/// </summary>
private void GenerateNuggets(string strMapSize, Class cPlayerClass, Class cQuestTargetClass, Class cCliffClass, bool bWater)
{
    int nuggetsPerPlayer=2;
    if (string.Compare(strMapSize, "Small", true) == 0)
        nuggetsPerPlayer=1;
    else if (string.Compare(strMapSize, "Large", true) == 0)
        nuggetsPerPlayer=4;
    ObjectDef objectNugget=(ObjectDef)new ObjectDef("Nugget");
    objectNugget.AddItem("Nugget", 1, 0.0f);
    objectNugget.SetMinDistance(0.0f);
    objectNugget.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectNugget.AddConstraint((Constraint)new ClassDistanceConstraint("nugget vs player", cPlayerClass, 30.0f));
    objectNugget.AddConstraint((Constraint)new ClassDistanceConstraint("nugget vs quest target", cQuestTargetClass, 10.0f));
    objectNugget.AddConstraint((Constraint)new ClassDistanceConstraint("nugget vs cliff", cCliffClass, 5.0f));
    objectNugget.AddConstraint((Constraint)new TypeDistanceConstraint("nugget vs nugget", "Nugget", 40.0f));
    if (!bWater)
        objectNugget.AddConstraint((Constraint)new TerrainDistanceConstraint("nugget avoid water", "Land", false, 3.0f));
    objectNugget.PlaceAtLoc(0, 0.5f, 0.5f, nuggetsPerPlayer * cNumberNonGaiaPlayers);
}

/// <summary>
/// Places the grouping strGrouping for playerID at posX/posZ in metres.
/// </summary>
private void UtilsAH_AddGrouping(int playerID, string strGrouping, float posX, float posZ, string objectPrefix, int nIndex, bool bRotate)
{
    Grouping grouping=(Grouping)new Grouping(string.Concat(objectPrefix, nIndex, "_GROUPING"), strGrouping);
    grouping.AddToClass(playerGroupingClass);
    grouping.SetRandomRotation(bRotate);
    grouping.PlaceAtLoc(playerID, RandomMap.XMetersToFraction(posX), RandomMap.ZMetersToFraction(posZ), 1);
}
}
