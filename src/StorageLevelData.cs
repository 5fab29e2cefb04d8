using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One level's progress: state -1 locked, 0 unlocked, 1 or more cleared, and the three star
/// missions (1 done, 0 not), stored as one string under Key plus UniqueID.
/// </summary>
public class StorageLevelData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt levelID;
    public ObscuredInt levelState;
    public ObscuredInt taskID1;
    public ObscuredInt taskID2;
    public ObscuredInt taskID3;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        // Field order must match Save.
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        levelID = int.Parse(datas[0]);
        levelState = int.Parse(datas[1]);
        taskID1 = int.Parse(datas[2]);
        taskID2 = int.Parse(datas[3]);
        taskID3 = int.Parse(datas[4]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(levelID, levelState, taskID1, taskID2, taskID3));
    }
}
