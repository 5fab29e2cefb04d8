/*
 * Uses the same record layout and key scheme as StorageActiveMoneyData, but holds an integer
 * MoneyFly and a State field instead of a join count. Load reads ActiveID, MoneyFly and State from
 * the first three '&' fields, in the order Save writes them.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageActiveRewardData
{
    public ObscuredInt ActiveID;

    public ObscuredInt MoneyFly;

    public ObscuredInt State;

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

    /// <summary>
    /// Load also calls this, and Save needs Key and UniqueID set before it can build its prefs key.
    /// </summary>
    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        this.UniqueID = uniqueID;
        this.Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        this.SetKeyAndUniqueID(key, uniqueID);
        string[] array = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(this.Key + this.UniqueID.ToString()));
        this.ActiveID = int.Parse(array[0]);
        this.MoneyFly = int.Parse(array[1]);
        this.State = int.Parse(array[2]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(this.Key + this.UniqueID.ToString(), LocalStorageHelper.ArrayToString(new object[]
        {
            this.ActiveID,
            this.MoneyFly,
            this.State
        }));
    }
}
