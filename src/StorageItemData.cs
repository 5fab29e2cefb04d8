using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One item's count, stored as "ItemID, Number" under Key plus UniqueID.
/// </summary>
public class StorageItemData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt ItemID;
    public ObscuredInt Number;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        // Load expects at least two fields, item id then count. int.Parse throws if either is
        // malformed.
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        ItemID = int.Parse(datas[0]);
        Number = int.Parse(datas[1]);
    }

    public void Save()
    {
        // The fields are written in the order Load reads them back: ItemID first, Number second.
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(ItemID, Number));
    }
}
