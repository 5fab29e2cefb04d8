/*
 * Keeps gift records looked up by gift ID, with the record count at the save key and each record
 * in a numbered slot. Load rebuilds the list from slots 1 to the count. SetLocalData updates a
 * known gift's time and delay, or appends a new slot and rewrites the count.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageNewGiftDataModel : StorageModel
{
    public ObscuredInt SaveCount;

    public List<StorageNewGiftData> Datas = new List<StorageNewGiftData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageNewGiftData data = new StorageNewGiftData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public void SetLocalData(int GiftID, long Time, int NextDelay)
    {
        StorageNewGiftData data = GetLocalData(GiftID);
        if (data == null)
        {
            SaveCount++;
            data = new StorageNewGiftData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.GiftID = GiftID;
            data.Time = Time;
            data.NextDelay = NextDelay;
            Datas.Add(data);
            Save();
        }
        else
        {
            data.Time = Time;
            data.NextDelay = NextDelay;
        }
        data.Save();
    }

    /// <summary>
    /// Returns the last record with the given gift ID, or null when none match.
    /// </summary>
    public StorageNewGiftData GetLocalData(int GiftID)
    {
        StorageNewGiftData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].GiftID == GiftID)
            {
                data = Datas[i];
            }
        }

        return data;
    }
}
