using System;
using SimpleSQL;

/// <summary>
/// 夺宝模式刷怪表：按关卡 levelId 与波次 wave 刷出 enemy。
/// </summary>
public class LevelTreasure : ICloneable,ITable
{
	public static string tableName="LevelTreasure";

	[PrimaryKey]
	public int id { get; set; }

	public int levelId { get; set; }

	public int wave { get; set; }

	public int enemy { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
