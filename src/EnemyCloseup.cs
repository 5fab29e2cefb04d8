using System;
using SimpleSQL;

/// <summary>
/// 敌人特写表：type 为镜头类别（human、tanke、turret）。
/// </summary>
public class EnemyCloseup : ICloneable,ITable
{
	public static string tableName="EnemyCloseup";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public string enemyDesc { get; set; }

	public string type { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints and immutable strings, so the clone is independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
