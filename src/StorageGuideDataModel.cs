/*
 * Keeps one guide value per id in numbered slots under a single key, and the slot count is stored
 * at the key itself. AddLocalData looks up the id and then either overwrites its value or appends
 * a record in the next slot. For a new record, the new count is saved before the record.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageGuideDataModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageGuideData> Datas = new List<StorageGuideData>();

    public override void Load(string key)
    {
		IsLoad = true;
		SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageGuideData data = new StorageGuideData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
		ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public StorageGuideData AddLocalData(int ID, int value = 0)
    {
        StorageGuideData data = GetLocalData(ID);

        if (data == null)
        {
            SaveCount++;
            data = new StorageGuideData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.ID = ID;
            data.Value = value;

            Datas.Add(data);
            Save();
        }
        else
        {
            // An existing value is replaced, not added to, so an omitted value sets it back to 0.
            data.Value = value;
        }
        data.Save();

        return data;
    }

    public StorageGuideData GetLocalData(int ID)
    {
        StorageGuideData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].ID == ID)
                data = Datas[i];
        }
        return data;
    }
}
