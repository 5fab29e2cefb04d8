/*
 * Holds one sign entry, a time value and a state, stored as one two-part string at the key
 * followed by the slot number; Load parses the parts back in the order Save writes them, time
 * first.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StoragePushSignData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredLong TimeNow;
    public ObscuredInt State;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);

        string[] data = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));

        TimeNow = long.Parse(data[0]);
        State = int.Parse(data[1]);
    
}

    public void Save()
    {
        object[] para = { TimeNow, State };
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(para));
        ;
    }
}
