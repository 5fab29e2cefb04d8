/*
 * Stores a goods id and its purchase count as one delimited string under the owner key plus slot
 * number. Load parses the two fields by position, so their order in Save must stay the same.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageBuyGoodsData
{

	public ObscuredString Key { get; private set; }
	public ObscuredInt UniqueID { get; private set; }

	public ObscuredInt GoodsID;
	public ObscuredInt BuyCount;

	public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID)
	{
		UniqueID = uniqueID;
		Key = key;
	}

	public void Load(ObscuredString key, ObscuredInt uniqueID)
	{
		SetKeyAndUniqueID(key, uniqueID);
		string[] datas = LocalStorageHelper.StringToArray(ObscuredPrefs.GetString(Key + UniqueID.ToString()));
		GoodsID = int.Parse(datas[0]);
		BuyCount = int.Parse(datas[1]);
	}

	public void Save()
	{
		ObscuredPrefs.SetString(Key + UniqueID.ToString(),
			LocalStorageHelper.ArrayToString(GoodsID, BuyCount)
		);
	}
}
