/*
 * Stores one guide entry, an id with an integer value, as a delimited string under the owner key
 * plus slot number. Load reads both fields back by position.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class StorageGuideData
{

    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt ID;
    public ObscuredInt Value;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        ID = int.Parse(datas[0]);
        Value = int.Parse(datas[1]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(ID, Value)
        );
    }
}
