/*
 * Keeps one integer counter per gamble type, each stored under the model key with the type number
 * appended. Load reads the counters for types 1 and 2 into a dictionary, and SetNum or GetNum
 * loads any other type on first use. Each counter saves itself when it changes, so the model's
 * Save has nothing to do.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageGambleData
{
    public string key;
    public ObscuredInt num = 0;

    public void Load()
    {
        num = ObscuredPrefs.GetInt(key);
    }

    public void Save()
    {
        ObscuredPrefs.SetInt(key, num);
    }
}

public class StorageGambleModel : StorageModel{
    private Dictionary<GambleType, StorageGambleData> data = new Dictionary<GambleType, StorageGambleData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        // Only types 1 and 2 are preloaded. With key K, they read K1 and K2.
        for(int i = 1; i < 3; i++)
        {
            StorageGambleData cData = new StorageGambleData();
            cData.key = SaveKey + i;
            cData.Load();
            data.Add((GambleType)i, cData);
        }
    }

    public override void Save()
    {
    }

    public void SetNum(GambleType _type, int _num = 1)
    {
        if (data.ContainsKey(_type))
        {
            // _num is added, not assigned. A count of 4 with the default of 1 becomes 5 and is
            // saved at once.
            data[_type].num += _num;
            data[_type].Save();
        }
        else
        {
            // A type not yet cached is loaded from storage first, so the increment builds on the
            // stored count.
            StorageGambleData cData = new StorageGambleData();
            cData.key = SaveKey + (int)_type;
            cData.Load();
            cData.num += _num;
            cData.Save();
            data.Add(_type, cData);
        }
    }

    public ObscuredInt GetNum(GambleType _type)
    {
        if (data.ContainsKey(_type))
        {
            return data[_type].num;
        }
        else
        {
            // Loads the persisted value before caching, so earlier counts are kept.
            StorageGambleData cData = new StorageGambleData();
            cData.key = SaveKey + (int)_type;
            cData.Load();
            data.Add(_type, cData);
            return cData.num;
        }
    }
}
