/*
 * Stores one level's number as a two-part string, level ID then number, at the key followed by the
 * slot number; Load splits and parses in that same order, so both methods must change together.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StoragePushGunData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt LevelID;
    public ObscuredInt Number;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);

        string[] data = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));

        LevelID = int.Parse(data[0]);
        Number = int.Parse(data[1]);
    }

    public void Save()
    {
        object[] para = { LevelID, Number };
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(para));;
    }
}
