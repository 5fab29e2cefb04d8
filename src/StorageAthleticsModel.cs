/*
 * Manages the statistic records, one per match type, and each record's slot number equals its
 * match type. When no count is stored, Load creates records for the first two modes and saves the
 * count. Otherwise Load reads slots 1 up to the stored count. GetLocalData creates missing modes
 * on demand.
 */
using System. Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
public class StorageAthleticsModel : StorageModel {
	
	public enum AthleticsMode{
		ScoreMode = 1,
		TeamMode = 2,
		MeleeMode = 3,
		GunKing = 4,
		Count = 5,
	}

	public ObscuredInt SaveCount;
	public List<StorageAthleticsData> Datas = new List<StorageAthleticsData>();

	public StorageAthleticsModel() {
	}

	/// <summary>
	/// Using the match type as the slot number keeps slots aligned with Load, which reads slots 1,
	/// 2 and so on in order. The new record is written at once.
	/// </summary>
	private StorageAthleticsData CreateLocalData(ObscuredInt matchType){
		StorageAthleticsData data = new StorageAthleticsData ();
		data.SetKeyAndUniqueID(SaveKey, matchType);
		data.MatchType = matchType;
		data.TotalKill = 0;
		data.TotalVictory = 0;
		data.TotalDefeat = 0;
		data.TotalBattle = 0;
		data.TotalMVP = 0;
		data.Score = 0;
		data.HistoryHighestScore = 0;   // 新增字段自动默认为0
		data.Save ();
		return data;
	}

	public override void Load(string key) {
		IsLoad = true;
		Datas.Clear ();
		SaveKey = key;
		SaveCount = ObscuredPrefs.GetInt (SaveKey);
		if (SaveCount <= 0) {
			Datas.Add (CreateLocalData ((ObscuredInt)(int)AthleticsMode.ScoreMode));
			Datas.Add (CreateLocalData ((ObscuredInt)(int)AthleticsMode.TeamMode));
			Save ();
		} else {
			for (int i = 0; i < SaveCount; i ++) {
				StorageAthleticsData data = new StorageAthleticsData ();
				data.Load (SaveKey, i + 1);
				Datas.Add (data);
			}
		}

	}

	public override void Save() {
			ObscuredPrefs.SetInt (SaveKey, Datas.Count);
	}

    public StorageAthleticsData GetLocalData(AthleticsMode modeType){
		StorageAthleticsData data = null;

		for (int i = 0; i < Datas.Count; i ++) {
			if (Datas [i].MatchType == (ObscuredInt)(int)modeType) {
				data = Datas [i];
			}
		}

		if (data == null) {
			// Creates every mode after those already held, up to but not including Count. With two
			// records and MeleeMode requested, modes 3 and 4 are created and mode 3 is returned. A
			// mode outside that range, such as Count itself, still returns null.
			for (int i = Datas.Count + 1; i < (int)AthleticsMode.Count; i++) {
				StorageAthleticsData newData = CreateLocalData ((ObscuredInt)i) ;
				Datas.Add (newData);
				if (i == (int)modeType)
					data = newData;
			}
			Save ();
		}

		return data;
	}

}
