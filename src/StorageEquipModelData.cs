/*
 * Stores an equipment type and level as one delimited string under the owner key plus slot number.
 * Load reads both values by position, so it relies on the order Save writes.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class StorageEquipModelData
{

    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt type;
    public ObscuredInt level;

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        type = int.Parse(datas[0]);
        level = int.Parse(datas[1]);
    }

    public void Save()
    {
		ObscuredPrefs.SetString(Key + UniqueID.ToString(),
			LocalStorageHelper.ArrayToString(type, level)
        );
    }
}
