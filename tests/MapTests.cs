/*
 * Runs Main end to end on fresh maps and checks what it leaves in RandomMap.Map. The checks cover
 * the map side, player areas and spots, quest areas and their targets, resource and animal counts,
 * the terrain each seed picks, and the tier and nugget triggers. StartMap repeats the steps of
 * example/Program.cs, and CountUnits counts placed units by type name.
 */
using System.Collections.Generic;
using System.Linq;
using Xunit;

// The tests share the engine stand-in's static map.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MapTests
{
    /// <summary>
    /// Starts a map as the example does.
    /// </summary>
    public static RMScript StartMap(string strMapSize, int nPlayers, int nSeed)
    {
        RandomMap.NewMap(nSeed);
        RandomMap.cNumberNonGaiaPlayers=nPlayers;
        RMScript script=(RMScript)new RMScript();
        script.questMapSize=strMapSize;
        script.Main();
        return script;
    }

    public static int CountUnits(string strType)
    {
        return RandomMap.Map.Units.Count(u => u.Type == strType);
    }

    [Fact]
    public void MainBuildsTheMapForTwoPlayers()
    {
        // A null size matches neither named size, and the test expects it to give a 489 m side.
        RMScript script=StartMap(null, 2, 7);

        Assert.Equal(489f, RandomMap.Map.SizeX);
        Assert.Equal(489f, RandomMap.Map.SizeZ);
        Area player1=RandomMap.Map.Areas.Single(a => a.Name == "Player1");
        Area player2=RandomMap.Map.Areas.Single(a => a.Name == "Player2");
        // The players are expected at the ends of a line from (0.4, 0.5) to (0.6, 0.5).
        // PlacePlayersLine uses t=(i-1)/(n-1), so with two players, player 1 gets t=0 and player 2
        // gets t=1.
        Assert.Equal(new[] {0.4f, 0.5f, 0.6f, 0.5f}, new[] {player1.X, player1.Z, player2.X, player2.Z});
        Assert.True(player1.Built && player2.Built);
        Assert.Equal("player", player1.Classes.Single().Name);
        string[] questAreas=RandomMap.Map.Areas.Where(a => a.Quest && a.Built).Select(a => a.Name).OrderBy(n => n).ToArray();
        Assert.Equal(new[] {"Quest_Area_A", "Quest_Area_B", "Quest_Area_C", "Quest_Area_D", "Quest_Area_E", "Quest_Area_F", "Quest_Area_G"}, questAreas);
        Assert.Equal(7, CountUnits("QuestTarget"));
        Assert.Equal(8, CountUnits("MineGold"));
        Assert.Equal(8, CountUnits("MineStone"));
        // The huntable and predator counts are checked as ranges, while the other counts are
        // exact.
        Assert.InRange(CountUnits(script.huntableType), 50, 60);
        Assert.InRange(CountUnits(script.predatorType), 4, 12);
        Assert.Equal(10, CountUnits(script.dangerousType));
        Assert.Equal(24, CountUnits("BerryBush"));
        Assert.Equal(50, CountUnits(script.stragglerTreeType));
        Assert.Equal(20, CountUnits("Resource_Fish"));
        Assert.Equal(20, CountUnits(script.fishType));
        // The default size gives 2 nuggets per player in GenerateNuggets, so 2 × 2 players = 4.
        Assert.Equal(4, CountUnits("Nugget"));
    }

    [Theory]
    [InlineData("Small", 447, 1)]
    [InlineData("Large", 529, 4)]
    [InlineData("large", 529, 4)]
    [InlineData("Huge", 489, 2)]
    public void MapSizeSetsTheSideFishAndNuggets(string strMapSize, int nSide, int nMultiplier)
    {
        // string.Compare with ignoreCase true makes "large" match "Large". "Huge" matches neither,
        // so it takes the default of 2 nuggets per player, as it takes the 489 side.
        RMScript script=StartMap(strMapSize, 2, 3);

        Assert.Equal(nSide, RandomMap.Map.SizeX);
        Assert.Equal(10 * nMultiplier, CountUnits(script.fishType));
        // Nuggets equal nuggetsPerPlayer × 2 players: Small gives 1×2=2, Large 4×2=8 and Huge
        // 2×2=4.
        Assert.Equal(2 * nMultiplier, CountUnits("Nugget"));
    }

    [Fact]
    public void EachSeedUsesOneTerrainWhole()
    {
        HashSet<string> waters=new HashSet<string>();
        for (int seed=0 ; seed<10 ; seed++)
        {
            RMScript script=StartMap("", 1, seed);
            // The terrain is found by its water type, which works because the three terrains'
            // water types all differ.
            TerrainData terrain=script.terrainList.Values.Single(t => t.waterType == RandomMap.Map.WaterType);
            AnimalCollective animals=script.animalList[TerrainPickerRegionType.Greek];
            waters.Add(terrain.waterType);

            Assert.Equal(terrain.baseMix, RandomMap.Map.Areas.Single(a => a.Name == "center island").Mix);
            Assert.All(RandomMap.Map.Areas.Where(a => a.Name.StartsWith("forest")), a => Assert.Equal(terrain.forestType, a.ForestType));
            Assert.Equal(terrain.stragglerTreeType, RandomMap.Map.ObjectDefs.Single(d => d.Name == "StragglerTree").Items[0].Type);
            Assert.All(RandomMap.Map.Units.Where(u => u.Def.Name == "predator"), u => Assert.Equal(animals.predatorType, u.Type));
            Assert.All(RandomMap.Map.Units.Where(u => u.Def.Name == "fish"), u => Assert.Equal(animals.fishType, u.Type));
        }
        // Across seeds 0 to 9, all three terrains are expected to be picked at least once.
        Assert.Equal(3, waters.Count);
    }

    [Fact]
    public void PlayerTierTriggersSetTheNuggetTables()
    {
        StartMap("", 2, 5);

        List<Trigger> tierTriggers=RandomMap.Map.Triggers.Where(t => t.Conditions.Any(c => c.Name == "PlayerLevel")).ToList();
        // Map.Triggers keeps the order in which UtilsGT_PreInit creates them: levels from 20 up to
        // 40 in steps of 5, and tiers 0 to 4.
        Assert.Equal(new object[] {20, 25, 30, 35, 40}, tierTriggers.Select(t => t.Conditions[0].Values[2]));
        Assert.Equal(new object[] {0, 1, 2, 3, 4}, tierTriggers.Select(t => t.Effects.Single(e => e.Name == "QuestVarSet").Values[1]));
        float[,] tables={{150f, 0.18f, 0.15f}, {180f, 0.18f, 0.15f}, {225f, 0.27f, 0.27f}, {450f, 0.55f, 0.55f}, {700f, 0.7f, 0.7f}};
        for (int tier=0 ; tier<5 ; tier++)
        {
            // Each tier's nugget trigger is found by the tier value at Values[2] of its single
            // QuestVarCheck, and Equals compares the boxed int.
            Trigger nuggetTrigger=RandomMap.Map.Triggers.Single(t => t.Effects.Any(e => e.Name == "ModifyProtounit") && t.Conditions.Single().Values[2].Equals(tier));
            Assert.Equal("GT_PlayerTier", nuggetTrigger.Conditions[0].Values[0]);
            Assert.True(nuggetTrigger.Active && nuggetTrigger.RunImmediately);
            Assert.All(nuggetTrigger.Effects, e => Assert.Equal("Nugget", e.Values[1]));
            // Values[3] is ModifyProtounit's value, read in UtilsGT_Init's order of hit points,
            // melee damage and ranged damage.
            Assert.Equal(new object[] {tables[tier, 0], tables[tier, 1], tables[tier, 2]}, nuggetTrigger.Effects.Select(e => e.Values[3]));
        }
        Assert.All(tierTriggers, t => Assert.True(t.Active && t.RunImmediately));
    }
}
