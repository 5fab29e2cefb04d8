/*
 * Keeps each role's three talent levels in a locally stored StorageTalentModel and answers whether
 * any of them can be raised. Each role's config has a comma-separated talents string whose first
 * three entries are talent mids, and QueryEquipConfig finds the config row for a mid at a given
 * level. GameInitTalents writes the first entries. The MSG_UPDATA_LEVEL listener (UpdateTalents)
 * and RefreshRole lift locked talents (level 0) to level 1 once the player level reaches their
 * unlockLv. The CanUp and CanUpTalents checks compare those stored levels with the per-position
 * caps and the item and gold costs. The constructor sets the shared Instance, and Dispose clears
 * it.
 */
using System.Collections.Generic;
using UnityEngine;

public class RoleTalentMgr
{
    /// <summary>天赋最大等级====start//</summary>
    public const int MaxTalent1Level = 20;
    /// <summary>
    /// The caps apply by position in a role's talents string: MaxTalent1Level to the first entry,
    /// MaxTalent2Level to the second and MaxTalent3Level to the third. All three stay below 100,
    /// which QueryEquipConfig's key scheme needs.
    /// </summary>
    public const int MaxTalent2Level = 10;
    public const int MaxTalent3Level = 5;
    /// <summary>天赋等级====end//</summary>

    StorageTalentModel talentModel;

    /// <summary>
    /// Sets the shared Instance, subscribes UpdateTalents to level messages and loads the stored
    /// talent model under the TFire_Talent storage type. Pair each construction with Dispose so the
    /// subscription is removed.
    /// </summary>
    public RoleTalentMgr()
    {
        Instance = this;
        AddListener();
        talentModel = LocalStorageMgr.Instance.GetLocalData<StorageTalentModel>(GoodsFactory.Types.TFire_Talent);
    }
    
    public static RoleTalentMgr Instance { get; private set; }

    public void AddListener()
    {
        Messenger.AddListener<int>("MSG_UPDATA_LEVEL", UpdateTalents);
    }

    public void RemoveListener()
    {
        Messenger.RemoveListener<int>("MSG_UPDATA_LEVEL", UpdateTalents);
    }

    /// <summary>
    /// 随等级升级全角色天赋
    /// </summary>
    /// <param name="level"></param>
    void UpdateTalents(int level)
    {
        // Handles MSG_UPDATA_LEVEL with the new player level. Only roles in the bag are touched,
        // and a talent is set to level 1 only while it is still at 0, so raised levels are never
        // lowered. Example: a talent whose level-1 row has unlockLv 5 unlocks on the message
        // carrying level 5 or any later one.
        List<PlayerDataComp> roleBag = RoleMgr.Instance.GetBagRoles();
        for (int i = 0; i < roleBag.Count; i++)
        {
            // Only the first three entries are read, so the string needs at least three
            // comma-separated integers or the indexing or int.Parse throws.
            string[] talents = roleBag[i].GetPlayerConfigAttr().talents.Split(',');
            // The unlock level comes from the talent's level-1 config row, whose key is mid*100+1.
            if (level >= QueryEquipConfig(int.Parse(talents[0]),1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[0])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[0]));
            }
            if (level >= QueryEquipConfig(int.Parse(talents[1]), 1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[1])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[1]));
            }
            if (level >= QueryEquipConfig(int.Parse(talents[2]), 1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[2])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[2]));
            }
        }
        // From level 2 on, each level message grants one of item 4001. DataStatistics.changeType
        // is set to UpLevel just before the AddItem call. The first grant is made by
        // GameInitTalents.
        if(level >= 2)
        {
            DataStatistics.changeType = ChangeType.UpLevel;
            ItemMgr.Instance.AddItem(4001, 1);
        }
             
    }

    /// <summary>
    /// 更新角色天赋
    /// </summary>
    public void RefreshRole()
    {
        // Runs the same unlock pass as UpdateTalents, but against the current level from
        // ExpLevelMgr and with no item grant. Running it again changes nothing once every
        // reachable talent is at level 1 or above.
        List<PlayerDataComp> roleBag = RoleMgr.Instance.GetBagRoles();
        for (int i = 0; i < roleBag.Count; i++)
        {
            string[] talents = roleBag[i].GetPlayerConfigAttr().talents.Split(',');
            if (ExpLevelMgr.Instance.GetLevel() >= QueryEquipConfig(int.Parse(talents[0]), 1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[0])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[0]));
            }
            if (ExpLevelMgr.Instance.GetLevel() >= QueryEquipConfig(int.Parse(talents[1]), 1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[1])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[1]));
            }
            if (ExpLevelMgr.Instance.GetLevel() >= QueryEquipConfig(int.Parse(talents[2]), 1).unlockLv && GetTalentLevel(roleBag[i].GetPlayerConfigAttr().id, int.Parse(talents[2])).level == 0)
            {
                UpTalentLevel(roleBag[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[2]));
            }
        }
    }


    /// <summary>
    /// 初始化玩家天赋等级
    /// </summary>
    public void GameInitTalents()
    {
        // A SaveCount of zero or less is treated as no saved talent data, and entries are then
        // written for every configured role, owned or not. Otherwise only roles that have no
        // stored talents get entries.
        if ((int)talentModel.SaveCount <= 0)
        {
            int level = ExpLevelMgr.Instance.GetLevel();
            List<PlayerDataComp> AllRole = RoleMgr.Instance.GetAllRole();
            for (int i = 0; i < AllRole.Count; i++)
            {
                string[] talents = AllRole[i].GetPlayerConfigAttr().talents.Split(',');
                // Owned roles start their unlocked talents at level 1. Roles not owned get all
                // three at 0, to be lifted by UpdateTalents or RefreshRole once they are in the
                // bag.
                if (RoleMgr.Instance.HaveRole(AllRole[i].GetPlayerConfigAttr().id))
                {
                    // The second and third talents are checked only inside this branch. If the
                    // first talent is still locked, all three start at 0, even when a later
                    // talent's unlockLv is already reached.
                    if(level >= QueryEquipConfig(int.Parse(talents[0]), 1).unlockLv)
                    {
                        talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[0]));
                        if (level >= QueryEquipConfig(int.Parse(talents[1]), 1).unlockLv)
                        {
                            talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[1]));
                        }
                        else
                        {
                            talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[1]));
                        }
                        if (level >= QueryEquipConfig(int.Parse(talents[2]), 1).unlockLv)
                        {
                            talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 1, int.Parse(talents[2]));
                        }
                        else
                        {
                            talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[2]));
                        }
                    }
                    else
                    {
                        talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[0]));
                        talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[1]));
                        talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[2]));
                    }
                }
                else
                {
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[0]));
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[1]));
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[2]));
                }
            }
            DataStatistics.changeType = ChangeType.Init;
            // On first init the player receives item 4001 equal to the current level, with
            // changeType set to Init.
            ItemMgr.Instance.AddItem(4001, ExpLevelMgr.Instance.GetLevel());
        }
        else
        {
            List<PlayerDataComp> AllRole = RoleMgr.Instance.GetAllRole();
            for (int i = 0; i < AllRole.Count; i++)
            {
                // A null list and an empty list both count as missing, and the role then gets
                // three level-0 entries. Roles that already have entries are left as they are.
                if(GetRoleTalents(AllRole[i].GetPlayerConfigAttr().id) == null || GetRoleTalents(AllRole[i].GetPlayerConfigAttr().id).Count == 0)
                {
                    string[] talents = AllRole[i].GetPlayerConfigAttr().talents.Split(',');
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[0]));
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[1]));
                    talentModel.AddLocalData(AllRole[i].GetPlayerConfigAttr().id, 0, int.Parse(talents[2]));
                }
            }
        }
    }

    /// <summary>
    /// Returns one role's stored talent entries; GameInitTalents treats null and empty results
    /// alike.
    /// </summary>
    public List<StorageTalentModelData> GetRoleTalents(int roleId)
    {
        return talentModel.GetLocalData(roleId);
    }

    public StorageTalentModelData GetTalentLevel(int roleId, int mid)
    {
        return talentModel.GetLocalData(roleId, mid);
    }

    /// <summary>
    /// 更新天赋等级
    /// </summary>
    /// <param name="id"></param>
    /// <param name="level"></param>
    /// <param name="mid"></param>
    public void UpTalentLevel(int id, int level,int mid)
    {
        // Passes the level to the model unchanged for role id and talent mid; UpdateTalents and
        // RefreshRole use it to set level 1.
        talentModel.ChangeTalentModelData(id, level, mid);
    }

    /// <summary>
    /// 角色天赋是否已达等级上限
    /// </summary>
    /// <param name="roleID"></param>
    /// <returns></returns>
    public bool CanUp(int roleID)
    {
        // Looks the role up in PlayerAttrDB by id. Returns false only when all three talents sit
        // exactly at their caps, so any talent below its cap, including a locked one at 0, counts
        // as upgradeable.
        string[] talents = DataCenter.Instance.PlayerAttrDB[roleID].talents.Split(',');
        if ((int)GetTalentLevel(roleID, int.Parse(talents[0])).level == MaxTalent1Level && (int)GetTalentLevel(roleID, int.Parse(talents[1])).level == MaxTalent2Level && (int)GetTalentLevel(roleID, int.Parse(talents[2])).level == MaxTalent3Level)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 角色天赋是否可以强化！
    /// </summary>
    /// <returns></returns>
    public bool CanUpTalents()
    {
        // Scans every bag role and returns true at the first talent that can be raised now, or
        // false if none can. A talent qualifies when it is unlocked (level not 0), below its
        // positional cap, and both the spcost of item 4001 and the upcost in gold from its
        // current-level row can be paid. Example: a first talent at level 3 reads the row keyed
        // mid*100+3.
        var enumerator = RoleMgr.Instance.BagRole.GetEnumerator();
        while (enumerator.MoveNext())
        {
            string[] talents = DataCenter.Instance.PlayerAttrDB[enumerator.Current.Value.GetPlayerConfigAttr().id].talents.Split(',');
            StorageTalentModelData talent = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[0]));
            if (talent.level < MaxTalent1Level && talent.level != 0)
            {
                TalentItem item = QueryEquipConfig((int)talent.mid, (int)(talent.level));
                if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                {
                    if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                    {
                        return true;
                    }
                }
            }
            StorageTalentModelData talent2 = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[1]));
            if (talent2.level < MaxTalent2Level && talent2.level != 0)
            {
                TalentItem item = QueryEquipConfig((int)talent2.mid, (int)(talent2.level));
                if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                {
                    if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                    {
                        return true;
                    }
                }
            }
            StorageTalentModelData talent3 = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[2]));
            if (talent3.level < MaxTalent3Level && talent3.level != 0)
            {
                TalentItem item = QueryEquipConfig((int)talent3.mid, (int)(talent3.level));
                if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                {
                    if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 角色天赋是否可以强化！
    /// </summary>
    /// <returns></returns>
    public bool CanUpTalents(RoleMgr.RoleType type)
    {
        var enumerator = RoleMgr.Instance.BagRole.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // Same scan as the parameterless overload, limited to roles whose heroSex equals the
            // RoleType's integer value.
            if (enumerator.Current.Value.GetPlayerConfigAttr().heroSex == (int)type)
            {
                string[] talents = DataCenter.Instance.PlayerAttrDB[enumerator.Current.Value.GetPlayerConfigAttr().id].talents.Split(',');
                StorageTalentModelData talent = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[0]));
                if (talent.level < MaxTalent1Level && talent.level != 0)
                {
                    TalentItem item = QueryEquipConfig((int)talent.mid, (int)(talent.level));
                    if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                    {
                        if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                        {
                            return true;
                        }
                    }
                }
                StorageTalentModelData talent2 = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[1]));
                if (talent2.level < MaxTalent2Level && talent2.level != 0)
                {
                    TalentItem item = QueryEquipConfig((int)talent2.mid, (int)(talent2.level));
                    if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                    {
                        if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                        {
                            return true;
                        }
                    }
                }
                StorageTalentModelData talent3 = GetTalentLevel(enumerator.Current.Value.GetPlayerConfigAttr().id, int.Parse(talents[2]));
                if (talent3.level < MaxTalent3Level && talent3.level != 0)
                {
                    TalentItem item = QueryEquipConfig((int)talent3.mid, (int)(talent3.level));
                    if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
                    {
                        if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                        {
                            return true;
                        }
                    }
                }
            }
        }
        return false;
    }

    /// <summary>
    /// 角色是否可以强化天赋
    /// </summary>
    /// <param name="roleId"></param>
    /// <returns></returns>
    public bool CanUpTalents(int roleId)
    {
        // Single-role form of the same test, applying the same unlocked, below-cap and
        // affordability conditions to each of the three talents.
        string[] talents = DataCenter.Instance.PlayerAttrDB[roleId].talents.Split(',');
        StorageTalentModelData talent = GetTalentLevel(roleId, int.Parse(talents[0]));
        if (talent.level < MaxTalent1Level && talent.level != 0)
        {
            TalentItem item = QueryEquipConfig((int)talent.mid, (int)(talent.level));
            if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
            {
                if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                {
                    return true;
                }
            }
        }
        StorageTalentModelData talent2 = GetTalentLevel(roleId, int.Parse(talents[1]));
        if (talent2.level < MaxTalent2Level && talent2.level != 0)
        {
            TalentItem item = QueryEquipConfig((int)talent2.mid, (int)(talent2.level));
            if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
            {
                if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                {
                    return true;
                }
            }
        }
        StorageTalentModelData talent3 = GetTalentLevel(roleId, int.Parse(talents[2]));
        if (talent3.level < MaxTalent3Level && talent3.level != 0)
        {
            TalentItem item = QueryEquipConfig((int)talent3.mid, (int)(talent3.level));
            if (ItemMgr.Instance.CanCostItem(4001, item.spcost))
            {
                if (CurrencyMgr.Instance.CanCostGold(item.upcost))
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Removes the level listener and clears Instance and the model. After this, any method that
    /// reads talentModel fails, so a new RoleTalentMgr must be built before further use.
    /// </summary>
    public void Dispose()
    {
        RemoveListener();
        Instance = null;
        talentModel = null;
    }
    
    public static TalentItem QueryEquipConfig(int mid, int level)
    {
        // Config rows are keyed by mid times 100 plus level, so mid 12 at level 3 gives key 1203.
        // The level must stay between 0 and 99 for the key to stay within that mid's block.
        int id = mid * 100 + level;
        TalentItem viewEquipItem = DataCenter.Instance.TalentItemDB[id];
        return viewEquipItem;
    }

}
