using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// Progress of every unlocked level, one record per level at 1-based indices under SaveKey.
/// </summary>
public class StorageLevelModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageLevelData> Datas = new List<StorageLevelData>();

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageLevelData data = new StorageLevelData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// Stores a new record under the next index.
    /// </summary>
    public void AddLocalData(StorageLevelData data)
    {
        SaveCount++;
        data.SetKeyAndUniqueID(SaveKey, SaveCount);
        Datas.Add(data);
        Save();
        data.Save();
    }

    public StorageLevelData GetLocalData(int levelID)
    {
        StorageLevelData data = null;
        for (int i = 0; i < Datas.Count; i++)
        {
            // Duplicate levels resolve to the last one.
            if (Datas[i].levelID == levelID)
                data = Datas[i];
        }
        return data;
    }
}
