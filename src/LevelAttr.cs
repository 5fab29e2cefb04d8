using System;
using SimpleSQL;

/// <summary>
/// 关卡表：id 为关卡号，levelType 为玩法（LevelType），levelDataName 为关卡数据文件。
/// </summary>
public class LevelAttr : ICloneable,ITable
{
	public static string tableName="LevelAttr";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public int levelType { get; set; }

	public int difficultyId { get; set; }

	public int chapter { get; set; }

	public int id_sta { get; set; }

	public string levelDataName { get; set; }

	public int lifeTimeInS { get; set; }

	public int power { get; set; }

	public int nextLevel { get; set; }

	public int unlock1 { get; set; }

	public int unlock2 { get; set; }

	public int reward { get; set; }

	public int randomReward { get; set; }

	public float activityReward { get; set; }

	public int rewardGold { get; set; }

	public int rewardExp { get; set; }

	public int showGun { get; set; }

	public int guideIndex { get; set; }

	public string levelTrigger { get; set; }

	public string triggerID { get; set; }

	public string victoryCondition { get; set; }

	public string victoryParm1 { get; set; }

	public string victoryParm2 { get; set; }

	/// <summary>
	/// Each missionN and missionNParm pair builds one LevelMissionCondition. The id picks the
	/// condition type and the parm is its threshold.
	/// </summary>
	public int mission1 { get; set; }

	public int mission1Parm { get; set; }

	public string mission1explain { get; set; }

	public int mission2 { get; set; }

	public int mission2Parm { get; set; }

	public string mission2explain { get; set; }

	/// <summary>
	/// Mission 3 follows the same pairing as missions 1 and 2.
	/// </summary>
	public int mission3 { get; set; }

	public int mission3Parm { get; set; }

	public string mission3explain { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints, floats and immutable strings, so the clone is
	/// independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
