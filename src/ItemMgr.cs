/*
 * Keeps the in-memory item bag in step with locally stored item counts. The lazily created
 * singleton loads the storage model on first access and builds ItemBag, a map from item ID to
 * ItemData, and ItemEquip, which holds the same objects sorted by descending ID. AddItem and
 * UseItem write each change to both the storage model and these collections, and an entry whose
 * count reaches zero leaves both.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;

public class ItemMgr
{
    public enum ItemType
    {
        All = 1,
    }
    private static ItemMgr m_Instance;
    /// <summary>
    /// First access creates the instance and runs Init, so the bag is built before any caller uses
    /// it.
    /// </summary>
    public static ItemMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new ItemMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    public Dictionary<int, ItemData> ItemBag;           //背包道具集合
    public List<ItemData> ItemEquip;                    //可以使用的道具集合

    StorageItemModel LocalModel;
    public void Init()
    {
        LocalModel = LocalStorageMgr.Instance.GetLocalData<StorageItemModel>(GoodsFactory.Types.TFire_Item);
        InitItemBag();
    }

    /// <summary>
    /// 初始化背包
    /// </summary>
    public void InitItemBag()
    {
        ItemBag = new Dictionary<int, ItemData>();
        ItemEquip = new List<ItemData>();
        // Only stored entries with a positive count enter the bag. Two such entries with the same
        // ItemID would make Dictionary.Add throw.
        for (int i = 0; i < LocalModel.Datas.Count; i++)
        {
            if (LocalModel.Datas[i].Number > 0)
            {
                ItemData data = new ItemData();
                data.ID = LocalModel.Datas[i].ItemID;
                data.Number = LocalModel.Datas[i].Number;
                data.Init(data.ID);
                ItemBag.Add(LocalModel.Datas[i].ItemID, data);
                AddEquipItem(data);
            }
        }
    }

    /// <summary>
    /// 增加道具
    /// </summary>
    public void AddEquipItem(ItemData data)
    {
        ItemEquip.Add(data);
        // The whole list is re-sorted after each insert, descending by ID, so index 0 holds the
        // highest ID; GetEquipItem returns that entry.
        ItemEquip.Sort((ItemData left, ItemData right) =>
        {
            return right.ID.CompareTo(left.ID);
        });
    }

    /// <summary>
    /// 添加道具
    /// </summary>
    /// <param name="itemID"></param>
    /// <param name="addNumber"></param>
    public void AddItem(int itemID, int addNumber)
    {
        // A type 2 item that matches an owned gun already at its maximum becomes diamonds instead
        // of being stored. For example, equivalent 50 and addNumber 2 grant 100 diamonds, with no
        // statistics or storage change.
        if (DataCenter.Instance.ItemsDB[itemID].type == 2 
            && GunMgr.Instance.HaveGun(itemID) && GunMgr.Instance.isMaxAll(GunMgr.Instance.GetGunByWeaponID(itemID).UniqueID))
        {
            CurrencyMgr.Instance.AddDiamond(DataCenter.Instance.ItemsDB[itemID].equivalent * addNumber);
            return;
        }
        DataStatistics.StatisticsItemChange(itemID, addNumber);
        // Storage is updated first. A new bag entry then reads its count back from storage, so it
        // shows the stored total rather than just addNumber.
        LocalModel.AddLocalData(itemID, addNumber);
        ItemData data = null;
        if (ItemBag.ContainsKey(itemID))
        {
            data = ItemBag[itemID];
            data.Number += addNumber;
        }
        else
        {
            data = new ItemData();
            StorageItemData sdata = LocalModel.GetLocalData(itemID);
            data.ID = sdata.ItemID;
            data.Number = sdata.Number;
            data.Init(data.ID);
            ItemBag.Add(itemID, data);
            AddEquipItem(data);
        }
    }

    /// <summary>
    /// 道具是否可以激活
    /// </summary>
    public bool IsEquipItem(ItemData data)
    {
        return ItemEquip.Contains(data);
    }

    /// <summary>
    /// 获得所有道具
    /// </summary>
    public List<ActorDataComp> GetTotalByType()
    {
        List<ActorDataComp> result = new List<ActorDataComp>();
        for (int i = 0; i < ItemEquip.Count; i++)
        {
            // Only items whose config type is 1 are returned, in ItemEquip's descending-ID order.
            if (ItemEquip[i].DataConfig.type == 1)
                result.Add(ItemEquip[i]);
        }
        return result;
    }

    /// <summary>
    /// 获得可以使用的道具
    /// </summary>
    /// <returns></returns>
    public ItemData GetEquipItem()
    {
        if (ItemEquip != null && ItemEquip.Count > 0)
        {
            return ItemEquip[0];
        }
        return null;
    }

    /// <summary>
    /// 判断是否消耗
    /// </summary>
    public bool CanCostItem(int itemID, int costNumber)
    {
        // An item missing from the bag gives false, even for a costNumber of 0.
        if (ItemBag.ContainsKey(itemID))
        {
            ItemData data = ItemBag[itemID];
            if (data.Number >= costNumber)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 道具使用
    /// </summary>
    public bool UseItem(int itemID, int useNumber)
    {
        if (ItemBag.ContainsKey(itemID))
        {
            ItemData data = ItemBag[itemID];
            // Example: with 3 held, using 3 lowers storage by 3 and drops the count to 0, so the
            // entry leaves ItemBag and ItemEquip. Using 4 changes nothing and returns false.
            if (data.Number >= useNumber)
            {
                DataStatistics.StatisticsItemChange(itemID, -useNumber);
                data.Number -= useNumber;
                LocalModel.AddLocalData(itemID, -useNumber);
                if (data.Number <= 0)
                {
                    ItemBag.Remove(itemID);
                    ItemEquip.Remove(data);
                }
                return true;
            }
        }
        return false;
    }


    /// <summary>
    /// 获得道具
    /// </summary>
    public int GetItemNum(int itemID)
    {
        if (ItemBag.ContainsKey(itemID))
        {
            ItemData data = ItemBag[itemID];
            return data.Number;
        }
        return 0;
    }


    /// <summary>
    /// 清除本地缓存
    /// </summary>
    public void ClearLocalData(int itemID)
    {
        // For a positive count, the whole count is subtracted from storage. The entry then leaves
        // both collections whatever its count was.
        if (ItemBag.ContainsKey(itemID))
        {
            ItemData data = ItemBag[itemID];
            if (data.Number <= 0)
            {
                LocalModel.AddLocalData(itemID, data.Number);
            }
            else
            {
                LocalModel.AddLocalData(itemID, -data.Number);
            }
            data.Number = 0;
            if (data.Number <= 0)
            {
                ItemBag.Remove(itemID);
                ItemEquip.Remove(data);
            }
        }
    }
}
