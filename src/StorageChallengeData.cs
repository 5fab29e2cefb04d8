/*
 * Stores per-level challenge state (level id, date, times, bought times and difficulty) as one
 * delimited string under the owner key plus slot number.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageChallengeData
{

    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt LevelID;
    public ObscuredInt Date;
    public ObscuredInt Times;

    public ObscuredInt BuyTimes;

    public ObscuredInt Difficulty;


    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        // Fields are read by position, so the stored string needs all five values, in the same
        // order that Save writes them.
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        LevelID = int.Parse(datas[0]);
        Date = int.Parse(datas[1]);
        Times = int.Parse(datas[2]);
        BuyTimes = int.Parse(datas[3]);
        Difficulty = int.Parse(datas[4]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(LevelID, Date, Times, BuyTimes, Difficulty)
        );
    }
}
