/*
 * Keeps one challenge record per level id in numbered slots under a single key, and the slot count
 * is stored at the key itself. SetLocalData updates the record for the level or appends a new
 * slot, writing the count first and the record last.
 */
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageChallengeDataModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageChallengeData> Datas = new List<StorageChallengeData>();

    public override void Load(string key)
    {
		IsLoad = true;
		SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageChallengeData data = new StorageChallengeData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
		ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// Omitted BuyTimes and Difficulty default to 0 and 1, and these defaults also overwrite an
    /// existing record. A call that leaves them out sets a level with 2 bought times back to 0.
    /// </summary>
    public void SetLocalData(int LevelID, int Date, int Times, int BuyTimes = 0 , int Difficulty = 1)
    {
        StorageChallengeData data = GetLocalData(LevelID);

        if (data == null)
        {
            SaveCount++;
            data = new StorageChallengeData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.LevelID = LevelID;
            data.Date = Date;
            data.Times = Times;
            data.BuyTimes = BuyTimes;
            data.Difficulty = Difficulty;

            Datas.Add(data);
			Save();
        }

        else
        {
            data.Date = Date;
            data.Times = Times;
            data.BuyTimes = BuyTimes;
            data.Difficulty = Difficulty;
        }
        data.Save();
    }

    public StorageChallengeData GetLocalData(int LevelID)
    {
        StorageChallengeData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].LevelID == LevelID)
                data = Datas[i];
        }
        return data;
    }
}
