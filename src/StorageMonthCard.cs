/*
 * Stores month card purchase flags and claim times per key in ObscuredPrefs. It does this through
 * one shared record object, which GetData points at a new key and reloads before each read or
 * write. Because that object is reused, a record returned by one call is overwritten by the next
 * call.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class StorageMonthCard : StorageModel
{
	private StorageMonthCardRecordData data;

	public StorageMonthCard()
	{
		this.data = new StorageMonthCardRecordData();
	}

	public StorageMonthCardRecordData GetData(string key)
	{
		// Prefixing with SaveKey keeps records under different storage keys apart.
		this.data.key = this.SaveKey + key;
		this.data.Load();
		return this.data;
	}

	public bool IsBuy(string key)
	{
		StorageMonthCardRecordData storageMonthCardRecordData = this.GetData(key);
		return storageMonthCardRecordData.m_Isbuy;
	}

	public void Buy(string key)
	{
		this.GetData(key);
		this.data.m_Isbuy = true;
		this.data.Save();
	}

	public DateTime GetUpReceive(string key)
	{
		return this.GetData(key).m_ReceiveTime;
	}

	public void Receive(string key, DateTime curTime)
	{
		this.GetData(key);
		this.data.m_ReceiveTime = curTime;
		this.data.Save();
	}

    public override void Load(string key)
    {
        this.IsLoad = true;
        this.SaveKey = key;
        this.SaveValue = ObscuredPrefs.GetString(this.SaveKey);
    }

    public override void Save()
    {
        ObscuredPrefs.SetString(this.SaveKey, this.SaveValue);
    }
}
