using System;
using SimpleSQL;

/// <summary>
/// 枪王之王对手表：属性为随机区间；aiId 为 "下限;上限"，role 为 "模型:权重;..."。
/// </summary>
public class Master : ICloneable,ITable
{
	public static string tableName="Master";

	/// <summary>
	/// SimpleSQL maps properties to columns by name, so spellings like defenseDowm must match the
	/// table.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public float hpDown { get; set; }

	public float hpUp { get; set; }

	public float defenseDowm { get; set; }

	public float defenseUp { get; set; }

	public float lvDown { get; set; }

	public float lvUp { get; set; }

	public string aiId { get; set; }

	public string role { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
