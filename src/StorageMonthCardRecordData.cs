/*
 * Holds one month card record and reads or writes its purchase flag and last claim time in
 * ObscuredPrefs, under the key plus a fixed suffix.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class StorageMonthCardRecordData
{
    public string key = "StorageMonthCardRecordData";

    public ObscuredBool m_Isbuy = false;

    public DateTime m_ReceiveTime = new DateTime(1970, 1, 1);

    public StorageMonthCardRecordData()
	{
	}

	public void Load()
    {
        m_Isbuy = (ObscuredBool)ObscuredPrefs.GetBool(key + "isbuy");
        // The time is stored as culture-formatted text; a missing entry falls back to the default
        // time.
        m_ReceiveTime = Convert.ToDateTime(ObscuredPrefs.GetString(key + "ReceiveTime", new DateTime(1970, 1, 1).ToString()));
    }

	public void Save()
    {
        ObscuredPrefs.SetBool(key + "isbuy", m_Isbuy);
        ObscuredPrefs.SetString(key + "ReceiveTime", m_ReceiveTime.ToString());
    }
}
