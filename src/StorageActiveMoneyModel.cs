/*
 * Saves a growing list of StorageActiveMoneyData records for one category. The model stores only
 * the record count under SaveKey; each record saves its own fields under SaveKey plus its 1-based
 * id, so Load reads records 1 through the count. Load sets SaveKey, so it has to run before
 * AddLocalData.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;
using System.Collections.Generic;

public class StorageActiveMoneyModel : StorageModel
{
    public ObscuredInt SaveCount;

    public List<StorageActiveMoneyData> Datas = new List<StorageActiveMoneyData>();

    public override void Load(string key)
    {
        this.IsLoad = true;
        this.SaveKey = key;
        this.SaveCount = ObscuredPrefs.GetInt(this.SaveKey);
        for (int i = 0; i < this.SaveCount; i++)
        {
            StorageActiveMoneyData storageActiveMoneyData = new StorageActiveMoneyData();
            storageActiveMoneyData.Load(this.SaveKey, i + 1);
            this.Datas.Add(storageActiveMoneyData);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(this.SaveKey, this.Datas.Count);
    }

    public void AddLocalData(ObscuredInt activeID, ObscuredFloat addCount, ObscuredInt joinNum)
    {
        StorageActiveMoneyData localData = this.GetLocalData(activeID);
        if (localData == null)
        {
            // A new record takes the next id: with SaveCount 2 it is saved as id 3, and Save then
            // writes Datas.Count as the count.
            this.SaveCount++;
            localData = new StorageActiveMoneyData();
            localData.SetKeyAndUniqueID(this.SaveKey, this.SaveCount);
            localData.ActiveID = activeID;
            localData.MoneyFly = addCount;
            localData.JoinNum = joinNum;
            this.Datas.Add(localData);
            this.Save();
        }
        else
        {
            // An existing record accumulates: adding 1.5 to a MoneyFly of 2.0 leaves 3.5, and
            // JoinNum grows by joinNum.
            localData.MoneyFly += addCount;
            localData.JoinNum = localData.JoinNum + joinNum;
        }
        localData.Save();
    }

    /// <summary>
    /// Scans the whole list and returns the last record whose ActiveID matches, or null if none
    /// matches.
    /// </summary>
    public StorageActiveMoneyData GetLocalData(ObscuredInt activeID)
    {
        StorageActiveMoneyData result = null;
        for (int i = 0; i < this.Datas.Count; i++)
        {
            if (this.Datas[i].ActiveID == activeID)
            {
                result = this.Datas[i];
            }
        }
        return result;
    }
}
