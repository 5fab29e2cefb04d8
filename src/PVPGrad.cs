using System;
using SimpleSQL;

/// <summary>
/// 竞技段位表：积分在 pointDown 到 pointUp 之间（pointUp 为 -1 表示无上限）。
/// </summary>
public class PVPGrad : ICloneable,ITable
{
	public static string tableName="PVPGrad";

	[PrimaryKey]
	public int id { get; set; }

	public string gradName { get; set; }

	public string gradIcon { get; set; }

	public int pointDown { get; set; }

	public int pointUp { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
