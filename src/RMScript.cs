/*
 * Builds a water map with fixed and random islands, then places players, quest areas, terrain
 * features, resources and nuggets, advancing the status bar from 0 to 1 as it goes. Main runs this
 * whole sequence in order. Objects that need built terrain, such as quest targets, forests and
 * mines, are placed only after the areas they depend on are built. The two Core_MakeCamp methods
 * each set up a spawner camp: a factory object, armies and a chain of triggers that deploy units
 * and can march them to a target. Both methods share the m_CurrentCampIndex counter, which keeps
 * the names they create unique from one camp to the next. The fields at the end hold counters,
 * limits and lookup tables used by these and other parts of the class.
 */
using System;
using System.Collections.Generic;
using System.Linq;

public partial class RMScript:RandomMap
{
/// <summary>
/// Places one factory of strFactoryUnit inside spawnArea and builds the triggers that make it spawn
/// strDeployUnit. The method returns the spawn trigger's id, or -1 when there is no area or no
/// factory unit. The trigger condition and effect calls take no trigger id, so each group follows
/// the CreateTrigger call it belongs to, and reordering these calls would attach them to the wrong
/// trigger.
/// </summary>
public int Core_MakeCampInArea(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, Area spawnArea, float nEdgeDist, float nClassDist, string strCampGrouping, float offsetX, float offsetZ, bool bRotate, string strReqQuestVar, int MaintainCount, int nPredefinedArmyID)
{
  // The guard exits before any army or object is created, so a rejected call does not advance
  // m_CurrentCampIndex.
  if ((spawnArea==null)
          ||(string.IsNullOrEmpty(strFactoryUnit))
          )
    return(-1);

  // Create an object to check its position
  float posX=0.0f;
  float posZ=0.0f;

  // Every name below is the prefix plus m_CurrentCampIndex plus a suffix. For example, the first
  // camp's deploy army is named "UtilsCA_CAMPA_1001_ARMY_DEPLOY".
  string objectPrefix="UtilsCA_CAMPA_";

  // Deploy flag
  string deployFlag="true";
  // strFactoryLoc is filled from the factory's placed position and is then used both as the deploy
  // point and as the point for the distance check.
  string strFactoryLoc=null;

  // Create triggers that need to come in order
  int loopTrigger=-1;
  // A value of -1 means the trigger was not created. moveTrigger stays -1 when strTargetLoc is
  // empty, which leaves out the FireEvent effect further down.
  int moveTrigger=-1;
  int spawnTrigger=-1;

  // Use predefined army or create new one
  int warriors=nPredefinedArmyID;
  // When the caller passes an army id, units deploy into that existing army and no new deploy army
  // is created.
  if (warriors == -1)
    warriors=RandomMap.CreateArmy(playerID, string.Concat(objectPrefix, m_CurrentCampIndex, "_ARMY_DEPLOY"));
  ObjectDef campFact=(ObjectDef)new ObjectDef(string.Concat(objectPrefix, m_CurrentCampIndex, "_FACTORY"));
  campFact.AddItem(strFactoryUnit, 1, 0.0f);
  campFact.AddToClass(cSpawnerClass);
  // Edge and class spacing are added only for positive distances, so passing 0 places the factory
  // with no spacing rule from either one.
  if (nEdgeDist > 0.0f)
      {
      Constraint edgeConstraint=(Constraint)new EdgeDistanceConstraint(string.Concat(objectPrefix, m_CurrentCampIndex, "_EDGE"), spawnArea, nEdgeDist);
      campFact.AddConstraint(edgeConstraint);
      }
  if (nClassDist > 0.0f)
      {
      Constraint classConstraint=(Constraint)new ClassDistanceConstraint(string.Concat(objectPrefix, m_CurrentCampIndex, "_CLASS"), cSpawnerClass, nClassDist);
      campFact.AddConstraint(classConstraint);
      }
  // One factory is placed for playerID, and its actual position is read back, because the trigger
  // location must match where the factory landed.
  campFact.PlaceInArea(playerID, spawnArea, 1);
  GetUnitPosition(campFact.GetUnitPlacedOfPlayer(playerID), out posX, out posZ);
  strFactoryLoc=RandomMap.GetTriggerLocationString(posX, posZ);
  // This army holds only the factory. The spawn trigger checks its distance to strFactoryLoc.
  int campFactArmy=RandomMap.CreateArmy(playerID, string.Concat(objectPrefix, m_CurrentCampIndex, "_ARMY_SPAWN"));
  RandomMap.AddUnitsToArmy(playerID, campFactArmy, campFact.mID);


  // Handle Grouping
  if (!string.IsNullOrEmpty(strCampGrouping))
      UtilsAH_AddGrouping(playerID, strCampGrouping, posX+offsetX, posZ+offsetZ, objectPrefix, m_CurrentCampIndex, bRotate);


  // Handle Move Condition
  if (!string.IsNullOrEmpty(strTargetLoc))
      {
      // With bForceArmy set, a repeating loop trigger re-issues the move order. Its id is handed
      // to the move effect below.
      if (bForceArmy)
          {
          // Force Loop
          loopTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_LOOP"), false, false, true);
          // This loop uses a fixed timer of 19, where Core_MakeCampAtLoc takes nLoopDelay, whose
          // default is also 19.
          TriggerCondition_Timer(19f);
          TriggerEffect_ArmyMove(playerID, warriors, strTargetLoc, "true");
          }

          moveTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_MOVE"), false, false);
          // loopTrigger is still -1 here when bForceArmy is false.
          TriggerEffect_ArmyMove(playerID, warriors, strTargetLoc, "true", loopTrigger);
      }

    // The spawn trigger gathers every spawn condition, and all of them are added before its deploy
    // effect.
    spawnTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_SPAWN"), true, false, true);
    TriggerCondition_Timer(nSpawnInterval);
    // This check requires the factory army to stay within 10 of the factory's recorded location.
    if (campFactArmy > -1)
        TriggerCondition_ArmyDistanceToPoint(playerID, campFactArmy, strFactoryLoc, "<", 10.0f);
    // With MaintainCount above 0, spawning pauses once playerID has that many strDeployUnit units.
    // For example, with MaintainCount 6, the trigger stops at 6 units.
    if (MaintainCount > 0)
        TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
    if (!string.IsNullOrEmpty(strReqQuestVar))
        TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
    // The spawn trigger also holds off while the player's population is at or above
    // m_MaxPopAllowed (180) or while ATTACK_COMPLETE is not 0.
    TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
    TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
  // One unit of strDeployUnit is deployed into the warriors army at the factory location each time
  // the trigger fires.
  TriggerEffect_ArmyDeploy(playerID, warriors, strDeployUnit, strFactoryLoc, 1, deployFlag);
  // The deploy effect fires the move trigger, so every new unit gets the move order toward
  // strTargetLoc.
  if (moveTrigger>-1)
      TriggerEffect_FireEvent(moveTrigger);

  if (nStartDelay > 0.0f)
      {
          // SetTriggerActive(false) runs while the spawn trigger is the one created last, so it
          // affects that trigger. The start trigger then fires the spawn trigger after
          // nStartDelay.
          RandomMap.SetTriggerActive(false);
          CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_START"), true, false);
          TriggerCondition_Timer(nStartDelay);
          TriggerEffect_FireEvent(spawnTrigger);
      }

  // The counter advances only after every name for this camp has been built, so the next camp gets
  // fresh names.
  m_CurrentCampIndex ++;
  return(spawnTrigger);
}

/// <summary>
/// Works like Core_MakeCampInArea, but it places the factory near the point (locX, locZ) and uses
/// prefix "UtilsCA_CAMPL_". The factory is optional here: with no factory unit, the point itself
/// becomes the deploy location. This method also takes caller constraints, min and max factory
/// distances and a loop delay, and it raises the trigger priority for fast spawns.
/// </summary>
public int Core_MakeCampAtLoc(int playerID, string strFactoryUnit, string strDeployUnit, float nStartDelay, float nSpawnInterval, string strTargetLoc, bool bForceArmy, Class cSpawnerClass, float locX, float locZ, string strCampGrouping = null, float offsetX=0.0f, float offsetZ=0.0f, bool bRotate=false, string strReqQuestVar = null, int MaintainCount = -1, List<Constraint> factoryConstraints=null, float minFactoryDistance=-1.0f, float maxFactoryDistance=6.0f, float nLoopDelay=19.0f, int nPredefinedArmyID=-1)
{
  // Create an object to check its position
  float posX=0.0f;
  float posZ=0.0f;

  string objectPrefix="UtilsCA_CAMPL_";

  // Deploy flag
  string deployFlag="true";
  string strFactoryLoc=null;

  // Create triggers that need to come in order
  int loopTrigger=-1;
  int moveTrigger=-1;
  int spawnTrigger=-1;
  // campFactArmy stays -1 when there is no factory, which drops the distance condition from the
  // spawn trigger.
  int campFactArmy=-1;

  // Use predefined army or create new one
  int warriors=nPredefinedArmyID;
  if (warriors == -1)
      warriors=RandomMap.CreateArmy(playerID, string.Concat(objectPrefix, m_CurrentCampIndex, "_ARMY_DEPLOY"));


  // The factory branch is taken only when strFactoryUnit is non-empty. There is no early return in
  // this method, so an empty factory unit still yields a camp.
  if (!string.IsNullOrEmpty(strFactoryUnit))
      {
        ObjectDef campFact=(ObjectDef)new ObjectDef(string.Concat(objectPrefix, m_CurrentCampIndex, "_FACTORY"));
        campFact.AddItem(strFactoryUnit, 1, 0.0f);
        // By default the factory lands between -1 and 6 of the given location.
        campFact.SetMinDistance(minFactoryDistance);
        campFact.SetMaxDistance(maxFactoryDistance);
        campFact.AddToClass(cSpawnerClass);
          // Caller constraints are added after the class is set. A null list adds none.
          if (factoryConstraints != null)
              {
              foreach (Constraint aConstraint in factoryConstraints)
                        campFact.AddConstraint(aConstraint);
              }
        // The factory's real position is read back after placement, so the deploy location follows
        // where it landed rather than (locX, locZ).
        campFact.PlaceAtLoc(playerID, locX, locZ, 1);
        GetUnitPosition(campFact.GetUnitPlacedOfPlayer(playerID), out posX, out posZ);
        strFactoryLoc=RandomMap.GetTriggerLocationString(posX, posZ);
        campFactArmy=RandomMap.CreateArmy(playerID, string.Concat(objectPrefix, m_CurrentCampIndex, "_ARMY_SPAWN"));
        RandomMap.AddUnitsToArmy(playerID, campFactArmy, campFact.mID);
      }
    else
      {
      // Without a factory, locX and locZ are taken as map fractions and converted to meters. For
      // example, 0.5 gives the map's midline.
      posX=RandomMap.XFractionToMeters(locX);
      posZ=RandomMap.ZFractionToMeters(locZ);
      strFactoryLoc=RandomMap.GetTriggerLocationString(posX, posZ);
      }

  // Handle Grouping
  if (!string.IsNullOrEmpty(strCampGrouping))
      UtilsAH_AddGrouping(playerID, strCampGrouping, posX+offsetX, posZ+offsetZ, objectPrefix, m_CurrentCampIndex, bRotate);


  // Handle Move Condition
  if (!string.IsNullOrEmpty(strTargetLoc))
      {
      if (bForceArmy)
          {
          // Force Loop
          loopTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_LOOP"), false, false, true);
          // nLoopDelay sets how often the forced move repeats. Its default of 19 matches the fixed
          // value in Core_MakeCampInArea.
          TriggerCondition_Timer(nLoopDelay);
          TriggerEffect_ArmyMove(playerID, warriors, strTargetLoc, "true");
          }

          moveTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_MOVE"), false, false);
          TriggerEffect_ArmyMove(playerID, warriors, strTargetLoc, "true", loopTrigger);
      }

    spawnTrigger=CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_SPAWN"), true, false, true);
    // Intervals of 5 or less raise the spawn trigger's priority to 4. For example, an interval of
    // 3 gets priority 4, while 10 keeps the default.
    if (nSpawnInterval <=5.0f)
        RandomMap.SetTriggerPriority(4);
    TriggerCondition_Timer(nSpawnInterval);
    // This is skipped in the no-factory case, where campFactArmy is still -1.
    if (campFactArmy > -1)
        TriggerCondition_ArmyDistanceToPoint(playerID, campFactArmy, strFactoryLoc, "<", 10.0f);
    if (MaintainCount > 0)
        TriggerCondition_PlayerUnitCount(playerID, strDeployUnit, "<", MaintainCount);
    if (!string.IsNullOrEmpty(strReqQuestVar))
        TriggerCondition_QuestVarCheck(strReqQuestVar, "==", 0);
    TriggerCondition_PlayerPopulation(playerID, "<", m_MaxPopAllowed);
    TriggerCondition_QuestVarCheck("ATTACK_COMPLETE", "==", 0);
  TriggerEffect_ArmyDeploy(playerID, warriors, strDeployUnit, strFactoryLoc, 1, deployFlag);
  if (moveTrigger>-1)
      TriggerEffect_FireEvent(moveTrigger);

  // Same delayed start as the area version: the spawn trigger is set inactive and then fired by
  // the start trigger after nStartDelay.
  if (nStartDelay > 0.0f)
      {
          RandomMap.SetTriggerActive(false);
          CreateTrigger(string.Concat(objectPrefix, m_CurrentCampIndex, "_TRIGGER_START"), true, false);
          TriggerCondition_Timer(nStartDelay);
          TriggerEffect_FireEvent(spawnTrigger);
      }
  // The index advances on every call, including calls without a factory, since this method has no
  // early exit.
  m_CurrentCampIndex ++;
  return(spawnTrigger);
}

/// <summary>
/// Builds the map in stages: size, terrain and lighting, then the fixed islands, players and quest
/// areas, then quest targets, random islands, hills, forests, mines, animals, bushes, trees, fish
/// and nuggets. The status text advances after each major stage.
/// </summary>
public override void Main()
{
    // UtilsGT_PreInit runs before any map setup, and UtilsGT_Init runs later, after the quest
    // targets are placed.
    UtilsGT_PreInit();

    RandomMap.SetStatusText("", 0.01f);

    // Map size.
    int totalTiles=60000;
    // sizeMult scales the predator, dangerous, berry and fish counts: 1 for Small, 2 for the
    // default size, 4 for Large.
    int sizeMult=2;
    if (string.Compare(questMapSize, "Small", true) == 0)
    {
        totalTiles=50000;
        sizeMult=1;
    }
    else if (string.Compare(questMapSize, "Large", true) == 0)
    {
        totalTiles=70000;
        sizeMult=4;
    }
    // The side is twice the square root of the tile count and is truncated to an int. For example,
    // 60000 gives 2×244.95, so 489 m. Small gives 447 m and Large gives 529 m.
    int mapSide=(int)(2*System.Math.Sqrt(totalTiles));
    RandomMap.Info("Map size=" + mapSide + "m x " + mapSide + "m");
    RandomMap.SetMapSize(mapSide, mapSide);
    // Any value other than 0 or 1 falls to "Greek Rocky".
    int terrain=RandomMap.RandInt(0,2);
    if (terrain == 0)
        GetTerrain("Greek Coast");
    else if (terrain == 1)
        GetTerrain("Greek Isles");
    else
        GetTerrain("Greek Rocky");
    // The whole map starts as waterType, and land comes only from the areas built below.
    RandomMap.InitializeAsWater(waterType, 5f, 2f);
    // The world circle constraint is enabled here. Islands A and B later opt out of it.
    RandomMap.SetWorldCircleConstraint(true);

    RandomMap.SetMapType("water");

    // As with the terrain choice, any value other than 0 or 1 gives "Evening".
    int timeSet=RandomMap.RandInt(0,2);
    if (timeSet == 0)
        RandomMap.SetLightingSet("Morning");
    else if (timeSet == 1)
        RandomMap.SetLightingSet("Noon");
    else
        RandomMap.SetLightingSet("Evening");
    
    // Text
    RandomMap.SetStatusText("", 0.1f);

    // Players
    Class classPlayer=(Class)new Class("player");
    Class classCliff=(Class)new Class("cliff");
    Class classForest=(Class)new Class("forest");
    Class classWater=(Class)new Class("Water");
    Class classQuestTargets=(Class)new Class("questTargets");
    Class classIsland=(Class)new Class("Island");
    Class classHill=(Class)new Class("hill");

    // Constraints
    Constraint avoidAll=(Constraint)new TypeDistanceConstraint("avoid all", "all", 2.0f);
    // avoidWater and landConstraint use the same "Land" terrain and distance 3 and differ only in
    // the boolean flag.
    Constraint avoidWater=(Constraint)new TerrainDistanceConstraint("avoid water", "Land", false, 3.0f);
    Constraint landConstraint=(Constraint)new TerrainDistanceConstraint("land constraint", "Land", true, 3.0f);
    Constraint avoidForest=(Constraint)new ClassDistanceConstraint("avoid forest", classForest, 5f);
    Constraint avoidPlayer=(Constraint)new ClassDistanceConstraint("keep away from the player", classPlayer, 10f);
    Constraint avoidPlayerFar=(Constraint)new ClassDistanceConstraint("keep away from the player far", classPlayer, 30f);
    Constraint avoidQuestTargets=(Constraint)new ClassDistanceConstraint("quest target constraint", classQuestTargets, 5f);
    Constraint avoidQuestTargetsFar=(Constraint)new ClassDistanceConstraint("quest target constraint far", classQuestTargets, 30f);
    Constraint avoidIslands=(Constraint)new ClassDistanceConstraint("avoid placed islands", classIsland, 30f);
    Constraint avoidIslandsSmall=(Constraint)new ClassDistanceConstraint("avoid placed islands small", classIsland, 30f);
    Constraint smallAvoidForest=(Constraint)new ClassDistanceConstraint("small avoid forest", classForest, 3f);
    // 15 m is converted separately per axis, so the vsEdge box keeps areas 15 m in from each side
    // even if the axes differ in scale.
    float xEdgeBoundary=RandomMap.XMetersToFraction(15.0f);
    float zEdgeBoundary=RandomMap.ZMetersToFraction(15.0f);
    Constraint vsEdge=(Constraint)new BoxConstraint("vs edge", xEdgeBoundary, zEdgeBoundary, 1f-xEdgeBoundary, 1f-zEdgeBoundary);
    Constraint vsFarResource=(Constraint)new TypeDistanceConstraint("forest", "resource", 4.0f);
    Constraint avoidWaterForest=(Constraint)new TerrainDistanceConstraint("avoid water forest", "Land", false, 6f);
    Constraint forestObjectConstraint=(Constraint)new ClassDistanceConstraint("forest vs forest", classForest, 25.0f);
    Constraint mineGoldFar=(Constraint)new TypeDistanceConstraint("gold vs gold", "MineGold", 40f);
    Constraint mineStoneFar=(Constraint)new TypeDistanceConstraint("stone vs stone", "MineStone", 40f);
    // Separate animal groups are kept 60 apart. The three constraints below add a 10 buffer around
    // gold, stone and trees.
    Constraint huntableFar=(Constraint)new TypeDistanceConstraint("deer vs deer", huntableType, 60.0f);
    Constraint huntableGold=(Constraint)new TypeDistanceConstraint("deer vs gold", "gold", 5.0f);
        huntableGold.SetBufferDistance(10.0f);
    Constraint huntableStone=(Constraint)new TypeDistanceConstraint("deer vs stone", "stone", 5.0f);
        huntableStone.SetBufferDistance(10.0f);
    Constraint huntableTree=(Constraint)new TypeDistanceConstraint("deer vs tree", "tree", 6.0f);
        huntableTree.SetBufferDistance(10.0f);
    Constraint hillConstraint=(Constraint)new ClassDistanceConstraint("hill v hill", classHill, 25.0f);
    Constraint berryFar=(Constraint)new TypeDistanceConstraint("berry vs berry", "BerryBush", 40.0f);
    Constraint fishVsFish=(Constraint)new TypeDistanceConstraint("fish vs fish", "Resource_Fish", 40.0f);
    // fishNearShore bounds fish to within 6 of land, while fishVsFish keeps them 40 apart.
    Constraint fishNearShore=(Constraint)new TerrainMaxDistanceConstraint("fish Near Shore", "Land", true, 6.0f);
    Constraint predatorConstraint=(Constraint)new TypeDistanceConstraint("predator vs predator", predatorType, 80.0f);
    Constraint predatorVForest=(Constraint)new ClassDistanceConstraint("predator vs forest", classForest, 5.0f);
    Constraint dangerousConstraint=(Constraint)new TypeDistanceConstraint("dangerous vs dangerous", dangerousType, 40.0f);
    Constraint dangerousVForest=(Constraint)new ClassDistanceConstraint("dangerous vs forest", classForest, 10.0f);

    // Progress
    RandomMap.SetStatusText("", 0.3f);

    // Define islands
    Area islandNorthTeam=(Area)new Area("player island1");
    // The two team islands share size, height, noise, coherence and blending. They differ only in
    // location and noise bias.
    islandNorthTeam.SetSize(0.058f, 0.058f);
    islandNorthTeam.SetBaseHeight(4.0f);
    islandNorthTeam.SetMix(this.baseMix);
    islandNorthTeam.SetLocation(0.15f, 0.4f);
    // This influence segment is the same line that PlacePlayersLine uses below, from (0.4, 0.5) to
    // (0.6, 0.5).
    islandNorthTeam.AddInfluenceSegment(0.4f, 0.5f, 0.6f, 0.5f);
    islandNorthTeam.SetElevationType(ElevationType.ELEVATION_HILL);
    islandNorthTeam.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f);
    islandNorthTeam.SetElevationNoiseBias(0.3f);
    islandNorthTeam.SetCoherence(0.4f);
    islandNorthTeam.SetSmoothDistance(25);
    islandNorthTeam.AddToClass(classIsland);
    islandNorthTeam.SetHeightBlend(3);
    // avoidIslandsSmall and avoidIslands both keep 30 from classIsland, so each fixed island
    // spaces itself from the others by that distance.
    islandNorthTeam.AddConstraint(avoidIslandsSmall);
    islandNorthTeam.AddConstraint(avoidIslands);
    
    Area islandSouthTeam=(Area)new Area("player island2");
    islandSouthTeam.SetSize(0.058f, 0.058f);
    islandSouthTeam.SetBaseHeight(4.0f);
    islandSouthTeam.SetMix(this.baseMix);
    islandSouthTeam.SetLocation(0.82f, 0.5f);
    islandSouthTeam.AddInfluenceSegment(0.4f, 0.5f, 0.6f, 0.5f);
    islandSouthTeam.SetElevationType(ElevationType.ELEVATION_HILL);
    islandSouthTeam.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f);
    islandSouthTeam.SetElevationNoiseBias(0.5f);
    islandSouthTeam.SetCoherence(0.4f);
    islandSouthTeam.SetSmoothDistance(25);
    islandSouthTeam.AddToClass(classIsland);
    islandSouthTeam.SetHeightBlend(3);
    islandSouthTeam.AddConstraint(avoidIslandsSmall);
    islandSouthTeam.AddConstraint(avoidIslands);

    // The center island is smaller than the team islands, at 0.02 against 0.058, and sits at the
    // map's midpoint.
    Area centerIsland=(Area)new Area("center island");
    centerIsland.SetSize(0.02f, 0.02f);
    centerIsland.SetBaseHeight(4.0f);
    centerIsland.SetMix(this.baseMix);
    centerIsland.SetLocation(0.5f, 0.5f);
    centerIsland.AddInfluenceSegment(0.4f, 0.5f, 0.6f, 0.5f);
    centerIsland.SetElevationType(ElevationType.ELEVATION_HILL);
    centerIsland.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f);
    centerIsland.SetElevationNoiseBias(0.5f);
    centerIsland.SetCoherence(0.4f);
    centerIsland.SetSmoothDistance(25);
    centerIsland.AddToClass(classIsland);
    centerIsland.SetHeightBlend(3);
    centerIsland.AddConstraint(avoidIslandsSmall);
    centerIsland.AddConstraint(avoidIslands);

    // Coop island A random
    Area islandA=(Area)new Area("Area A island");
    islandA.SetSize(0.047f, 0.047f);
    islandA.SetBaseHeight(4.0f);
    islandA.SetMix(this.baseMix);
    // aX and aY are kept because Quest_Area_A is later placed at the same point, putting that
    // quest area on island A.
    float aX=RandomMap.RandFloat(0.25f, 0.7f);
    float aY=0.92f;
    islandA.SetLocation(aX, aY);
    islandA.SetElevationType(ElevationType.ELEVATION_HILL);
    islandA.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f);
    islandA.SetElevationNoiseBias(0.4f);
    islandA.SetCoherence(0.4f);
    islandA.SetSmoothDistance(25);
    islandA.SetHeightBlend(3);
    islandA.AddToClass(classIsland);
    islandA.AddConstraint(avoidIslandsSmall);
    // Islands A and B sit near the top and bottom edges, at y 0.92 and 0.09, and are exempt from
    // the world circle constraint.
    islandA.SetObeyWorldCircleConstraint(false);

    // Coop island B Random
    Area islandB=(Area)new Area("Area B Island");
    islandB.SetSize(0.047f, 0.047f);
    islandB.SetBaseHeight(4.0f);
    islandB.SetMix(this.baseMix);
    float bX=RandomMap.RandFloat(0.33f, 0.75f);
    float bY=0.09f;
    islandB.SetLocation(bX, bY);
    islandB.SetElevationType(ElevationType.ELEVATION_HILL);
    islandB.SetElevationNoiseParams(0.01f, 7, 0.5f, 8.0f);
    islandB.SetElevationNoiseBias(0.3f);
    islandB.SetCoherence(0.5f);
    islandB.SetSmoothDistance(30);
    islandB.SetHeightBlend(3);
    islandB.AddToClass(classIsland);
    islandB.AddConstraint(avoidIslandsSmall);
    islandB.SetObeyWorldCircleConstraint(false);


    // Build areas
    RandomMap.BuildAllAreas();

    // Players area.
    RandomMap.SetPlacementTeam(0);
    // Team 0's players go on the line from (0.4, 0.5) to (0.6, 0.5), the same segment the fixed
    // islands were built to influence.
    RandomMap.PlacePlayersLine(0.4f, 0.5f, 0.6f, 0.5f, 0f, 0f);
    // Player areas use classPlayer, which the avoidPlayer and avoidPlayerFar constraints later
    // keep berries and predators away from.
    CreatePlayerAreas(classPlayer, 100, false);

    RandomMap.SetStatusText("", 0.4f);

    // Create quest areas
        
    Area triggerCoopFood1=(Area)new Area("Quest_Area_A");
    triggerCoopFood1.SetQuest(true);
    triggerCoopFood1.SetSize(RandomMap.AreaTilesToFraction(10), RandomMap.AreaTilesToFraction(10));
    // Quest_Area_A reuses island A's random point, and Quest_Area_B below does the same with bX
    // and bY, so each 10-tile quest area lands on its coop island.
    triggerCoopFood1.SetLocation(aX, aY);
    triggerCoopFood1.SetCoherence(1.0f);
    triggerCoopFood1.Build();
    
    Area triggerCoopFood2=(Area)new Area("Quest_Area_B");
    triggerCoopFood2.SetQuest(true);
    triggerCoopFood2.SetSize(RandomMap.AreaTilesToFraction(10), RandomMap.AreaTilesToFraction(10));
    triggerCoopFood2.SetLocation(bX, bY);
    triggerCoopFood2.SetCoherence(1.0f);
    triggerCoopFood2.Build();
    
    Area triggerCenterIslandA=(Area)new Area("Quest_Area_C");
    triggerCenterIslandA.SetQuest(true);
    // The C, D and F quest areas are 200 tiles each. They join classIsland, so later areas that
    // avoid that class also avoid them.
    triggerCenterIslandA.SetSize(RandomMap.AreaTilesToFraction(200), RandomMap.AreaTilesToFraction(200));
    triggerCenterIslandA.SetCoherence(1.0f);
    triggerCenterIslandA.AddToClass(classIsland);
    triggerCenterIslandA.AddConstraint(avoidIslands);
    centerIsland.AddConstraint(avoidIslandsSmall);

    triggerCenterIslandA.SetCoherence(1.0f);
    triggerCenterIslandA.Build();
    
    Area triggerCenterIslandB=(Area)new Area("Quest_Area_D");
    triggerCenterIslandB.SetQuest(true);
    triggerCenterIslandB.SetSize(RandomMap.AreaTilesToFraction(200), RandomMap.AreaTilesToFraction(200));
    triggerCenterIslandB.SetCoherence(1.0f);
    triggerCenterIslandB.AddToClass(classIsland);
    triggerCenterIslandB.AddConstraint(avoidIslands);
    centerIsland.AddConstraint(avoidIslandsSmall);
    triggerCenterIslandB.SetCoherence(1.0f);
    triggerCenterIslandB.Build();
    
    Area triggerGaia1=(Area)new Area("Quest_Area_E");
    triggerGaia1.SetQuest(true);
    // The 1000-tile E and G areas also take vsEdge, which keeps them inside the 15 m border.
    triggerGaia1.SetSize(RandomMap.AreaTilesToFraction(1000), RandomMap.AreaTilesToFraction(1000));
    triggerGaia1.SetCoherence(1.0f);
    triggerGaia1.AddToClass(classIsland);
    triggerGaia1.AddConstraint(vsEdge);
    triggerGaia1.AddConstraint(avoidIslands);
    centerIsland.AddConstraint(avoidIslandsSmall);
    triggerGaia1.SetCoherence(1.0f);
    triggerGaia1.Build();
    
    Area triggerNeutral1=(Area)new Area("Quest_Area_G");
    triggerNeutral1.SetQuest(true);
    triggerNeutral1.SetSize(RandomMap.AreaTilesToFraction(1000), RandomMap.AreaTilesToFraction(1000));
    triggerNeutral1.SetCoherence(1.0f);
    triggerNeutral1.AddToClass(classIsland);
    triggerNeutral1.AddConstraint(vsEdge);
    triggerNeutral1.AddConstraint(avoidIslands);
    triggerNeutral1.AddConstraint(avoidIslandsSmall);
    triggerNeutral1.SetCoherence(1.0f);
    triggerNeutral1.Build();
    
    Area triggerGaia2=(Area)new Area("Quest_Area_F");
    triggerGaia2.SetQuest(true);
    triggerGaia2.SetSize(RandomMap.AreaTilesToFraction(200), RandomMap.AreaTilesToFraction(200));
    triggerGaia2.SetCoherence(1.0f);
    triggerGaia2.AddToClass(classIsland);
    triggerGaia2.AddConstraint(avoidIslands);
    centerIsland.AddConstraint(avoidIslandsSmall);
    triggerGaia2.SetCoherence(1.0f);
    triggerGaia2.Build();

    // Foodstuff quest areas
    AddQuestTargetConstraint("Quest_Area_A", avoidWater);
    // Quest_Area_B gets the same avoidWater constraint as Quest_Area_A on the line above, with one
    // call per foodstuff area.
    AddQuestTargetConstraint("Quest_Area_B", avoidWater);

    // Targets. Must be done after areas are built.
    PlaceExternalObjects(classQuestTargets, 0f);

    // UtilsGT_Init comes after PlaceExternalObjects, so it runs once the quest targets exist.
    UtilsGT_Init();

    // Progress
    RandomMap.SetStatusText("", 0.5f);

    // Islands
    int islandsNum=RandomMap.RandInt(3,5);
    // buildErrNum counts consecutive failed builds and shares its limit of 5 with the forest loop.
    int buildErrNum=0;
    for(int i=0 ; i<islandsNum ; i++)
    {
        Area island1=(Area)new Area("small islands" + i);
        island1.SetWarnFailure(false);
        island1.SetSize(RandomMap.AreaTilesToFraction(600), RandomMap.AreaTilesToFraction(700));
        island1.SetBaseHeight(4.0f);
        island1.SetMix(this.baseMix);
        island1.SetCoherence(0.3f);
        island1.SetSmoothDistance(10);
        island1.SetHeightBlend(3);
        island1.AddToClass(classIsland);
        island1.AddConstraint(avoidAll);
        island1.AddConstraint(avoidIslandsSmall);

        // A failed attempt still uses up one loop pass. Five failures in a row end the loop, and a
        // success resets the counter. With islandsNum at most 5, the loop always runs out of
        // passes by the time five failures could pile up.
        if(!island1.Build())
        {
            buildErrNum++;
            if(buildErrNum < 5)
                continue;
            else
                break;
        }
        
        // The reset means only consecutive failures count toward the limit.
        buildErrNum=0;
    }
    
    // Progress
    RandomMap.SetStatusText("", 0.6f);

    // Hills
    for(int i=0 ; i<12 ; i++)
    {
        Area hills=(Area)new Area("hill"+i);
        // Each hill covers 100 to 200 tiles. Hills have no failure counter, so all 12 builds are
        // attempted.
        int hillsize=RandomMap.RandInt(100, 200);
        float totalHillArea=RandomMap.AreaTilesToFraction(hillsize);
        hills.SetSize(totalHillArea, totalHillArea);
        hills.SetCoherence(RandomMap.RandFloat(0.7f, 0.9f));
        hills.SetSmoothDistance(RandomMap.RandInt(5, 10));
        hills.SetMinBlobs(2);
        hills.SetMaxBlobs(4);
        hills.SetMinBlobDistance(5f);
        hills.SetMaxBlobDistance(15f);
        // The maximum height grows with size, from 2 at 100 tiles to 4 at 200. For example, 150
        // tiles gives 2 + 2×50/100 = 3, so the height is random between 2 and 3.
        float hillHeightMax=2f + 2f*(hillsize-100.0f)/100.0f;
        float hillHeight=RandomMap.RandFloat(2f, hillHeightMax);
        hills.SetBaseHeight(hillHeight);
        hills.SetElevationType(ElevationType.ELEVATION_NONE);
        hills.SetElevationEdgeFalloffDist(6f);
        hills.SetElevationRelative(true);
        hills.SetHeightBlend(2);
        hills.SetWarnFailure(false);
        // Hills stay 25 from each other, clear of water, and 5 from quest targets.
        hills.AddConstraint(hillConstraint);
        hills.AddConstraint(avoidWater);
        hills.AddConstraint(avoidQuestTargets);
        hills.AddToClass(classHill);
        hills.Build();
    }
    
    // Forest
    int forestnum=2*7;
    // The failure counter is reset so forest failures start counting from zero.
    buildErrNum=0;
    // Up to 14 forests are attempted, with the same five-in-a-row stop as the island loop.
    for(int i=0 ; i<forestnum ; i++)
    {
        Area forest1=(Area)new Area("forest"+i);
        forest1.SetWarnFailure(false);
        // Each forest covers 100 to 250 tiles, split into 3 to 5 blobs 5 to 15 apart.
        forest1.SetSize(RandomMap.AreaTilesToFraction(100), RandomMap.AreaTilesToFraction(250));
        forest1.SetForestType(this.forestType);
        forest1.SetForestDensity(0.6f);
        forest1.SetForestClumpiness(0.4f);
        forest1.SetForestUnderbrush(1.0f);
        forest1.SetMinBlobs(3);
        forest1.SetMaxBlobs(5);
        forest1.SetMinBlobDistance(5f);
        forest1.SetMaxBlobDistance(15f);
        forest1.SetCoherence(0.15f);
        forest1.SetSmoothDistance(4);
        forest1.AddToClass(classForest);
        forest1.AddConstraint(avoidAll);
        forest1.AddConstraint(avoidWaterForest);
        forest1.AddConstraint(forestObjectConstraint);
        forest1.AddConstraint(vsFarResource);
        forest1.AddConstraint(avoidQuestTargets);

        if(!forest1.Build())
        {
            buildErrNum++;
            if(buildErrNum < 5)
                continue;
            else
                break;
        }
        
        buildErrNum=0;
    }

    // Progress
    RandomMap.SetStatusText("", 0.7f);

    // Goldmine
    int goldnum=4 * cNumberNonGaiaPlayers;
        // There are four gold mines per player. For example, with 2 players, 8 mines are placed,
        // each at least 40 from other gold.
        ObjectDef objectGoldMineTeam=(ObjectDef)new ObjectDef("GoldMine");
        objectGoldMineTeam.AddItem("MineGold", 1, 0.0f);
        objectGoldMineTeam.SetMinDistance(0.0f);
        // Mines are placed around the map center, up to half the map's width in meters away, for
        // owner 0.
        objectGoldMineTeam.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
        objectGoldMineTeam.AddConstraint(avoidAll);
        objectGoldMineTeam.AddConstraint(avoidWater);
        objectGoldMineTeam.AddConstraint(avoidQuestTargets);
        objectGoldMineTeam.AddConstraint(mineGoldFar);
        objectGoldMineTeam.PlaceAtLoc(0, 0.5f, 0.5f, goldnum);

    // Stone Mines
    int stonenum=4 * cNumberNonGaiaPlayers;
        ObjectDef objectStoneMineTeam=(ObjectDef)new ObjectDef("StoneMine");
        objectStoneMineTeam.AddItem("MineStone", 1, 0.0f);
        objectStoneMineTeam.SetMinDistance(0.0f);
        objectStoneMineTeam.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
        objectStoneMineTeam.AddConstraint(avoidAll);
        objectStoneMineTeam.AddConstraint(avoidWater);
        objectStoneMineTeam.AddConstraint(avoidQuestTargets);
        objectStoneMineTeam.AddConstraint(mineStoneFar);
        // Stone follows the same rule as gold: four per player, 40 apart, placed around the
        // center.
        objectStoneMineTeam.PlaceAtLoc(0, 0.5f, 0.5f, stonenum);

    // Progress
    RandomMap.SetStatusText("", 0.8f);

    // Deer
    int deernum=5 * cNumberNonGaiaPlayers;
    // Each group holds this many animals, spread over 5. There are deernum groups, so 2 players
    // give 10 groups.
    int deers=RandomMap.RandInt(5,6);
    ObjectDef objectHuntableTeam=(ObjectDef)new ObjectDef(huntableType);
    objectHuntableTeam.AddItem(huntableType, deers, 5f);
    objectHuntableTeam.SetMinDistance(0.0f);
    objectHuntableTeam.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectHuntableTeam.AddConstraint(huntableFar);
    objectHuntableTeam.AddConstraint(huntableTree);
    objectHuntableTeam.AddConstraint(avoidWater);
    objectHuntableTeam.AddConstraint(avoidQuestTargets);

    // Each pass places one group, so the 60 spacing applies between groups.
    for(int i=0 ; i<deernum ; i++)
    {
        objectHuntableTeam.SetCreateHerd(false);
        objectHuntableTeam.PlaceAtLoc(0, 0.5f, 0.5f, 1);
    }

    // Progress
    RandomMap.SetStatusText("", 0.9f);

    // Predator
    ObjectDef objectPredator=(ObjectDef)new ObjectDef("predator");
    // Between 1 and suggestedPredatorNum predators are put in each group. The number of groups is
    // 2*sizeMult, for example 4 on the default size.
    int predators=RandomMap.RandInt(1,this.suggestedPredatorNum);
    // Each group holds a random count from 1 to suggestedPredatorNum, spread over 4.
    objectPredator.AddItem(predatorType, predators, 4f);
    objectPredator.SetMinDistance(0.0f);
    objectPredator.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectPredator.AddConstraint(avoidAll);
    objectPredator.AddConstraint(avoidWater);
    objectPredator.AddConstraint(predatorConstraint);
    objectPredator.AddConstraint(predatorVForest);
    objectPredator.AddConstraint(avoidPlayerFar);
    objectPredator.AddConstraint(avoidQuestTargets);
    objectPredator.PlaceAtLoc(0, 0.5f, 0.5f, 2 * sizeMult);

    // Dangerous
    ObjectDef objectDangerous=(ObjectDef)new ObjectDef("dangerous");
    // Every dangerous group has exactly suggestedDangerousTypeNum animals. Only the group count
    // depends on map size.
    objectDangerous.AddItem(dangerousType, this.suggestedDangerousTypeNum, 4f);
    objectDangerous.SetMinDistance(0.0f);
    objectDangerous.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectDangerous.AddConstraint(avoidAll);
    objectDangerous.AddConstraint(avoidWater);
    objectDangerous.AddConstraint(dangerousConstraint);
    objectDangerous.AddConstraint(avoidQuestTargets);
    // The loop starts at 1, so 3*sizeMult-1 groups are placed, for example 5 on the default
    // size.
    for(int i=1 ; i<(3*sizeMult) ; i++)
    {
        objectDangerous.PlaceAtLoc(0, 0.5f, 0.5f, 1);
    }


    // Berry Bushes
    ObjectDef objectBerryBush=(ObjectDef)new ObjectDef("BerryBush");
    // This gives 3*sizeMult clusters of 4 bushes, for example 6 clusters, or 24 bushes, on the
    // default size.
    int berrynum=3 * sizeMult;
    objectBerryBush.AddItem("BerryBush", 4, 3f);
    objectBerryBush.SetMinDistance(0.0f);
    objectBerryBush.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectBerryBush.AddConstraint(avoidAll);
    objectBerryBush.AddConstraint(avoidWater);
    objectBerryBush.AddConstraint(berryFar);
    objectBerryBush.AddConstraint(avoidPlayer);
    objectBerryBush.AddConstraint(avoidQuestTargets);
    objectBerryBush.AddConstraint(smallAvoidForest);
    objectBerryBush.PlaceAtLoc(0, 0.5f, 0.5f, berrynum);

    // Straggler trees.
    ObjectDef objectStraggler=(ObjectDef)new ObjectDef("StragglerTree");
    objectStraggler.AddItem(this.stragglerTreeType, 2, 4.0f);
    // Straggler trees keep a minimum distance of 0.2 from the center, and 25 pairs are placed.
    objectStraggler.SetMinDistance(0.2f);
    objectStraggler.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectStraggler.AddConstraint(avoidAll);
    objectStraggler.AddConstraint(avoidWater);
    objectStraggler.AddConstraint(avoidQuestTargets);
    objectStraggler.PlaceAtLoc(0, 0.5f, 0.5f, 25);

    // Shore fish
    ObjectDef objectShoreFish=(ObjectDef)new ObjectDef("shoreFish");
    objectShoreFish.AddItem("Resource_Fish", 1, 0.0f);
    objectShoreFish.SetMinDistance(0.0f);
    objectShoreFish.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectShoreFish.AddConstraint(fishVsFish);
    objectShoreFish.AddConstraint(fishNearShore);
    objectShoreFish.AddConstraint(landConstraint);
    // There are 10×sizeMult shore fish, so 20 on the default size. The fish further out use the
    // same count.
    objectShoreFish.PlaceAtLoc(0, 0.5f, 0.5f, 10 * sizeMult);

    // Fish
    ObjectDef objectFish=(ObjectDef)new ObjectDef("fish");
    objectFish.AddItem(fishType, 1, 0.0f);
    objectFish.SetMinDistance(0.0f);
    objectFish.SetMaxDistance(RandomMap.XFractionToMeters(0.5f));
    objectFish.AddConstraint(fishVsFish);
    objectFish.AddConstraint(landConstraint);
    objectFish.AddConstraint(avoidQuestTargets);
    // Open-water fish also take avoidQuestTargets, which the shore fish do not.
    objectFish.PlaceAtLoc(0, 0.5f, 0.5f, 10 * sizeMult);

    // Quests
    GenerateNuggets(this.questMapSize, classPlayer, classQuestTargets, classCliff, false);

    // Text
    RandomMap.SetStatusText("", 1.0f);
}

public Dictionary<string, TerrainData> terrainList= new Dictionary<string, TerrainData>();

public Dictionary<TerrainPickerRegionType, AnimalCollective> animalList=new Dictionary<TerrainPickerRegionType, AnimalCollective>();
private Class playerGroupingClass=new Class("player Grouping");

private readonly string _gtPlayerTier="GT_PlayerTier";
private readonly int _gtStartingPlayerLevel=20;
private readonly int _gtLevelsPerTier=5;
private readonly int _gtMaxPlayerLevel=40;
/// <summary>
/// This starts at 1001, like the trigger, camp and group counters below.
/// </summary>
private int _gtCurrentTrackingIndex=1001;
/// <summary>
/// The nugget HP, melee DPS and ranged DPS tables each have five entries, so an index into any of
/// them must stay within 0 to 4.
/// </summary>
private readonly float[] _gtNuggetHp=new float[5]
{
150f, 180f, 225f, 450f, 700f
};

private readonly float[] _gtNuggetMeleeDps=new float[5]
{
0.18f, 0.18f, 0.27f, 0.55f, 0.7f
};

private readonly float[] _gtNuggetRangedDps=new float[5]
{
0.15f, 0.15f, 0.27f, 0.55f, 0.7f
};

private string m_PopupTextResourceBonus="{61954}";
/// <summary>
/// These counters start at 1001 and are built into object and trigger names. Each must keep
/// advancing so names stay unique.
/// </summary>
private int m_CurrentCTTriggerIndex=1001;
private int m_CurrentCHTriggerIndex=1001;
/// <summary>
/// Both Core_MakeCamp methods read this counter for every name and increment it once per successful
/// call.
/// </summary>
private int m_CurrentCampIndex=1001;
private int m_CurrentGroupIndex=1001;
private int m_CurrentForceCompleteIndex=1;
private int m_CurrentObjectIndex=1;
private int m_CurrentAreaIndex=1;
/// <summary>
/// This is the population cap checked by every camp's spawn trigger.
/// </summary>
private int m_MaxPopAllowed=180;
private int m_TechStatusActive=2;
private int m_TechStatusObtainable=1;
/// <summary>
/// This start table has eight entries, matching the eight rows of each three-column age table
/// below.
/// </summary>
private int[] m_TechData_Start=new int[8]
{
74, 113, 780, 833, 1916, 1420, 1576, 2364
};

private int[,] m_TechData_Age=new int[8, 3]
{
{0, 1, 2}, {110, 111, 112}, {773, 774, 775}, {830, 831, 832}, {1917, 1918, 1919}, {1483, 1418, 1419}, {1573, 1574, 1575}, {2365, 2366, 2367}
};

private int[,] m_TechData_ChampionAge=new int[8, 3]
{
{0, 1498, 1179}, {110, 111, 112}, {1777, 1499, 1181}, {1757, 1500, 1180}, {1917, 1992, 1993}, {1483, 1501, 1505}, {1744, 1646, 1648}, {2365, 2467, 2468}
};

private int[,] m_TechData_DummyAge=new int[8, 3]
{
{-1, -1, -1}, {442, 443, 444}, {-1, -1, -1}, {-1, -1, -1}, {-1, -1, -1}, {1484, -1, -1}, {-1, -1, -1}, {-1, -1, -1}
};
}
