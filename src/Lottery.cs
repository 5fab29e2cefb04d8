using System;
using SimpleSQL;

/// <summary>
/// 夺宝抽奖表：按卡池 activeType 查询，次数达到 limit 后可抽中。
/// </summary>
public class Lottery : ICloneable,ITable
{
	public static string tableName="Lottery";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// Rows are looked up by this pool value, so several rows may share one activeType.
	/// </summary>
	public int activeType { get; set; }

	public int activeTab { get; set; }

	public int rewardId { get; set; }

	public int boxtype { get; set; }

	public int icon { get; set; }

	public int weight { get; set; }

	public int limit { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
