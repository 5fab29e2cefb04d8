using System;
using SimpleSQL;

/// <summary>
/// 掉落表：五份按权重随机的掉落，第六份必掉。
/// </summary>
public class DropConfig : ICloneable,ITable
{
	public static string tableName="DropConfig";

	[PrimaryKey]
	public int id { get; set; }

	public int type1 { get; set; }

	public int id1 { get; set; }

	public int num1 { get; set; }

	public int weight1 { get; set; }

	public int type2 { get; set; }

	public int id2 { get; set; }

	public int num2 { get; set; }

	public int weight2 { get; set; }

	public int type3 { get; set; }

	public int id3 { get; set; }

	public int num3 { get; set; }

	public int weight3 { get; set; }

	public int type4 { get; set; }

	public int id4 { get; set; }

	public int num4 { get; set; }

	public int weight4 { get; set; }

	public int type5 { get; set; }

	public int id5 { get; set; }

	public int num5 { get; set; }

	public int weight5 { get; set; }

	/// <summary>
	/// Slot 6 has no weight column, unlike slots 1 to 5.
	/// </summary>
	public int type6 { get; set; }

	public int id6 { get; set; }

	public int num6 { get; set; }


	/// <summary>
	/// Shallow copy. All fields are ints, so changing the clone never changes the original row.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
