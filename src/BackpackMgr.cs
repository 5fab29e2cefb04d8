/*
 * Lazily created singleton that sits between the backpack screen and the gun and item managers. It
 * keeps the selected category (CurType) and sub-tab (CurSubType). Every data, name, icon, ID and
 * equip call branches on CurType to reach GunMgr or ItemMgr, so callers must pass data of the kind
 * CurType names. LoadUI loads the prefab once, and OnLoadBP then resets the selection and runs the
 * stored callback. CloseShop drops the panel, clears the loaded flag and shows the main hall UI.
 */
using UnityEngine;
using System.Collections.Generic;

public class BackpackMgr
{
    static private BackpackMgr instance;
    public static BackpackMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new BackpackMgr();
            }
            return instance;
        }
    }

    public enum BackPackType
    {
        Gun,        //枪械
        Item,       //道具
    }

    public UIBackpack bp; //仓库ui
    public BackPackType CurType = BackPackType.Gun;//当前选中的类型
    public int CurSubType = 1;  //当前选中的子类型

    private System.Action OnLoadFinish;

    /// <summary>
    /// Set when LoadUI starts a load and cleared by CloseShop, so a second LoadUI in between does
    /// not load the prefab again.
    /// </summary>
    private bool isExist;
    /// <summary>
    /// Handed to bp.SelectType as its third argument: Gun gives 5, Item gives 1, any other value
    /// gives 0.
    /// </summary>
    public int GetTypeCount(BackPackType bpType)
    {
        int count = 0;
        switch (bpType)
        {
            case BackPackType.Gun:
                count = 5;
                break;
            case BackPackType.Item:
                count = 1;
                break;
        }
        return count;
    }

    public void SetBackPackType(string name)
    {
        // Keeps the old category; a button name not listed leaves CurType unchanged and returns
        // early below.
        BackPackType bt = CurType;
        switch (name)
        {
            case "btn_weapon":
                CurType = BackPackType.Gun;
                break;
            case "btn_item":
                CurType = BackPackType.Item;
                break;
        }
        // Clicking the current category keeps the sub-tab, and only a real change resets it.
        // Example: from Gun, "btn_item" sets CurSubType to 1 and calls SelectType(1, 1, 1).
        if(bt == CurType)
        {
            return;
        }
        CurSubType = 1;
        bp.SelectType((int)CurType, CurSubType, GetTypeCount(CurType));
    }

    public void SetBackPackSubType(int subType)
    {
        CurSubType = subType;
    }


    public ActorDataComp GetEquipData(int subType)
    {
        ActorDataComp dataComp = null;
        switch (CurType)
        {
            case BackPackType.Gun:
                // Sub-tab 1 is cast straight to a GunType, and higher sub-tabs are shifted down by
                // one. So sub-tab 2 asks for GunType value 1 and sub-tab 3 for value 2.
                if (subType == 1)
                {
                    dataComp = GunMgr.Instance.GetEquipGunByType((GunMgr.GunType)subType) as ActorDataComp;
                }
                else
                {
                    dataComp = GunMgr.Instance.GetEquipGunByType((GunMgr.GunType)(subType - 1)) as ActorDataComp;
                }
                break;
            case BackPackType.Item:
                dataComp = ItemMgr.Instance.GetEquipItem() as ActorDataComp;
                break;
        }
        return dataComp;
    }

    public ActorDataComp GetEquipDataByCurSubType()
    {
        return GetEquipData(CurSubType);
    }

    public List<ActorDataComp> GetDatas(int subType)
    {
        List<ActorDataComp> list = null;
        switch (CurType)
        {
            case BackPackType.Gun:
                // Sub-tab 1 uses the overload without a type argument; other sub-tabs use the same
                // minus-one shift as GetEquipData.
                if (subType == 1)
                {
                    list = GunMgr.Instance.GetTotalGunByType();
                }
                else
                {
                    list = GunMgr.Instance.GetTotalGunByType((GunMgr.GunType)(subType - 1));
                }
                break;
            case BackPackType.Item:
                list = ItemMgr.Instance.GetTotalByType();
                break;
        }
        return list;
    }

    public void Equip(int dataID)
    {
        switch (CurType)
        {
            case BackPackType.Gun:
                GunMgr.Instance.ReplaceGun(dataID);
                break;
            case BackPackType.Item:
                break;
        }
    }

    public bool IsEquip(ActorDataComp dataComp)
    {
        bool isEquip = false;
        switch (CurType)
        {
            case BackPackType.Gun:
                isEquip = GunMgr.Instance.IsEquipGun(dataComp as GunData);
                break;
            case BackPackType.Item:
                isEquip = ItemMgr.Instance.IsEquipItem(dataComp as ItemData);
                break;
        }
        return isEquip;
    }

    public string GetDataName(ActorDataComp dataComp)
    {
        // The as cast yields null when dataComp is not the kind CurType names, and reading its
        // config then throws.
        switch (CurType)
        {
            case BackPackType.Gun:
                GunData gData = dataComp as GunData;
                return gData.WeaponConfig.weaponName;
            case BackPackType.Item:
                ItemData iData = dataComp as ItemData;
                return iData.DataConfig.name;
            default:
                return string.Empty;
        }
    }

    public string GetIconName(ActorDataComp dataComp)
    {
        switch (CurType)
        {
            case BackPackType.Gun:
                GunData gData = dataComp as GunData;
                return gData.WeaponConfig.weaponPic;
            case BackPackType.Item:
                ItemData iData = dataComp as ItemData;
                return iData.DataConfig.pic;
            default:
                return string.Empty;
        }
    }

    public int GetDataID(ActorDataComp dataComp)
    {
        switch (CurType)
        {
            case BackPackType.Gun:
                GunData gData = dataComp as GunData;
                // Guns report their UniqueID narrowed to int; items give 0.
                return (int)gData.UniqueID;
            case BackPackType.Item:
                return 0;
            default:
                return 0;
        }
    }

    public void CloseShop()
    {
        // Even when no panel is held, the flag is still cleared and the main UI is still shown.
        if (bp != null)
        {
            bp.Close(20f);
            bp = null;
        }
        isExist = false;
        //加载主界面
        HallSys.Instance.ShowMainUI(true);
    }

    public void LoadUI(System.Action finish)
    {
        // The callback is replaced on every call but only invoked from OnLoadBP, so a call while
        // the panel already exists does not run it.
        OnLoadFinish = finish;
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Weapon", OnLoadBP);
    }
    private void OnLoadBP(UIBase obj)
    {
        // Runs when UIManager finishes loading. The SDK data request goes out on every load,
        // before the selection is forced back to Gun and sub-tab 1.
        SdkSys.Instance.RequestSdkData();
        bp = obj as UIBackpack;
        CurType = BackPackType.Gun;
        CurSubType = 1;
        bp.SelectType((int)CurType, CurSubType, GetTypeCount(CurType));
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
    }
}
