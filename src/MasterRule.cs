using System;
using SimpleSQL;

/// <summary>
/// 枪王之王规则表：击杀数达到 killNum 时换用 weaponId（分号分隔）之一，drop 为掉落。
/// </summary>
public class MasterRule : ICloneable,ITable
{
	public static string tableName="MasterRule";

	[PrimaryKey]
	public int id { get; set; }

	public int killNum { get; set; }

	/// <summary>
	/// This holds several ids separated by semicolons, so it is a string column.
	/// </summary>
	public string weaponId { get; set; }

	public int drop { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
