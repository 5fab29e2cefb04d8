/*
 * Persists task states in ObscuredPrefs, with the entry count under SaveKey and each entry saved
 * separately under its unique ID from 1 to the count.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class StorageTaskStateModel : StorageModel
{
    public  ObscuredInt SaveCount;
    public List<StorageTaskStateData> Datas = new List<StorageTaskStateData>();

    /// <summary>
    /// Load must run before AddLocalData, because new unique IDs continue from the loaded count.
    /// </summary>
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageTaskStateData data = new StorageTaskStateData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }
    
    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    //ID,状态（-1 完成并领取，0预备，1可领取）
    public StorageTaskStateData AddLocalData(int ID, int State = 0)
    {
        StorageTaskStateData localData = GetLocalData(ID);
        if (localData == null)
        {
            SaveCount ++;
            localData = new StorageTaskStateData();
            localData.SetKeyAndUniqueID(SaveKey, SaveCount);
            localData.TaskID = ID;
            localData.TaskSate = State;
            Datas.Add(localData);
            Save();
        }
        else {
            localData.TaskSate = State;
        }
        localData.Save();
        return localData;
    }

    /// <summary>
    /// The loop does not stop at a match, so the last entry with this task id is returned; null if
    /// there is none.
    /// </summary>
    public StorageTaskStateData GetLocalData(int taskID)
    {
        StorageTaskStateData D = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].TaskID == taskID)
            {
                D = Datas[i];
            }
        }
        return D;
    }  
}
