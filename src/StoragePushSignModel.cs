/*
 * Keeps sign entries looked up by their time value, with the entry count at the save key and
 * entries in slots 1 to the count. SetLocalData updates the state for a known time or appends a
 * new slot and rewrites the count.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoragePushSignModel : StorageModel
{
    public ObscuredInt SaveCount;

    public List<StoragePushSignData> Datas = new List<StoragePushSignData>();
    
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StoragePushSignData data = new StoragePushSignData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }
    
    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public void SetLocalData(ObscuredLong timeNow,  ObscuredInt state)
    {
        StoragePushSignData old = GetLocalData(timeNow);
        if (old == null)
        {
            old = new StoragePushSignData();
            SaveCount++;
            old.SetKeyAndUniqueID(SaveKey, SaveCount);
            old.TimeNow = timeNow;
            old.State = state;
            Datas.Add(old);
            Save();
        }
        else
        {
            old.State = state;
        }
        old.Save();
    }

    public StoragePushSignData GetLocalData(ObscuredLong time)
    {
        StoragePushSignData re = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            // Static object.Equals boxes both values and defers to ObscuredLong's own Equals; the
            // last match wins, and null is returned when none match.
            if (Equals(Datas[i].TimeNow, time))
            {
                re = Datas[i];
            }
        }

        return re;
    }
}
