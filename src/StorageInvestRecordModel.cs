using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// 投资活动的记录，每次投资追加一条。
/// </summary>
public class StorageInvestRecordModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageInvestRecordData> Datas = new List<StorageInvestRecordData>();

    /// <summary>
    /// Records are read from indices 1 to SaveCount, so they load in the order they were added.
    /// </summary>
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageInvestRecordData data = new StorageInvestRecordData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public void AddLocalData(int activeID, int moneyCost, int moneyGet)
    {
        // SaveCount is incremented before use, so the first record gets UniqueID 1.
        SaveCount++;
        StorageInvestRecordData data = new StorageInvestRecordData();
        data.SetKeyAndUniqueID(SaveKey, SaveCount);
        data.ActiveID = activeID;
        data.MoneyCost = moneyCost;
        data.MoneyGet = moneyGet;
        data.Save();
        Datas.Add(data);
        Save();
    }

    /// <summary>
    /// 某个活动的全部记录，按投资先后
    /// </summary>
    public List<StorageInvestRecordData> GetLocalData(int activeID)
    {
        // This returns a new list, empty when the activity has no records, and never null.
        List<StorageInvestRecordData> list = new List<StorageInvestRecordData>();
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].ActiveID == activeID)
            {
                list.Add(Datas[i]);
            }
        }
        return list;
    }
}
