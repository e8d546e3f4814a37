// A plain stand-in for the game's random-map engine: areas, objects and constraints. Constraints
// are kept with what holds them and never solved; setters that only shape the land keep nothing.
using System;
using System.Collections.Generic;
using System.Linq;

public enum ElevationType
{
    ELEVATION_NONE,
    ELEVATION_HILL
}

public class Class
{
    public string Name;

    public Class(string strName)
    {
        Name=strName;
    }
}

public class Constraint
{
    public string Name;
    public float BufferDistance;

    public Constraint(string strName)
    {
        Name=strName;
    }

    public void SetBufferDistance(float nDistance)
    {
        BufferDistance=nDistance;
    }
}

public class TypeDistanceConstraint:Constraint
{
    public string Type;
    public float Distance;

    public TypeDistanceConstraint(string strName, string strType, float nDistance):base(strName)
    {
        Type=strType;
        Distance=nDistance;
    }
}

public class TerrainDistanceConstraint:Constraint
{
    public string TerrainType;
    public bool Passable;
    public float Distance;

    public TerrainDistanceConstraint(string strName, string strTerrainType, bool bPassable, float nDistance):base(strName)
    {
        TerrainType=strTerrainType;
        Passable=bPassable;
        Distance=nDistance;
    }
}

public class TerrainMaxDistanceConstraint:TerrainDistanceConstraint
{
    public TerrainMaxDistanceConstraint(string strName, string strTerrainType, bool bPassable, float nDistance):base(strName, strTerrainType, bPassable, nDistance)
    {
    }
}

public class ClassDistanceConstraint:Constraint
{
    public Class Class;
    public float Distance;

    public ClassDistanceConstraint(string strName, Class cClass, float nDistance):base(strName)
    {
        Class=cClass;
        Distance=nDistance;
    }
}

public class BoxConstraint:Constraint
{
    public float[] Box;

    public BoxConstraint(string strName, float nMinX, float nMinZ, float nMaxX, float nMaxZ):base(strName)
    {
        Box=new float[] {nMinX, nMinZ, nMaxX, nMaxZ};
    }
}

public class EdgeDistanceConstraint:Constraint
{
    public Area Area;
    public float Distance;

    public EdgeDistanceConstraint(string strName, Area area, float nDistance):base(strName)
    {
        Area=area;
        Distance=nDistance;
    }
}

public class Area
{
    public string Name;
    public float MinSize;
    public float MaxSize;
    public float X;
    public float Z;
    public bool HasLocation;
    public string Mix;
    public string ForestType;
    public bool Quest;
    public bool Built;
    public List<Class> Classes=new List<Class>();
    public List<Constraint> Constraints=new List<Constraint>();

    public Area(string strName)
    {
        Name=strName;
        RandomMap.Map.Areas.Add(this);
    }

    public void SetSize(float nMin, float nMax)
    {
        MinSize=nMin;
        MaxSize=nMax;
    }

    public void SetLocation(float x, float z)
    {
        X=x;
        Z=z;
        HasLocation=true;
    }

    public void SetLocPlayer(int playerID)
    {
        SetLocation(RandomMap.Map.PlayerSpots[playerID][0], RandomMap.Map.PlayerSpots[playerID][1]);
    }

    public void SetMix(string strMix) { Mix=strMix; }
    public void SetForestType(string strForestType) { ForestType=strForestType; }
    public void SetQuest(bool bQuest) { Quest=bQuest; }
    public void AddToClass(Class cClass) { Classes.Add(cClass); }
    public void AddConstraint(Constraint constraint) { Constraints.Add(constraint); }

    public void SetBaseHeight(float nHeight) { }
    public void AddInfluenceSegment(float x1, float z1, float x2, float z2) { }
    public void SetElevationType(ElevationType type) { }
    public void SetElevationNoiseParams(float nFrequency, int nOctaves, float nPersistence, float nAmplitude) { }
    public void SetElevationNoiseBias(float nBias) { }
    public void SetElevationEdgeFalloffDist(float nDistance) { }
    public void SetElevationRelative(bool bRelative) { }
    public void SetCoherence(float nCoherence) { }
    public void SetSmoothDistance(int nDistance) { }
    public void SetHeightBlend(int nBlend) { }
    public void SetObeyWorldCircleConstraint(bool bObey) { }
    public void SetWarnFailure(bool bWarn) { }
    public void SetMinBlobs(int nBlobs) { }
    public void SetMaxBlobs(int nBlobs) { }
    public void SetMinBlobDistance(float nDistance) { }
    public void SetMaxBlobDistance(float nDistance) { }
    public void SetForestDensity(float nDensity) { }
    public void SetForestClumpiness(float nClumpiness) { }
    public void SetForestUnderbrush(float nUnderbrush) { }

    /// <summary>
    /// The area takes its SetLocation point, else a random one; it always succeeds.
    /// </summary>
    public bool Build()
    {
        if (!HasLocation)
        {
            X=RandomMap.RandFloat(0.0f, 1.0f);
            Z=RandomMap.RandFloat(0.0f, 1.0f);
        }
        Built=true;
        RandomMap.Print($"Area {Name} at ({X:0.###}, {Z:0.###}) size {MinSize:0.####}-{MaxSize:0.####} mix={Mix} forest={ForestType} quest={Quest} classes={string.Join(", ", Classes.Select(c => c.Name))}");
        return true;
    }
}

public class ObjectDef
{
    public int mID;
    public string Name;
    public List<(string Type, int Count, float ClusterDistance)> Items=new List<(string Type, int Count, float ClusterDistance)>();
    public float MinDistance;
    public float MaxDistance;
    public bool CreateHerd;
    public List<Class> Classes=new List<Class>();
    public List<Constraint> Constraints=new List<Constraint>();

    public ObjectDef(string strName)
    {
        Name=strName;
        mID=RandomMap.Map.ObjectDefs.Count;
        RandomMap.Map.ObjectDefs.Add(this);
    }

    public void AddItem(string strType, int nCount, float nClusterDistance) { Items.Add((strType, nCount, nClusterDistance)); }
    public void AddToClass(Class cClass) { Classes.Add(cClass); }
    public void AddConstraint(Constraint constraint) { Constraints.Add(constraint); }
    public void SetMinDistance(float nMeters) { MinDistance=nMeters; }
    public void SetMaxDistance(float nMeters) { MaxDistance=nMeters; }
    public void SetCreateHerd(bool bHerd) { CreateHerd=bHerd; }

    /// <summary>
    /// Each of the nCount groups lands at a random point between the min and max distance of the
    /// given point.
    /// </summary>
    public void PlaceAtLoc(int playerID, float xFraction, float zFraction, int nCount)
    {
        for (int i=0 ; i<nCount ; i++)
        {
            float angle=RandomMap.RandFloat(0.0f, 2.0f*(float)Math.PI);
            float distance=RandomMap.RandFloat(Math.Max(MinDistance, 0.0f), MaxDistance);
            Place(playerID, RandomMap.XFractionToMeters(xFraction)+distance*(float)Math.Cos(angle), RandomMap.ZFractionToMeters(zFraction)+distance*(float)Math.Sin(angle));
        }
    }

    public void PlaceInArea(int playerID, Area area, int nCount)
    {
        for (int i=0 ; i<nCount ; i++)
            Place(playerID, RandomMap.XFractionToMeters(area.X), RandomMap.ZFractionToMeters(area.Z));
    }

    private void Place(int playerID, float x, float z)
    {
        foreach ((string Type, int Count, float ClusterDistance) item in Items)
        {
            for (int i=0 ; i<item.Count ; i++)
                RandomMap.Map.Units.Add((Unit)new Unit { ID=RandomMap.Map.Units.Count, Type=item.Type, Player=playerID, X=x, Z=z, Def=this });
        }
        RandomMap.Print($"Place {Name} for player {playerID} at ({x:0.#}, {z:0.#}): {string.Join(", ", Items.Select(item => string.Concat(item.Count, " ", item.Type)))}");
    }

    public int GetUnitPlacedOfPlayer(int playerID)
    {
        Unit unit=RandomMap.Map.Units.FirstOrDefault(u => u.Def == this && u.Player == playerID);
        return unit == null ? -1 : unit.ID;
    }
}

/// <summary>
/// A set of objects that the engine holds under strGrouping, placed as one.
/// </summary>
public class Grouping:ObjectDef
{
    public bool RandomRotation;

    public Grouping(string strName, string strGrouping):base(strName)
    {
        AddItem(strGrouping, 1, 0.0f);
    }

    public void SetRandomRotation(bool bRandom)
    {
        RandomRotation=bRandom;
    }
}
