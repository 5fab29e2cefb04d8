/*
 * Persists talent unlock entries in ObscuredPrefs. The entry count is stored under SaveKey, and
 * each entry stores itself under its own unique ID, numbered from 1.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageTalentModel : StorageModel
{
    //角色满足解锁条件的，进入某一个界面时必定都会生成本地角色数据，保存的数据：当前等级，角色
    public  ObscuredInt SaveCount;
    public List<StorageTalentModelData> Datas = new List<StorageTalentModelData>();

    /// <summary>
    /// Reads the count, then loads entries with unique IDs 1 to count, so Load must run before any
    /// add, or IDs would collide.
    /// </summary>
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageTalentModelData data = new StorageTalentModelData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    /// <summary>
    /// Writes only the count; each entry saves its own fields.
    /// </summary>
    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    //角色ID，解锁等级，解锁条件类型
    public StorageTalentModelData AddLocalData(int id, int level, int mid)
    {
        StorageTalentModelData localData = GetLocalData(id, mid);
        if (localData == null)
        {
            SaveCount++;
            localData = new StorageTalentModelData();
            localData.SetKeyAndUniqueID(SaveKey, SaveCount);
            localData.roleID = id;
            localData.level = level;
            localData.mid = mid;
            localData.Save();
            Datas.Add(localData);
            Save();
        }
        return localData;
    }

    /// <summary>
    /// Returns every entry for the role, or an empty list.
    /// </summary>
    public List<StorageTalentModelData> GetLocalData(int id)
    {
        List<StorageTalentModelData> L = new List<StorageTalentModelData>();
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].roleID == id)
            {
                L.Add(Datas[i]);
            }
        }
        return L;
    }

    /// <summary>
    /// Returns the first entry matching both ids, or null.
    /// </summary>
    public StorageTalentModelData GetLocalData(int id,int mid)
    {
        StorageTalentModelData D = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].roleID == id && Datas[i].mid == mid)
            {
                D = Datas[i];
                break;
            }
        }
        return D;
    }

    //改变解锁等级显示
    public void ChangeTalentModelData(int id, int level,int mid)
    {
        var data = GetLocalData(id, mid);
        if (data != null)
        {
            data.level = level;
            data.Save();
        }
    }
}
