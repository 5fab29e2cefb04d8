/*
 * Keeps one stored string under the model key, read back as a number, plus a separate received
 * flag.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageCoolSummerRecordModel : StorageModel
{
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveValue = ObscuredPrefs.GetString(SaveKey);
    }

    public override void Save()
    {
        ObscuredPrefs.SetString(SaveKey, SaveValue);
    }

    public ObscuredInt GetValue()
    {
        string value = SaveValue;
        // An empty stored string counts as 0. Any other text must parse as an int.
        if (value.Length > 0)
        {
            return (ObscuredInt)int.Parse(value);
        }
        return 0;
    }

    public bool IsReceive()
    {
        // The flag lives under a fixed key that does not depend on the key passed to Load. It
        // counts as set only when it holds the exact value SetReceive writes.
        int id = ObscuredPrefs.GetInt("StorageCoolSummerRecordModel_Receive");
        return id == 11;
    }

    public void SetReceive()
    {
        ObscuredPrefs.SetInt("StorageCoolSummerRecordModel_Receive", 11);
    }
}
