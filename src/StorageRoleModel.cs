/*
 * Tracks a true/false state per role ID, with the role count at the save key and each role in
 * slots 1 to the count. AddLocalData always appends a new slot with state false and does not check
 * for an existing role ID. SetLocalData changes and saves the first matching role, and does
 * nothing when none match.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageRoleModel : StorageModel
{
    public ObscuredInt SaveCount;

    public List<StorageRoledata> Datas = new List<StorageRoledata>();

    public void SetLocalData(ObscuredInt roleID, ObscuredBool state)
    {
        for (int i = 0; i < Datas.Count; ++i)
        {
            if (Datas[i].RoleID == roleID)
            {
                Datas[i].State = state;
                Datas[i].Save();
                break;
            }
        }
    }

    public void AddLocalData(ObscuredInt roleID)
    {
        SaveCount++;
        StorageRoledata data = new StorageRoledata();
        data.SetKeyAndUniqueID(SaveKey, SaveCount);
        data.RoleID = roleID;
        data.State = false;
        data.Save();
        Datas.Add(data);
        Save();
    }

    public override void Load(string key)
    {
        IsLoad = true;
        SaveKey = key;
        SaveCount = ObscuredPrefs.GetInt(SaveKey);

        for (int i = 0; i < SaveCount; i++)
        {
            StorageRoledata data = new StorageRoledata();
            data.Load(SaveKey, i + 1);
            Datas.Add(data);
        }
    }

    public override void Save()
    {
        ObscuredPrefs.SetInt(SaveKey, Datas.Count);
    }
}
