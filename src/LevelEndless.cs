using System;
using SimpleSQL;

/// <summary>
/// 无尽模式刷怪表：按关卡 levelId 与波次 wave、轮次 round 刷出 enemy（逗号分隔）。
/// </summary>
public class LevelEndless : ICloneable,ITable
{
	public static string tableName="LevelEndless";

	[PrimaryKey]
	public int id { get; set; }

	public int levelId { get; set; }

	public int wave { get; set; }

	public int round { get; set; }

	public int enemyNumber { get; set; }

	/// <summary>
	/// Kept as text holding several entries, unlike enemyNumber.
	/// </summary>
	public string enemy { get; set; }

	public int birthPoint { get; set; }

	public float spawnDelay { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints, floats and an immutable string.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
