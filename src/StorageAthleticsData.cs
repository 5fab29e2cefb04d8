/*
 * Holds one set of combat statistics for a single match type and stores it as one delimited string
 * under the owner key plus the record's slot number. Load parses the fields by position, so the
 * order written in Save must match the indices Load reads.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class StorageAthleticsData {

	public ObscuredString Key { get; private set; }
	public ObscuredInt UniqueID { get; private set; }

	public ObscuredInt MatchType;
	public ObscuredInt TotalKill;
	public ObscuredInt TotalVictory;
	public ObscuredInt TotalDefeat;
	public ObscuredInt TotalBattle;
	public ObscuredInt TotalMVP;
	public ObscuredInt Score;
	public ObscuredInt HistoryHighestScore;

	public void SetKeyAndUniqueID(ObscuredString key, ObscuredInt uniqueID) {
		UniqueID = uniqueID;
		Key = key;
	}

	public void Load (ObscuredString key, ObscuredInt uniqueID) {
		SetKeyAndUniqueID (key, uniqueID);
		string[] datas = LocalStorageHelper.StringToArray (ObscuredPrefs.GetString (Key + UniqueID.ToString ()));
		MatchType = int.Parse(datas[0]);
		TotalKill = int.Parse(datas[1]);
		TotalVictory = int.Parse(datas[2]);
		TotalDefeat = int.Parse(datas[3]);
		TotalBattle = int.Parse(datas[4]);
		TotalMVP = int.Parse(datas[5]);
		Score = int.Parse(datas[6]);
		// A string written with only seven fields loads with a zero highest score instead of
		// failing on a missing index.
		HistoryHighestScore =  datas.Length > 7 ? int.Parse (datas [7]) : 0;
	}

	public void Save() {
		ObscuredPrefs.SetString (Key + UniqueID.ToString (), LocalStorageHelper.ArrayToString (MatchType, TotalKill, TotalVictory, TotalDefeat, TotalBattle, TotalMVP, Score, HistoryHighestScore));
	}

}
