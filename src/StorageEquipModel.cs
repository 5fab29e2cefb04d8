/*
 * Keeps one equipment record per type in numbered slots under a single key, and the slot count is
 * stored at the key itself. AddLocalData creates a record only for a type it has not seen. The
 * level of an existing type is changed through ChangeStorageEquipModelData.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageEquipModel : StorageModel
{

    public ObscuredInt SaveCount;
    public List<StorageEquipModelData> Datas = new List<StorageEquipModelData>();

    public override void Load(string key)
    {
		IsLoad = true;
		SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageEquipModelData data = new StorageEquipModelData();
			data.Load (SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    public StorageEquipModelData AddLocalData(int type, int level)
    {
        StorageEquipModelData data = GetLocalData(type);

        if (data == null)
        {
            SaveCount++;
            data = new StorageEquipModelData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.type = type;
            data.level = level;

            Datas.Add(data);
            Save();
        }
        // For an existing type, the level passed in is ignored and the record is rewritten
        // unchanged.
        data.Save();

        return data;
    }


    public StorageEquipModelData GetLocalData(int type)
    {
        StorageEquipModelData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            // Stops at the first record of the type.
            if (Datas[i].type == type)
            {
                data = Datas[i];
                break;
            }
        }
        return data;
    }

    public void ChangeStorageEquipModelData(int type, int level = 1)
    {
        StorageEquipModelData myData = GetLocalData(type);
        // A type with no record is left as it is, and nothing is created.
        if (myData != null)
        {
            myData.level = level;
            myData.Save();
        }
    }

}
