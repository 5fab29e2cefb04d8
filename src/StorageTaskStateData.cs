/*
 * One task state stored as an encoded array under the prefs key formed by Key followed by the
 * unique ID.
 */
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageTaskStateData
{
    public ObscuredInt TaskID;
    //状态 - 领取完毕：-1 / 完成未领取：1 / 未完成：0
    public ObscuredInt TaskSate;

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
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        // Element 0 is the task id and element 1 the state; int.Parse throws if stored data is
        // missing or malformed.
        var str = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        TaskID = int.Parse(str[0]);
        TaskSate = int.Parse(str[1]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
                    LocalStorageHelper.ArrayToString(TaskID, TaskSate));
    }
}
