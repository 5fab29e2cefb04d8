using System;
using SimpleSQL;

/// <summary>
/// 任务表：missionMainType 为任务大类（TaskType），missionComplete 为计数的游戏变量（GameVarType）。
/// </summary>
public class MissionConfig : ICloneable,ITable
{
	public static string tableName="MissionConfig";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// This stores TaskType as an int, so renumbering that enum changes what existing rows mean.
	/// </summary>
	public int missionMainType { get; set; }

	public int missionType { get; set; }

	/// <summary>
	/// This stores a GameVarType value as an int in the same way.
	/// </summary>
	public int missionComplete { get; set; }

	public int missionCompleteNum { get; set; }

	public string missionDescribe { get; set; }

	public int rewardId { get; set; }

	public int inactive { get; set; }

	public int preid { get; set; }

	public int initState { get; set; }

	public int levelcondition { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
