/*
 * Manages one shared bag panel that lists either roles or one weapon category. LoadUI or
 * LoadUIFromRight requests the prefab, and OnLoadBagCommon stores the panel, runs the stored
 * callback, subscribes to equip, consume and buy events, and builds the first list. RefreshUI
 * fetches and sorts every item for curType, and while the panel exists the sort methods append the
 * resulting ids to dataSortBefore. RefreshUINotSort later fetches the data again by those ids, so
 * values change but the order stays put. CloseSelf unsubscribes, clears both lists and lets a new
 * load start.
 */
using System;
using System.Collections.Generic;
using LuaInterface;
using UnityEngine;

public class UIBagCommonMgr
{
    /// <summary>
    /// Selects the data source for both refresh paths: Role reads RoleMgr, and every other value
    /// reads GunMgr with the matching GunType.
    /// </summary>
    public enum ShowType : int
    {
        Role = 0,
        Regular = 1,
        Gravity = 2,
        Experiment = 3,
        Sniper = 4
    }

    private static UIBagCommonMgr instance;
    private UIBagCommon bagCommon;
    private Action OnLoadFinish;
    private ShowType curType;
    private List<ActorDataComp> datas = new List<ActorDataComp>();
    /// <summary>
    /// Ids in displayed order. The sort methods append to this list, and RefreshUINotSort reads it
    /// back; while it is empty, that method hands the grid an empty list.
    /// </summary>
    private List<int> dataSortBefore = new List<int>();
    /// <summary>
    /// Set when a load is requested and cleared only by CloseSelf, so a second request made while
    /// the prefab is still loading is ignored.
    /// </summary>
    private bool isExist = false;

    public UIBagCommonMgr() { }

    public static UIBagCommonMgr Instance
    {
        get
        {
            if (null == instance)
                instance = new UIBagCommonMgr();
            return instance;
        }
    }

    public void LoadUI(Action finish, ShowType type)
    {
        if (isExist)
            return;
        isExist = true;
        OnLoadFinish = finish;
        curType = type;
        UIManager.Instance.LoadUI("UI/Prefab/BagCommon", OnLoadBagCommon);
    }

    /// <summary>
    /// Unlike LoadUI, this reuses an open panel. Switching to another type clears the cached order
    /// first, because RefreshUI's sort appends to dataSortBefore rather than replacing it. Asking
    /// for the type already shown does nothing.
    /// </summary>
    public void LoadUIFromRight( ShowType type)
    {
        if (isExist)
        {
            if (curType != type)
            {
                curType = type;
                datas.Clear();
                dataSortBefore.Clear();
                RefreshUI();
            }
            else
                return;
        }
        else
        {
            isExist = true;
            curType = type;
            UIManager.Instance.LoadUI("UI/Prefab/BagCommon", OnLoadBagCommon);
        }
    }

    private void OnLoadBagCommon(UIBase obj)
    {
        bagCommon = obj as UIBagCommon;
        // The callback runs before listeners are added and before the first refresh, so it sees
        // the panel assigned but still empty.
        if (null != OnLoadFinish)
            OnLoadFinish();
        AddListener();
        RefreshUI();
    }

    private void AddListener()
    {
        UIBagCommonItem.DressPresentWeapon += RefreshAll;
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    private void RemoveListener()
    {
        UIBagCommonItem.DressPresentWeapon -= RefreshAll;
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
        Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
    }

    /// <summary>
    /// Runs when an item reports a weapon change. It refreshes values without resorting, updates
    /// the level panel, then asks the manager for the current level type to recompute combat; level
    /// types not listed here get no combat refresh.
    /// </summary>
    private void RefreshAll()
    {
        RefreshUINotSort();
        UILevelCommonMgr.Instance.RefreshFromBagCommon();
        if (UILevelCommonMgr.Instance.curType == LevelType.Level_Normal_Type)
            UIStoryLevelMgr.Instance.RefreshCombat();
        else if (UILevelCommonMgr.Instance.curType == LevelType.Level_Endless_Type)
            EndlessMgr.Instance.RefreshCombat();
        else if (UILevelCommonMgr.Instance.curType == LevelType.Level_Boss_type)
            UIBossChallengeMgr.Instance.RefreshCombat();
        else if (UILevelCommonMgr.Instance.curType == LevelType.Level_PVP_Type ||
            UILevelCommonMgr.Instance.curType == LevelType.Level_Melee_type ||
            UILevelCommonMgr.Instance.curType == LevelType.Level_GunKing_type)
            UIPVPMgr.Instance.RefreshCombat();
    }

    private void OnEquipGun(bool result)
    {
        if (result)
        {
            RefreshUINotSort();
            UILevelCommonMgr.Instance.RefreshFromBagCommon();
        }
    }

    /// <summary>
    /// Refreshes only after a successful purchase, and purchases of goods ids 9 and 26 are skipped.
    /// </summary>
    private void OnBuyCallBack(int goodsID, bool result)
    {
        if (result && goodsID != 9 && goodsID != 26)
            RefreshUINotSort();
    }

    public void CloseSelf()
    {
        // The null check keeps a repeated CloseSelf, or one made before loading finished, away
        // from a missing panel. isExist is reset in every case so a later load can start.
        if (null != bagCommon)
        {
            datas.Clear();
            dataSortBefore.Clear();
            RemoveListener();
            bagCommon.Close(20);
            bagCommon = null;
        }
        isExist = false;
    }

    /// <summary>
    /// Keeps the last sorted order by looking up each stored id again. For example, with ids [7, 3]
    /// stored, the grid gets fresh data for 7 and then 3, even if 3 would now rank higher.
    /// </summary>
    public void RefreshUINotSort()
    {
        datas.Clear();
        switch (curType)
        {
            case ShowType.Role:
                for (int i = 0; i < dataSortBefore.Count; i++)
                    datas.Add(RoleMgr.Instance.GetRoleActorData(dataSortBefore[i]));
                break;
            case ShowType.Regular:
                for (int i = 0; i < dataSortBefore.Count; i++)
                    datas.Add(GunMgr.Instance.GetGunActorData(dataSortBefore[i]));
                break;
            case ShowType.Gravity:
                for (int i = 0; i < dataSortBefore.Count; i++)
                    datas.Add(GunMgr.Instance.GetGunActorData(dataSortBefore[i]));
                break;
            case ShowType.Experiment:
                for (int i = 0; i < dataSortBefore.Count; i++)
                    datas.Add(GunMgr.Instance.GetGunActorData(dataSortBefore[i]));
                break;
            case ShowType.Sniper:
                for (int i = 0; i < dataSortBefore.Count; i++)
                    datas.Add(GunMgr.Instance.GetGunActorData(dataSortBefore[i]));
                break;
            default:
                Debugger.LogError("Enter a correct type, please");
                break;
        }
        bagCommon.RefreshGridDatas(datas);
    }

    /// <summary>
    /// Full rebuild: it fetches every item of curType, sorts them, sets the title and rebuilds the
    /// scroll view. Because the panel is assigned, the sort also records the new order in
    /// dataSortBefore.
    /// </summary>
    public void RefreshUI()
    {
        switch (curType)
        {
            case ShowType.Role:
                datas = RoleMgr.Instance.GetTotalRole();
                datas = SortRoles(datas);
                bagCommon.lblTitle.text = "角色库";
                break;
            case ShowType.Regular:
                datas = GunMgr.Instance.GetTotalGunFromAll(GunMgr.GunType.Regula);
                datas = SortWeapons(datas);
                bagCommon.lblTitle.text = "突击枪";
                break;
            case ShowType.Gravity:
                datas = GunMgr.Instance.GetTotalGunFromAll(GunMgr.GunType.Gravity);
                datas = SortWeapons(datas);
                bagCommon.lblTitle.text = "重型枪";
                break;
            case ShowType.Experiment:
                datas = GunMgr.Instance.GetTotalGunFromAll(GunMgr.GunType.Experiment);
                datas = SortWeapons(datas);
                bagCommon.lblTitle.text = "科幻枪";
                break;
            case ShowType.Sniper:
                datas = GunMgr.Instance.GetTotalGunFromAll(GunMgr.GunType.Sniper);
                datas = SortWeapons(datas);
                bagCommon.lblTitle.text = "狙击枪";
                break;
            default:
                Debugger.LogError("Enter a correct type, please");
                break;
        }
        bagCommon.RefreshScrollView(datas);
    }

    /// <summary>
    /// Each entry must be a GunData with a distinct WeaponID, since Dictionary.Add throws on a
    /// repeated key. OrderWeapon orders the configs, and each config id maps back to its entry, so
    /// config ids must equal WeaponIDs. For example, guns 101 and 205 returned as 205, 101 yield
    /// [gun 205, gun 101].
    /// </summary>
    public static List<ActorDataComp> SortWeapons(List<ActorDataComp> list)
    {
        Dictionary<int, ActorDataComp> str = new Dictionary<int, ActorDataComp>();
        List<WeaponConfig> needSort = new List<WeaponConfig>();
        List<ActorDataComp> result = new List<ActorDataComp>();
        for (int i = 0; i < list.Count; i++)
        {
            GunData gun = list[i] as GunData;
            str.Add((int)gun.WeaponID, list[i]);
            needSort.Add(gun.WeaponConfig);
        }
        needSort = UIStorage.OrderWeapon(needSort);
        for (int i = 0; i < needSort.Count; i++)
        {
            ActorDataComp actor = str[needSort[i].id];
            result.Add(actor);
        }

        // Records the order only while the panel is open, so calls made with the panel closed
        // leave dataSortBefore as it was.
        if (null != instance.bagCommon)
        {
            for (int i = 0; i < needSort.Count; i++)
                instance.dataSortBefore.Add(needSort[i].id);
        }

        return result;
    }

    /// <summary>
    /// Same pattern as SortWeapons, keyed by role config id; entries must be PlayerDataComp objects
    /// with distinct ids.
    /// </summary>
    public static List<ActorDataComp> SortRoles(List<ActorDataComp> list)
    {
        Dictionary<int, ActorDataComp> players = new Dictionary<int, ActorDataComp>();
        List<PlayerDataComp> needSort = new List<PlayerDataComp>();
        List<ActorDataComp> result = new List<ActorDataComp>();
        for (int i = 0; i < list.Count; i++)
        {
            PlayerDataComp roleData = list[i] as PlayerDataComp;
            players.Add(roleData.GetPlayerConfigAttr().id, list[i]);
            needSort.Add(roleData);
        }
        // CompareRoles empties parts of the list it is given and returns a different list, so this
        // reassignment is required.
        needSort = CompareRoles(needSort);
        for (int i = 0; i < needSort.Count; i++)
        {
            ActorDataComp actor = players[needSort[i].GetPlayerConfigAttr().id];
            result.Add(actor);
        }

        if (null != instance.bagCommon)
        {
            for (int i = 0; i < needSort.Count; i++)
                instance.dataSortBefore.Add(needSort[i].GetPlayerConfigAttr().id);
        }

        return result;
    }

    /// <summary>
    /// Orders roles as one equipped role, then owned roles, then the rest, with each group sorted
    /// by combat, highest first. For example, A (owned, 300), B (equipped), C (unowned, 500) and D
    /// (owned, 800) come out as B, D, A, C. The list passed in is modified.
    /// </summary>
    public static List<PlayerDataComp> CompareRoles(List<PlayerDataComp> needSortList)
    {
        List<PlayerDataComp> noRepeat = new List<PlayerDataComp>();
        List<PlayerDataComp> isOwn = new List<PlayerDataComp>();

        // Scans from the end and stops at the first equipped role it finds, so at most one role
        // takes the front slot.
        for (int i = needSortList.Count - 1; i >= 0; i--)
        {
            if (RoleMgr.Instance.isEquipRole(needSortList[i].GetPlayerConfigAttr().id))
            {
                noRepeat.Add(needSortList[i]);
                needSortList.RemoveAt(i);
                break;
            }
        }

        // Backward iteration keeps indexes valid while RemoveAt shifts later items. Whatever is
        // left afterwards is the unowned roles.
        for (int i = needSortList.Count - 1; i >= 0; i--)
        {
            if (RoleMgr.Instance.HaveRole(needSortList[i].GetPlayerConfigAttr().id))
            {
                isOwn.Add(needSortList[i]);
                needSortList.RemoveAt(i);
            }
        }

        // List.Sort is not stable, so roles with equal combat may come out in any order.
        isOwn.Sort(CompareFight);
        needSortList.Sort(CompareFight);

        for (int i = 0; i < isOwn.Count; i++)
            noRepeat.Add(isOwn[i]);

        for (int i = 0; i < needSortList.Count; i++)
            noRepeat.Add(needSortList[i]);
        
        return noRepeat;
    }

    /// <summary>
    /// Returning -1 when left has more combat places it first, giving a descending order.
    /// </summary>
    public static int CompareFight(PlayerDataComp left, PlayerDataComp right)
    {
        if (left.GetCombat() > right.GetCombat())
            return -1;
        else if (left.GetCombat() < right.GetCombat())
            return 1;
        else
            return 0;
    }
}
