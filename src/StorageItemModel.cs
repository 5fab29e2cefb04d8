using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// 道具背包：每种道具一条记录，数量为 0 的记录保留，以便再次获得时沿用。
/// </summary>
public class StorageItemModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageItemData> Datas = new List<StorageItemData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageItemData data = new StorageItemData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// 在已有数量上增加（负数为减少），没有记录时新建
    /// </summary>
    public StorageItemData AddLocalData(int itemID, int addNumber)
    {
        // The lookup is by ItemID, so each item keeps a single record and its UniqueID.
        StorageItemData data = GetLocalData(itemID);
        if (data == null)
        {
            SaveCount++;
            data = new StorageItemData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.ItemID = itemID;
            data.Number = addNumber;
            Datas.Add(data);
            // The count is saved before the record itself is written below.
            Save();
        }
        else
        {
            // A negative addNumber subtracts. The sum is not clamped here, so it can go below
            // zero.
            data.Number = data.Number + addNumber;
        }
        data.Save();
        return data;
    }

    public StorageItemData GetLocalData(int itemID)
    {
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].ItemID == itemID)
            {
                return Datas[i];
            }
        }
        return null;
    }
}
