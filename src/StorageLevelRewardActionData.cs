using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// One event record: its state, the reward it gave and, per mission, the state, phone upload and
/// completion count. Stored as "ID, State, RewardID, GoodType, count, ids..., states..., phones...,
/// completions..." under Key plus UniqueID.
/// </summary>
public class StorageLevelRewardActionData
{
    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt ID;
    public ObscuredInt State;
    public ObscuredInt RewardID;
    public ObscuredInt GoodType;
    public ObscuredInt[] MissionIDs = new ObscuredInt[0];
    public ObscuredInt[] MissionStates = new ObscuredInt[0];
    public ObscuredInt[] MissionPhone = new ObscuredInt[0];
    public ObscuredInt[] MissionComplate = new ObscuredInt[0];

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    /// <summary>
    /// Reads the layout that Save writes. With count 2 there are 13 fields: mission IDs at 5-6,
    /// states at 7-8, phones at 9-10 and completions at 11-12. Every field must parse as an int, or
    /// int.Parse throws.
    /// </summary>
    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        ID = int.Parse(datas[0]);
        State = int.Parse(datas[1]);
        RewardID = int.Parse(datas[2]);
        GoodType = int.Parse(datas[3]);
        int count = int.Parse(datas[4]);
        MissionIDs = new ObscuredInt[count];
        MissionStates = new ObscuredInt[count];
        MissionPhone = new ObscuredInt[count];
        MissionComplate = new ObscuredInt[count];
        for (int i = 0; i < count; i++)
        {
            MissionIDs[i] = int.Parse(datas[5 + i]);
            MissionStates[i] = int.Parse(datas[5 + count + i]);
            MissionPhone[i] = int.Parse(datas[5 + count * 2 + i]);
            MissionComplate[i] = int.Parse(datas[5 + count * 3 + i]);
        }
    }

    public void Save()
    {
        // The count comes from MissionIDs alone, so the other three arrays must hold at least as
        // many entries or the loop throws.
        int count = MissionIDs.Length;
        object[] values = new object[5 + count * 4];
        values[0] = ID;
        values[1] = State;
        values[2] = RewardID;
        values[3] = GoodType;
        values[4] = count;
        for (int i = 0; i < count; i++)
        {
            values[5 + i] = MissionIDs[i];
            values[5 + count + i] = MissionStates[i];
            values[5 + count * 2 + i] = MissionPhone[i];
            values[5 + count * 3 + i] = MissionComplate[i];
        }
        // The prefs key is Key followed by UniqueID, the same key Load reads, so SetKeyAndUniqueID
        // or Load must run first.
        ObscuredPrefs.SetString(Key + UniqueID.ToString(), LocalStorageHelper.ArrayToString(values));
    }
}
