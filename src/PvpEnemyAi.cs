using System;
using SimpleSQL;

/// <summary>
/// 竞技机器人 AI 表：视野与射程。
/// </summary>
public class PvpEnemyAi : ICloneable,ITable
{
	public static string tableName="PvpEnemyAi";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// This is matched to its column by name, like every property of this table.
	/// </summary>
	public float guardRange { get; set; }

	public float attackRange { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
