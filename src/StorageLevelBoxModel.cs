using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Chapter box states by level, one record per level at 1-based indices under SaveKey.
/// </summary>
public class StorageLevelBoxModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageLevelBoxData> Datas = new List<StorageLevelBoxData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageLevelBoxData data = new StorageLevelBoxData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// Replaces the state of levelID, creating the record when none exists.
    /// </summary>
    public StorageLevelBoxData SetLocalData(int levelID, int state)
    {
        StorageLevelBoxData data = GetLocalData(levelID);
        if (data == null)
        {
            // A new record gets the next index, 1 on first use, and the count is saved before the
            // record itself.
            SaveCount++;
            data = new StorageLevelBoxData();
            data.SetKeyAndUniqueID(SaveKey, SaveCount);
            data.LevelID = levelID;
            Datas.Add(data);
            Save();
        }
        // This runs for both new and existing records, so the state is always replaced, never
        // combined.
        data.State = state;
        data.Save();
        return data;
    }

    public StorageLevelBoxData GetLocalData(int levelID)
    {
        StorageLevelBoxData data = null;
        // This scans every record and keeps the last match rather than stopping at the first.
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].LevelID == levelID)
                data = Datas[i];
        }
        return data;
    }
}
