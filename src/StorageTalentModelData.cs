/*
 * Holds one talent entry of three integers, mid, level and roleID, saved as one string at the key
 * followed by the slot number; Load reads the parts back in that same order, so any new field must
 * go into both methods at the same position.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageTalentModelData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt mid;
    public ObscuredInt level;
    public ObscuredInt roleID;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);

        string[] data = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));

        mid = int.Parse(data[0]);
        level = int.Parse(data[1]);
        roleID = int.Parse(data[2]);
    }

    public void Save()
    {
        object[] para = { mid, level, roleID };
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(para));;
    }
}
