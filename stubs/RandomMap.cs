// A plain stand-in for the game's random-map engine: it keeps and prints what a script builds. It
// solves no constraint and makes no terrain.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

public class Unit
{
    public int ID;
    public string Type;
    public int Player;
    public float X;
    public float Z;
    public ObjectDef Def;
}

public class Army
{
    public int ID;
    public int Player;
    public string Name;
    public List<int> UnitIDs=new List<int>();
}

public class TriggerPart
{
    public string Name;
    public object[] Values;

    public override string ToString()
    {
        return string.Concat(Name, "(", string.Join(", ", Values.Select(v => Convert.ToString(v, CultureInfo.InvariantCulture))), ")");
    }
}

public class Trigger
{
    public int ID;
    public string Name;
    public bool Active;
    public bool RunImmediately;
    public bool Loop;
    public int Priority;
    public List<TriggerPart> Conditions=new List<TriggerPart>();
    public List<TriggerPart> Effects=new List<TriggerPart>();
}

/// <summary>
/// All that one map holds. RandomMap.NewMap starts a new one.
/// </summary>
public class MapState
{
    public Random Random;
    public float SizeX;
    public float SizeZ;
    public string WaterType;
    public string MapType;
    public string LightingSet;
    public Dictionary<int, float[]> PlayerSpots=new Dictionary<int, float[]>();
    public List<Area> Areas=new List<Area>();
    public List<ObjectDef> ObjectDefs=new List<ObjectDef>();
    public List<Unit> Units=new List<Unit>();
    public List<Army> Armies=new List<Army>();
    public List<Trigger> Triggers=new List<Trigger>();
    public Trigger CurrentTrigger;
    public List<KeyValuePair<string, Constraint>> QuestTargetConstraints=new List<KeyValuePair<string, Constraint>>();
}

public abstract class RandomMap
{
    public string questMapSize;
    public static int cNumberNonGaiaPlayers;
    public static MapState Map;

    public abstract void Main();

    public static void NewMap(int nSeed)
    {
        Map=(MapState)new MapState();
        Map.Random=new Random(nSeed);
    }

    public static void Print(FormattableString strLine)
    {
        Console.WriteLine(FormattableString.Invariant(strLine));
    }

    public static int RandInt(int nMin, int nMax)
    {
        return Map.Random.Next(nMin, nMax+1);
    }

    public static float RandFloat(float nMin, float nMax)
    {
        return nMin+(nMax-nMin)*(float)Map.Random.NextDouble();
    }

    public static void SetMapSize(float nX, float nZ)
    {
        Map.SizeX=nX;
        Map.SizeZ=nZ;
    }

    public static float XFractionToMeters(float nFraction) { return nFraction*Map.SizeX; }
    public static float ZFractionToMeters(float nFraction) { return nFraction*Map.SizeZ; }
    public static float XMetersToFraction(float nMeters) { return nMeters/Map.SizeX; }
    public static float ZMetersToFraction(float nMeters) { return nMeters/Map.SizeZ; }

    /// <summary>
    /// A tile is 2 m by 2 m.
    /// </summary>
    public static float AreaTilesToFraction(int nTiles)
    {
        return nTiles*4.0f/(Map.SizeX*Map.SizeZ);
    }

    public static void SetStatusText(string strText, float nProgress) { }
    public static void SetWorldCircleConstraint(bool bObey) { }
    public static void SetPlacementTeam(int nTeam) { }

    public static void Info(string strText)
    {
        Console.WriteLine(strText);
    }

    public static void InitializeAsWater(string strWaterType, float nHeight, float nDepth)
    {
        Map.WaterType=strWaterType;
        Print($"Water {strWaterType}");
    }

    public static void SetMapType(string strType) { Map.MapType=strType; }
    public static void SetLightingSet(string strSet) { Map.LightingSet=strSet; }

    public static void BuildAllAreas()
    {
        foreach (Area area in Map.Areas.Where(a => !a.Built).ToList())
            area.Build();
    }

    public static void PlacePlayersLine(float x1, float z1, float x2, float z2, float nDistanceVariation, float nSpacingVariation)
    {
        for (int i=1 ; i<=cNumberNonGaiaPlayers ; i++)
        {
            float t=cNumberNonGaiaPlayers == 1 ? 0.5f : (i-1)/(float)(cNumberNonGaiaPlayers-1);
            Map.PlayerSpots[i]=new float[] {x1+t*(x2-x1), z1+t*(z2-z1)};
            Print($"Player {i} at ({Map.PlayerSpots[i][0]:0.###}, {Map.PlayerSpots[i][1]:0.###})");
        }
    }

    public static int CreateArmy(int playerID, string strName)
    {
        Army army=(Army)new Army { ID=Map.Armies.Count, Player=playerID, Name=strName };
        Map.Armies.Add(army);
        Print($"Army {army.ID} {strName} of player {playerID}");
        return army.ID;
    }

    public static void AddUnitsToArmy(int playerID, int armyID, int objectDefID)
    {
        List<int> unitIDs=Map.Units.Where(u => u.Player == playerID && u.Def.mID == objectDefID).Select(u => u.ID).ToList();
        Map.Armies[armyID].UnitIDs.AddRange(unitIDs);
        Print($"Army {armyID} takes units {string.Join(", ", unitIDs)}");
    }

    public static string GetTriggerLocationString(float xMeters, float zMeters)
    {
        return FormattableString.Invariant($"{xMeters},{zMeters}");
    }

    public static void GetUnitPosition(int unitID, out float x, out float z)
    {
        x=Map.Units[unitID].X;
        z=Map.Units[unitID].Z;
    }

    public static void AddQuestTargetConstraint(string strQuestAreaName, Constraint constraint)
    {
        Map.QuestTargetConstraints.Add(new KeyValuePair<string, Constraint>(strQuestAreaName, constraint));
    }

    /// <summary>
    /// Stands for the quest's own objects: one quest target at each built quest area.
    /// </summary>
    public static void PlaceExternalObjects(Class cClass, float nDistance)
    {
        foreach (Area area in Map.Areas.Where(a => a.Built && a.Quest).ToList())
        {
            ObjectDef target=(ObjectDef)new ObjectDef(string.Concat("QuestTarget_", area.Name));
            target.AddItem("QuestTarget", 1, 0.0f);
            target.AddToClass(cClass);
            foreach (KeyValuePair<string, Constraint> pair in Map.QuestTargetConstraints.Where(p => p.Key == area.Name))
                target.AddConstraint(pair.Value);
            target.PlaceInArea(0, area, 1);
        }
    }

    public static int CreateTrigger(string strName, bool bActive, bool bRunImmediately, bool bLoop=false)
    {
        Map.CurrentTrigger=(Trigger)new Trigger { ID=Map.Triggers.Count, Name=strName, Active=bActive, RunImmediately=bRunImmediately, Loop=bLoop };
        Map.Triggers.Add(Map.CurrentTrigger);
        Print($"Trigger {Map.CurrentTrigger.ID} {strName} active={bActive} runImmediately={bRunImmediately} loop={bLoop}");
        return Map.CurrentTrigger.ID;
    }

    public static void SetTriggerActive(bool bActive)
    {
        Map.CurrentTrigger.Active=bActive;
        Print($"  Active={bActive}");
    }

    public static void SetTriggerPriority(int nPriority)
    {
        Map.CurrentTrigger.Priority=nPriority;
        Print($"  Priority={nPriority}");
    }

    private static void AddTriggerPart(List<TriggerPart> parts, string strKind, string strName, params object[] values)
    {
        TriggerPart part=(TriggerPart)new TriggerPart { Name=strName, Values=values };
        parts.Add(part);
        Print($"  {strKind} {part}");
    }

    private static void AddCondition(string strName, params object[] values) { AddTriggerPart(Map.CurrentTrigger.Conditions, "Condition", strName, values); }
    private static void AddEffect(string strName, params object[] values) { AddTriggerPart(Map.CurrentTrigger.Effects, "Effect", strName, values); }

    public static void TriggerCondition_Timer(float nSeconds) { AddCondition("Timer", nSeconds); }
    public static void TriggerCondition_ArmyDistanceToPoint(int playerID, int armyID, string strLocation, string strOp, float nDistance) { AddCondition("ArmyDistanceToPoint", playerID, armyID, strLocation, strOp, nDistance); }
    public static void TriggerCondition_PlayerUnitCount(int playerID, string strProtoUnit, string strOp, int nCount) { AddCondition("PlayerUnitCount", playerID, strProtoUnit, strOp, nCount); }
    public static void TriggerCondition_QuestVarCheck(string strName, string strOp, int nValue) { AddCondition("QuestVarCheck", strName, strOp, nValue); }
    public static void TriggerCondition_PlayerPopulation(int playerID, string strOp, int nCount) { AddCondition("PlayerPopulation", playerID, strOp, nCount); }
    public static void TriggerCondition_PlayerLevel(int playerID, string strOp, int nLevel) { AddCondition("PlayerLevel", playerID, strOp, nLevel); }

    public static void TriggerEffect_ArmyMove(int playerID, int armyID, string strLocation, string strFlag, int loopTriggerID=-1) { AddEffect("ArmyMove", playerID, armyID, strLocation, strFlag, loopTriggerID); }
    public static void TriggerEffect_ArmyDeploy(int playerID, int armyID, string strProtoUnit, string strLocation, int nCount, string strFlag) { AddEffect("ArmyDeploy", playerID, armyID, strProtoUnit, strLocation, nCount, strFlag); }
    public static void TriggerEffect_FireEvent(int triggerID) { AddEffect("FireEvent", triggerID); }
    public static void TriggerEffect_QuestVarSet(string strName, int nValue) { AddEffect("QuestVarSet", strName, nValue); }
    public static void TriggerEffect_ModifyProtounit(int playerID, string strProtoUnit, string strField, float nValue) { AddEffect("ModifyProtounit", playerID, strProtoUnit, strField, nValue); }
}
