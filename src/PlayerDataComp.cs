using System.Collections.Generic;

/// <summary>
/// A role the player can play, over its PlayerAttr row. Health and defense grow by the row's
/// extras with every hero level above 1: Combat is the health at the current level, MaxHP the
/// health at the top level, and the Pre values those of the level before the last level-up.
/// </summary>
public class PlayerDataComp : ActorDataComp
{
    private int configID;
    private readonly Dictionary<PlayerAttribute, int> intValues = new Dictionary<PlayerAttribute, int>();

    public void SetConfigID(int roleID)
    {
        configID = roleID;
        SetIntValue(PlayerAttribute.RoleID, roleID);
    }

    public int GetConfigID()
    {
        return configID;
    }

    /// <summary>
    /// The guid the hero of this role is registered under; the hero always uses 0.
    /// </summary>
    public ulong GetID()
    {
        return 0;
    }

    public PlayerAttr GetPlayerConfigAttr()
    {
        return DataCenter.Instance.PlayerAttrDB[configID];
    }

    public int GetIntValue(PlayerAttribute key)
    {
        int value;
        return intValues.TryGetValue(key, out value) ? value : 0;
    }

    public void SetIntValue(PlayerAttribute key, int value)
    {
        intValues[key] = value;
    }

    public int GetCombat()
    {
        return HpAt(ExpLevelMgr.Instance.GetLevel());
    }

    public int GetMaxHP()
    {
        return HpAt(ExpLevelMgr.MaxHeroLevel);
    }

    public int GetPreHP()
    {
        return HpAt(ExpLevelMgr.Instance.heroPreLevel);
    }

    public int GetCurDefense()
    {
        return DefenseAt(ExpLevelMgr.Instance.GetLevel());
    }

    public int GetMaxDefense()
    {
        return DefenseAt(ExpLevelMgr.MaxHeroLevel);
    }

    public int GetPreDefense()
    {
        return DefenseAt(ExpLevelMgr.Instance.heroPreLevel);
    }

    private int HpAt(int level)
    {
        PlayerAttr attr = GetPlayerConfigAttr();
        return (int)(attr.heroHp + (level - 1) * attr.hpExtra);
    }

    private int DefenseAt(int level)
    {
        PlayerAttr attr = GetPlayerConfigAttr();
        return (int)(attr.heroDef + (level - 1) * attr.defExtra);
    }
}
