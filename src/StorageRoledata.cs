/*
 * Holds one role's ID and flag, stored as a two-part string at the key followed by the slot
 * number; Load parses the ID with int.Parse and the flag with bool.Parse, in the order Save writes
 * them.
 */
using CodeStage.AntiCheat.ObscuredTypes;
public class StorageRoledata
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt RoleID;
    public ObscuredBool State;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);

        string[] data = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));

        RoleID = int.Parse(data[0]);
        State = bool.Parse(data[1]);
    }

    public void Save()
    {
        object[] para = { RoleID, State };
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(para)); ;
    }
}
