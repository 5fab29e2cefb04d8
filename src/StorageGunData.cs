/*
 * Stores one weapon's level, id, state flag, quality and quality grade as a delimited string under
 * the owner key plus slot number. Load parses the values back by position.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageGunData
{

    public ObscuredString Key { get; private set; }
    public ObscuredInt UniqueID { get; private set; }

    public ObscuredInt Level;
    public ObscuredInt WeaponID;
    public ObscuredBool State;
    public ObscuredInt Quality;    // 武器品阶
    public ObscuredInt QualityGrade;   // 品阶星级

    public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
    {
        UniqueID = uniqueID;
        Key = key;
    }

    public void Load(ObscuredString key, ObscuredInt uniqueID)
    {
        SetKeyAndUniqueID(key, uniqueID);
        string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
        Level = int.Parse(datas[0]);
        WeaponID = int.Parse(datas[1]);
        // bool.Parse accepts only true or false text, in any case, and throws on anything else.
        // The third stored field must hold the flag in that form.
        State = bool.Parse(datas[2]);
        Quality = int.Parse(datas[3]);
        QualityGrade = int.Parse(datas[4]);
    }

    public void Save()
    {
        ObscuredPrefs.SetString(Key + UniqueID.ToString(),
            LocalStorageHelper.ArrayToString(Level, WeaponID, State,Quality, QualityGrade)
        );
    }
}
