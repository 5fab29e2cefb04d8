/*
 * Keeps a persistent list of reward records, each found by an activity id and a MoneyFly value
 * together and carrying a state number. Load reads the record count stored at the model key, then
 * each record from its numbered slot. SetLocalData updates the state of a matching record, or
 * appends a new one in the next slot and saves the new count before the record itself.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageActiveRewardModel : StorageModel
{
	public ObscuredInt SaveCount;
	public List<StorageActiveRewardData> Datas = new List<StorageActiveRewardData>();

	public enum EnmState
	{
		CAN_NOT_GET = 0,
		CAN_GET = 1,
		GET = 2,
	}

	public StorageActiveRewardModel()
    { }

	public override void Load(string key)
	{
		IsLoad = true;
		SaveKey = key;
		SaveCount = ObscuredPrefs.GetInt(SaveKey);

		for (int i = 0; i < SaveCount; i++)
        {
			StorageActiveRewardData data = new StorageActiveRewardData();
			data.Load(SaveKey, i + 1);
			Datas.Add(data);
		}
	}

	public override void Save()
	{
		ObscuredPrefs.SetInt(SaveKey, Datas.Count);
	}

	public void SetLocalData(ObscuredInt activeID, ObscuredInt moneyFly, ObscuredInt state)
	{
		StorageActiveRewardData data = GetLocalData(activeID, moneyFly);

		if (data == null)
		{
			// Incrementing SaveCount first gives the new record the next slot. With three records
			// stored, it goes to slot 4, and Save then writes a count of 4.
			SaveCount++;
			data = new StorageActiveRewardData();
			data.SetKeyAndUniqueID(SaveKey, SaveCount);
			data.ActiveID = activeID;
			data.MoneyFly = moneyFly;
			data.State = state;

			Datas.Add(data);
			Save();
		}
		else
		{
			data.State = state;
		}
		data.Save();
	}

	public StorageActiveRewardData GetLocalData(ObscuredInt activeID, ObscuredInt moneyFly)
    {
		StorageActiveRewardData data = null;
		for (int i = 0; i < Datas.Count; i++)
		{
			// Both values must match. The scan does not stop early, so a later match would replace
			// an earlier one.
			if (Datas[i].ActiveID == activeID && Datas[i].MoneyFly == moneyFly)
			{
				data = Datas[i];
			}
		}

		return data;
	}
}
