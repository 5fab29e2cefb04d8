/*
 * Holds one gift record and stores it as a single string at the key followed by its slot number.
 * The string packs GiftID, Time and NextDelay in that order, and Load parses them back in the same
 * order.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageNewGiftData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt GiftID;
    public ObscuredLong Time;
    public ObscuredInt NextDelay;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);

        string[] data = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));

        GiftID = int.Parse(data[0]);
        Time = long.Parse(data[1]);
        NextDelay = int.Parse(data[2]);
    }

    public void Save()
    {
        object[] para = { GiftID, Time, NextDelay };
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(para));;
    }
}
