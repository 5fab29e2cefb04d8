using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// The chapter box of one level: state 0 not reached, 1 taken, 2 ready to take, stored as one string
/// under Key plus UniqueID.
/// </summary>
public class StorageLevelBoxData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt LevelID;
    public ObscuredInt State;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        LevelID = int.Parse(datas[0]);
        State = int.Parse(datas[1]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(LevelID, State));
    }
}
