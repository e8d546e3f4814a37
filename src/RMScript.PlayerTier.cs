public partial class RMScript
{
/// <summary>
/// One trigger per tier sets _gtPlayerTier once player 1 reaches the tier's level. They run in
/// order, so the highest tier reached stands.
/// </summary>
private void UtilsGT_PreInit()
{
    for(int nLevel=_gtStartingPlayerLevel, nTier=0 ; nLevel<=_gtMaxPlayerLevel ; nLevel+=_gtLevelsPerTier, nTier++)
    {
        CreateTrigger(string.Concat("UtilsGT_TIER_", _gtCurrentTrackingIndex), true, true);
        _gtCurrentTrackingIndex ++;
        TriggerCondition_PlayerLevel(1, ">=", nLevel);
        TriggerEffect_QuestVarSet(_gtPlayerTier, nTier);
    }
}

/// <summary>
/// One trigger per tier gives the Gaia nuggets that tier's hit points and damage.
/// </summary>
private void UtilsGT_Init()
{
    for(int nTier=0 ; nTier<_gtNuggetHp.Length ; nTier++)
    {
        CreateTrigger(string.Concat("UtilsGT_NUGGET_", _gtCurrentTrackingIndex), true, true);
        _gtCurrentTrackingIndex ++;
        TriggerCondition_QuestVarCheck(_gtPlayerTier, "==", nTier);
        TriggerEffect_ModifyProtounit(0, "Nugget", "HitPoints", _gtNuggetHp[nTier]);
        TriggerEffect_ModifyProtounit(0, "Nugget", "MeleeDPS", _gtNuggetMeleeDps[nTier]);
        TriggerEffect_ModifyProtounit(0, "Nugget", "RangedDPS", _gtNuggetRangedDps[nTier]);
    }
}
}
