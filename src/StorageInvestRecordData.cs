using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One investment: the event, the diamonds invested and the diamonds returned.
/// </summary>
public class StorageInvestRecordData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt ActiveID;
    public ObscuredInt MoneyCost;
    public ObscuredInt MoneyGet;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        // The key is Key plus UniqueID, so key "K" with id 3 reads "K3". The value must hold three
        // fields.
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        // int.Parse throws on a missing or malformed stored field.
        ActiveID = int.Parse(datas[0]);
        MoneyCost = int.Parse(datas[1]);
        MoneyGet = int.Parse(datas[2]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(ActiveID, MoneyCost, MoneyGet));
    }
}
