/*
 * Stores one activity's money total and join count as a single '&'-joined string. The prefs key is
 * the owner's key with the unique id appended, such as "TFire_ActiveCostMoney" with id 2 giving
 * "TFire_ActiveCostMoney2".
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageActiveMoneyData
{
    public ObscuredInt ActiveID;

    public ObscuredFloat MoneyFly;

    public ObscuredInt JoinNum;

    public ObscuredString Key
    {
        get;
        private set;
    }

    public ObscuredInt UniqueID
    {
        get;
        private set;
    }

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        this.UniqueID = uniqueID;
        this.Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        this.SetKeyAndUniqueID(key, uniqueID);
        // Expects three fields in the order Save writes them: ActiveID, MoneyFly, JoinNum. Fewer
        // fields throw IndexOutOfRangeException.
        string[] array = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(this.Key + this.UniqueID.ToString()));
        this.ActiveID = int.Parse(array[0]);
        this.MoneyFly = float.Parse(array[1]);
        this.JoinNum = int.Parse(array[2]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(this.Key + this.UniqueID.ToString(), LocalStorageHelper.ArrayToString(new object[]
        {
            this.ActiveID,
            this.MoneyFly,
            this.JoinNum
        }));
    }
}
