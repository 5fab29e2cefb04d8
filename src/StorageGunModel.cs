using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

/// <summary>
/// 玩家拥有的枪：每把枪一条记录，记录的编号即枪的 UniqueID。
/// </summary>
public class StorageGunModel : StorageModel
{
    public ObscuredInt SaveCount;
    public List<StorageGunData> Datas = new List<StorageGunData>();

    /// <summary>
    /// Records sit under SaveKey plus an index from 1 to SaveCount. The count itself is stored
    /// under SaveKey.
    /// </summary>
    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);
        for (int i = 0; i < SaveCount; i++)
        {
            StorageGunData data = new StorageGunData();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        // This writes Datas.Count, which equals SaveCount as long as records are only appended.
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }

    /// <summary>
    /// 总是追加一条未装备的新记录
    /// </summary>
    public StorageGunData AddLocalData(int weaponID, int level, int quality, int qualityGrade)
    {
        // SaveCount is incremented first, so UniqueIDs start at 1 and match the stored count.
        SaveCount++;
        StorageGunData data = new StorageGunData();
        data.SetKeyAndUniqueID(SaveKey, SaveCount);
        data.WeaponID = weaponID;
        data.Level = level;
        data.Quality = quality;
        data.QualityGrade = qualityGrade;
        data.State = false;
        // The record is written before the count, so the stored count never covers an unwritten
        // record.
        data.Save();
        Datas.Add(data);
        Save();
        return data;
    }

    /// <summary>
    /// 设置是否装备
    /// </summary>
    public void SetLocalData(int uniqueID, bool state)
    {
        StorageGunData data = GetLocalData(uniqueID);
        if (data != null)
        {
            data.State = state;
            data.Save();
        }
    }

    public void SetLocalData(int uniqueID, int level, int quality, int qualityGrade)
    {
        StorageGunData data = GetLocalData(uniqueID);
        if (data != null)
        {
            data.Level = level;
            data.Quality = quality;
            data.QualityGrade = qualityGrade;
            data.Save();
        }
    }

    public StorageGunData GetLocalData(int uniqueID)
    {
        for (int i = 0; i < Datas.Count; i++)
        {
            if (Datas[i].UniqueID == uniqueID)
            {
                return Datas[i];
            }
        }
        return null;
    }
}
