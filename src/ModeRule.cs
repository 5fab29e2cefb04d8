using System;
using SimpleSQL;

/// <summary>
/// 玩法规则表：id 为 LevelType，lock* 为 1 时禁用该类武器或道具。
/// </summary>
public class ModeRule : ICloneable,ITable
{
	public static string tableName="ModeRule";

	/// <summary>
	/// id equals the LevelType value this row configures, so the key follows that enum's numbering.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public string modeName { get; set; }

	public int unlockLevelID { get; set; }

	public int reward { get; set; }

	public int lockRegula { get; set; }

	public int lockGravity { get; set; }

	public int lockExperiment { get; set; }

	public int lockSnipe { get; set; }

	public int lockCure { get; set; }

	public int lockGrenades { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
