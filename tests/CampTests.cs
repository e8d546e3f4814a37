/*
 * Checks Core_MakeCampInArea and Core_MakeCampAtLoc by reading what they leave in RandomMap.Map:
 * triggers found by exact name, armies, the placed factory and grouping units, and the values
 * recorded on each condition and effect. Every test starts from a map that Main has already built,
 * and the first camp's names are expected to carry 1001. Indexes into TriggerPart.Values follow
 * the argument order of the RandomMap trigger functions; for example, ArmyMove has its location at
 * 2 and its loop trigger id at 4.
 */
using System.Linq;
using Xunit;

public class CampTests
{
    /// <summary>
    /// xUnit creates a new CampTests for each test, so this initialiser starts a fresh map every
    /// time, with an empty size string, two players and seed 11.
    /// </summary>
    private readonly RMScript script=MapTests.StartMap("", 2, 11);
    private readonly Class spawners=(Class)new Class("spawners");

    /// <summary>
    /// Build keeps the SetLocation point, so the area sits at 0.3 of the map's width and 0.7 of its
    /// depth. The first test converts these to metres to find the factory.
    /// </summary>
    private static Area BuildArea()
    {
        Area area=(Area)new Area("camp area");
        area.SetLocation(0.3f, 0.7f);
        area.Build();
        return area;
    }

    /// <summary>
    /// Single throws when no trigger or more than one has the name, so each call also asserts that
    /// the name exists exactly once; the last line of the Theory relies on this.
    /// </summary>
    private static Trigger Named(string strName)
    {
        return RandomMap.Map.Triggers.Single(t => t.Name == strName);
    }

    private static int ArmyID(string strName)
    {
        return RandomMap.Map.Armies.Single(a => a.Name == strName).ID;
    }

    [Fact]
    public void CampInAreaDeploysFromItsFactoryAndMovesToTheTarget()
    {
        // With no start delay, the spawn trigger is expected to be active at once. The "Tents"
        // grouping is asked for with offsets of 2 and 3 and with random rotation.
        int spawnID=script.Core_MakeCampInArea(1, "Barracks", "Hoplite", 0f, 10f, "100,100", false, spawners, BuildArea(), 0f, 0f, "Tents", 2f, 3f, true, null, 0, -1);

        Trigger spawn=Named("UtilsCA_CAMPA_1001_TRIGGER_SPAWN");
        Assert.Equal(spawn.ID, spawnID);
        Assert.True(spawn.Active);
        Unit factory=RandomMap.Map.Units.Single(u => u.Type == "Barracks");
        Assert.Equal(new[] {RandomMap.XFractionToMeters(0.3f), RandomMap.ZFractionToMeters(0.7f)}, new[] {factory.X, factory.Z});
        Assert.Equal(new[] {factory.ID}, RandomMap.Map.Armies[ArmyID("UtilsCA_CAMPA_1001_ARMY_SPAWN")].UnitIDs);
        string factoryLoc=RandomMap.GetTriggerLocationString(factory.X, factory.Z);
        // ArmyDeploy's values are player, deploy army, unit, location, count and flag, so one
        // Hoplite is expected at the factory's own location string.
        Assert.Equal(new object[] {1, ArmyID("UtilsCA_CAMPA_1001_ARMY_DEPLOY"), "Hoplite", factoryLoc, 1, "true"}, spawn.Effects.Single(e => e.Name == "ArmyDeploy").Values);
        Trigger move=Named("UtilsCA_CAMPA_1001_TRIGGER_MOVE");
        Assert.Equal(move.ID, spawn.Effects.Single(e => e.Name == "FireEvent").Values[0]);
        Assert.Equal("100,100", move.Effects.Single().Values[2]);
        Unit grouping=RandomMap.Map.Units.Single(u => u.Type == "Tents");
        Assert.Equal("UtilsCA_CAMPA_1001_GROUPING", grouping.Def.Name);
        // Precision 3 compares to three decimal places, because the grouping point is a float sum
        // of the factory point and the offset.
        Assert.Equal(factory.X+2f, grouping.X, 3);
        Assert.Equal(factory.Z+3f, grouping.Z, 3);
        Assert.True(((Grouping)grouping.Def).RandomRotation);
    }

    [Fact]
    public void CampInAreaWithForceArmyHandsItsLoopTriggerToTheMove()
    {
        script.Core_MakeCampInArea(1, "Barracks", "Hoplite", 0f, 10f, "100,100", true, spawners, BuildArea(), 0f, 0f, null, 0f, 0f, false, null, 0, -1);

        Trigger loop=Named("UtilsCA_CAMPA_1001_TRIGGER_LOOP");
        Assert.True(loop.Loop);
        // Values[4] of ArmyMove is its loopTriggerID, so with the force flag set, the move is
        // expected to point at the looping trigger.
        Assert.Equal(loop.ID, Named("UtilsCA_CAMPA_1001_TRIGGER_MOVE").Effects.Single().Values[4]);
    }

    [Fact]
    public void CampInAreaWithAStartDelayWaitsForItsStartTrigger()
    {
        int spawnID=script.Core_MakeCampInArea(1, "Barracks", "Hoplite", 30f, 10f, null, false, spawners, BuildArea(), 0f, 0f, null, 0f, 0f, false, null, 0, -1);

        // A 30-second delay leaves the spawn trigger inactive, and a start trigger with a
        // Timer(30) condition fires it instead.
        Assert.False(RandomMap.Map.Triggers[spawnID].Active);
        Trigger start=Named("UtilsCA_CAMPA_1001_TRIGGER_START");
        Assert.Equal(new object[] {30f}, start.Conditions.Single(c => c.Name == "Timer").Values);
        Assert.Equal(new object[] {spawnID}, start.Effects.Single(e => e.Name == "FireEvent").Values);
    }

    [Theory]
    [InlineData(false, "Barracks")]
    [InlineData(true, "")]
    public void CampInAreaWithoutAreaOrFactoryCreatesNothing(bool bArea, string strFactoryUnit)
    {
        // Counts taken before the refused call show that it adds no trigger, army or unit. The
        // call after it must still produce the 1001 names, so the refused call uses up no index.
        int triggers=RandomMap.Map.Triggers.Count;
        int armies=RandomMap.Map.Armies.Count;
        int units=RandomMap.Map.Units.Count;

        Assert.Equal(-1, script.Core_MakeCampInArea(1, strFactoryUnit, "Hoplite", 0f, 10f, "1,1", true, spawners, bArea ? BuildArea() : null, 0f, 0f, "Tents", 0f, 0f, false, null, 0, -1));

        Assert.Equal(new[] {triggers, armies, units}, new[] {RandomMap.Map.Triggers.Count, RandomMap.Map.Armies.Count, RandomMap.Map.Units.Count});
        script.Core_MakeCampInArea(1, "Barracks", "Hoplite", 0f, 10f, null, false, spawners, BuildArea(), 0f, 0f, null, 0f, 0f, false, null, 0, -1);
        Named("UtilsCA_CAMPA_1001_TRIGGER_SPAWN");
    }

    [Fact]
    public void CampAtLocPlacesItsFactoryNearThePoint()
    {
        int spawnID=script.Core_MakeCampAtLoc(2, "Tower", "Archer", 0f, 10f, "50,50", false, spawners, 0.5f, 0.5f);

        Trigger spawn=Named("UtilsCA_CAMPL_1001_TRIGGER_SPAWN");
        Assert.Equal(spawn.ID, spawnID);
        Unit factory=RandomMap.Map.Units.Single(u => u.Type == "Tower");
        // The factory is expected within 6 m of the centre point in metres, and the extra 0.001
        // allows for float rounding.
        Assert.InRange(System.Math.Sqrt(System.Math.Pow(factory.X-RandomMap.XFractionToMeters(0.5f), 2)+System.Math.Pow(factory.Z-RandomMap.ZFractionToMeters(0.5f), 2)), 0.0, 6.001);
        Assert.Equal(new[] {factory.ID}, RandomMap.Map.Armies[ArmyID("UtilsCA_CAMPL_1001_ARMY_SPAWN")].UnitIDs);
        string factoryLoc=RandomMap.GetTriggerLocationString(factory.X, factory.Z);
        Assert.Equal(factoryLoc, spawn.Effects.Single(e => e.Name == "ArmyDeploy").Values[3]);
        Assert.Equal(factoryLoc, spawn.Conditions.Single(c => c.Name == "ArmyDistanceToPoint").Values[2]);
        Assert.Equal(Named("UtilsCA_CAMPL_1001_TRIGGER_MOVE").ID, spawn.Effects.Single(e => e.Name == "FireEvent").Values[0]);
    }

    [Fact]
    public void CampAtLocWithoutFactoryDeploysAtThePoint()
    {
        // An empty factory name means no factory unit. The spawn deploys at the point itself and
        // has no ArmyDistanceToPoint condition, and the final 10 is expected to become a
        // PlayerUnitCount condition of fewer than 10 Archers.
        int spawnID=script.Core_MakeCampAtLoc(2, "", "Archer", 0f, 5f, "50,50", true, spawners, 0.25f, 0.75f, "Camp Fire", 4f, -2f, false, null, 10);

        Trigger spawn=RandomMap.Map.Triggers[spawnID];
        float x=RandomMap.XFractionToMeters(0.25f);
        float z=RandomMap.ZFractionToMeters(0.75f);
        Assert.Equal(RandomMap.GetTriggerLocationString(x, z), spawn.Effects.Single(e => e.Name == "ArmyDeploy").Values[3]);
        Assert.DoesNotContain(spawn.Conditions, c => c.Name == "ArmyDistanceToPoint");
        Assert.Equal(4, spawn.Priority);
        Assert.Equal(new object[] {2, "Archer", "<", 10}, spawn.Conditions.Single(c => c.Name == "PlayerUnitCount").Values);
        Trigger loop=Named("UtilsCA_CAMPL_1001_TRIGGER_LOOP");
        Assert.True(loop.Loop);
        Assert.Equal(loop.ID, Named("UtilsCA_CAMPL_1001_TRIGGER_MOVE").Effects.Single().Values[4]);
        Unit grouping=RandomMap.Map.Units.Single(u => u.Type == "Camp Fire");
        Assert.Equal("UtilsCA_CAMPL_1001_GROUPING", grouping.Def.Name);
        // The offsets of 4 and -2 metres are taken from the point itself, since there is no
        // factory to offset from.
        Assert.Equal(x+4f, grouping.X, 3);
        Assert.Equal(z-2f, grouping.Z, 3);
    }
}
