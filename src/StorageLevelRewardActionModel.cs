/*
 * Persists reward records for levels under one save key: an integer count sits at the key itself,
 * and each record has its own slot numbered from 1 to that count. Load reads the count and
 * rebuilds Datas slot by slot. It must run before any add or set call, because those calls use
 * SaveKey and SaveCount. The add methods either create a record in the next slot or update the
 * existing one. The set and get methods find a mission by ID inside a record's parallel arrays and
 * act on the matching index, and each write saves the record it touched.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageLevelRewardActionModel : StorageModel
{
    /// <summary>
    /// Highest slot number handed out so far; a new record increments it first, so the first record
    /// gets slot 1.
    /// </summary>
    public ObscuredInt SaveCount;

    public List<StorageLevelRewardActionData> Datas = new List<StorageLevelRewardActionData>();

    /// <summary>
    /// Doing, Get and Complate are aliases with the same values as NoGet, CanGet and Got (0, 1, 2);
    /// new mission states start at 0, which is NoGet.
    /// </summary>
    public enum MissionState
    {
        NoGet,
        CanGet,
        Got,
        Doing = NoGet,
        Get = CanGet,
        Complate = Got,
    }

    /// <summary>
    /// New MissionPhone entries start at 0, which is None.
    /// </summary>
    public enum PhoneState
    {
        None = 0,
        Upload = 1,
    }

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        // Datas is not cleared first, so calling Load twice would append every record again.
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageLevelRewardActionData data = new StorageLevelRewardActionData();
            // Slots are 1-based: i + 1 runs from 1 to SaveCount, matching the numbers the add
            // methods hand out.
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        // Only the record count is written here; each record stores its own values through its own
        // Save.
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// With no record for ID, this takes the next slot, fills it and rewrites the count. With an
    /// existing record, it overwrites State, RewardID and GoodType, and the last two fall back to 0
    /// when omitted.
    /// </summary>
    public StorageLevelRewardActionData AddLocalData(int ID, int State, int RewardId = 0, int GoodType = 0)
    {
        StorageLevelRewardActionData old = GetLocalData(ID);
        if (old == null)
        {
            this.SaveCount++;
            old = new StorageLevelRewardActionData();
            old.SetKeyAndUniqueID(SaveKey, SaveCount);
            old.ID = ID;
            old.State = State;
            old.RewardID = RewardId;
            old.GoodType = GoodType;
            Datas.Add(old);
            Save();
        }
        else
        {
            old.State = State;
            old.RewardID = RewardId;
            old.GoodType = GoodType;
        }
        old.Save();
        return old;
    }

    /// <summary>
    /// A new record gets state, phone and completion arrays sized to missionArray, all zeroed. For
    /// an existing record, the arrays are reset only if the mission IDs differ in length or at any
    /// index. For example, old {5,7} with new {5,8} wipes all progress, while {5,7} again keeps it.
    /// </summary>
    public StorageLevelRewardActionData AddLocalData(ObscuredInt id, ObscuredInt state, ObscuredInt[] missionArray)
    {
        StorageLevelRewardActionData old = GetLocalData(id);
        if (old == null)
        {
            this.SaveCount++;
            old = new StorageLevelRewardActionData();
            old.SetKeyAndUniqueID(SaveKey, SaveCount);
            old.ID = id;
            old.State = state;
            old.RewardID = 0;
            old.GoodType = 0;
            old.MissionIDs = missionArray;
            old.MissionStates = new ObscuredInt[missionArray.Length];
            old.MissionPhone = new ObscuredInt[missionArray.Length];
            old.MissionComplate = new ObscuredInt[missionArray.Length];
            for (int i = 0; i < missionArray.Length; i++)
            {
                old.MissionStates[i] = 0;
                old.MissionPhone[i] = 0;
                old.MissionComplate[i] = 0;
            }
            Datas.Add(old);
            Save();
        }
        else
        {
            old.State = state;
            // True exactly when the two lengths differ; the index-by-index check below runs only
            // when they match.
            bool isDif = old.MissionIDs.Length < missionArray.Length || old.MissionIDs.Length > missionArray.Length;
            if (isDif == false)
            {
                for (int i = 0; i < missionArray.Length; i++)
                {
                    if (missionArray[i] != old.MissionIDs[i])
                    {
                        isDif = true;
                        break;
                    }
                }
            }

            if (isDif == true)
            {
                old.MissionIDs = missionArray;
                old.MissionStates = new ObscuredInt[missionArray.Length];
                old.MissionPhone = new ObscuredInt[missionArray.Length];
                old.MissionComplate = new ObscuredInt[missionArray.Length];
                for (int i = 0; i < missionArray.Length; i++)
                {
                    old.MissionStates[i] = 0;
                    old.MissionPhone[i] = 0;
                    old.MissionComplate[i] = 0;
                }
            }
        }
        old.Save();
        return old;
    }
    
    /// <summary>
    /// Sets the record's State and the state of the first mission matching missionID; if no mission
    /// matches, only State changes, and nothing happens when id has no record.
    /// </summary>
    public void SetLocalData(ObscuredInt id, ObscuredInt state, ObscuredInt missionID, ObscuredInt missionState)
    {
        StorageLevelRewardActionData old = GetLocalData(id);
        if (old != null)
        {
            old.State = state;
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    old.MissionStates[i] = missionState;
                    break;
                }
            }
            old.Save();
        }
    }
    /// <summary>
    /// Adds to the first matching mission's completion count, so 3 followed by +2 gives 5;
    /// SetLocalComplateData below overwrites the count instead.
    /// </summary>
    public void AddLocalComplateData(ObscuredInt id, ObscuredInt missionID, ObscuredInt missionComplate)
    {
        StorageLevelRewardActionData old = GetLocalData(id);
        if (old != null)
        {
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    old.MissionComplate[i] += missionComplate;
                    break;
                }
            }
            old.Save();
        }
    }
    public void SetLocalComplateData(ObscuredInt id, ObscuredInt missionID, ObscuredInt missionComplate)
    {
        StorageLevelRewardActionData old = GetLocalData(id);
        if (old != null)
        {
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    old.MissionComplate[i] = missionComplate;
                    break;
                }
            }
            old.Save();
        }
    }

    /// <summary>
    /// Same lookup as SetLocalData, but writes the MissionPhone entry.
    /// </summary>
    public void SetLocalDataByPhone(ObscuredInt id, ObscuredInt state, ObscuredInt missionID, ObscuredInt missionPhone)
    {
        StorageLevelRewardActionData old = GetLocalData(id);

        if (old != null)
        {
            old.State = state;
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    old.MissionPhone[i] = missionPhone;
                    break;
                }
            }
            old.Save();
        }
    }
    
    /// <summary>
    /// Returns -1 when id has no record or the mission is not in its list; the phone and completion
    /// getters below follow the same rule.
    /// </summary>
    public ObscuredInt GetLocalDataMissionState(ObscuredInt id, ObscuredInt missionID)
    {
        StorageLevelRewardActionData old = GetLocalData(id);
        if (old != null)
        {
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    return old.MissionStates[i];
                }
            }
        }
        return -1;
    }

    public ObscuredInt GetLocalDataMissionPhone(ObscuredInt id, ObscuredInt missionID)
    {
        StorageLevelRewardActionData old = GetLocalData(id);

        if (old != null)
        {
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {
                    return old.MissionPhone[i];
                }
            }
        }
        return -1;
    }
    public ObscuredInt GetLocalDataMissionComplate(ObscuredInt id, ObscuredInt missionID)
    {
        StorageLevelRewardActionData old = GetLocalData(id);

        if (old != null)
        {
            for (int i = 0; i < old.MissionIDs.Length; i++)
            {
                if (old.MissionIDs[i] == missionID)
                {

                    return old.MissionComplate[i];
                }
            }
        }
        return -1;
    }

    /// <summary>
    /// Linear scan that keeps the last match, so a later slot wins if two records share an ID;
    /// returns null when none match.
    /// </summary>
    public StorageLevelRewardActionData GetLocalData(int id)
    {
        StorageLevelRewardActionData re = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].ID == id)
            {
                re = Datas[i];
            }
        }

        return re;
    }
}
