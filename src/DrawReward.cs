using System;
using SimpleSQL;

/// <summary>
/// 抽奖奖池表：LibraryID 为奖池。
/// </summary>
public class DrawReward : ICloneable,ITable
{
	public static string tableName="DrawReward";

	[PrimaryKey]
	public int id { get; set; }

	public int LibraryID { get; set; }

	public int type { get; set; }

	public int typeid { get; set; }

	public int num { get; set; }

	public int weight { get; set; }


	/// <summary>
	/// Shallow copy. Every field is an int, so the clone is fully independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
