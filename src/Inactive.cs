using System;
using SimpleSQL;

/// <summary>
/// 活跃度宝箱表：活跃度达到 inactive 可领取 rewardId。
/// </summary>
public class Inactive : ICloneable,ITable
{
	public static string tableName="Inactive";

	[PrimaryKey]
	public int id { get; set; }

	public int inactive { get; set; }

	public int rewardId { get; set; }


	/// <summary>
	/// Shallow copy. Both fields are ints, so the clone is independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
