using System;
using SimpleSQL;

/// <summary>
/// 炮台 AI 表：attackTime、attackInterval 为逗号分隔的秒数。
/// </summary>
public class EnemyAi : ICloneable,ITable
{
	public static string tableName="EnemyAi";

	[PrimaryKey]
	public int id { get; set; }

	public float guardRange { get; set; }

	public float attackRange { get; set; }

	/// <summary>
	/// Kept as text holding several values, unlike the single float ranges above.
	/// </summary>
	public string attackTime { get; set; }

	public string attackInterval { get; set; }


	/// <summary>
	/// Shallow copy. The string fields are shared but immutable.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
