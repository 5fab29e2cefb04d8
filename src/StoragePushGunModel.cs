/*
 * Keeps one number per level ID, with the record count at the save key and records in slots 1 to
 * the count. SetLocalData replaces a level's number and AddLocalData adds to it. When the level
 * has no record yet, both methods append a new slot and rewrite the count.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StoragePushGunModel : StorageModel
{
    public ObscuredInt SaveCount;

    public List<StoragePushGunData> Datas = new List<StoragePushGunData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StoragePushGunData data = new StoragePushGunData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public StoragePushGunData SetLocalData(int levelID, int number)
    {
        StoragePushGunData old = GetLocalData(levelID);
        if (old == null)
        {
            SaveCount++;
            old = new StoragePushGunData();
            old.SetKeyAndUniqueID(SaveKey, SaveCount);
            old.LevelID = levelID;
            old.Number = number;
            Datas.Add(old);
            Save();
        }
        else
        {
            old.Number = number;
        }
        old.Save();
        return old;
    }

    public StoragePushGunData AddLocalData(int levelID, int number)
    {
        StoragePushGunData old = GetLocalData(levelID);
        if (old == null)
        {
            SaveCount++;
            old = new StoragePushGunData();
            old.SetKeyAndUniqueID(SaveKey, SaveCount);
            old.LevelID = levelID;
            old.Number += number;
            Datas.Add(old);
            Save();
        }
        else
        {
            // Accumulates: if level 4 already holds 3, AddLocalData(4, 2) stores 5.
            old.Number += number;
        }
        old.Save();
        return old;
    }

    /// <summary>
    /// Returns the last record with this level ID, or null when none match.
    /// </summary>
    public StoragePushGunData GetLocalData(int levelID)
    {
        StoragePushGunData re = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].LevelID == levelID)
            {
                re = Datas[i];
            }
        }

        return re;
    }
}
