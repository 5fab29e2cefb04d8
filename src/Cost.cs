using System;
using SimpleSQL;

/// <summary>
/// 消耗表：最多五份物品，第 n 份为 typen（GoodsFactory.Types）、idn、numn。
/// </summary>
public class Cost : ICloneable,ITable
{
	public static string tableName="Cost";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// Every field here is an int, so the memberwise clone below shares nothing with the original
	/// row.
	/// </summary>
	public int totalNum { get; set; }

	public int type1 { get; set; }

	public int id1 { get; set; }

	public int num1 { get; set; }

	public int type2 { get; set; }

	public int id2 { get; set; }

	public int num2 { get; set; }

	public int type3 { get; set; }

	public int id3 { get; set; }

	public int num3 { get; set; }

	public int type4 { get; set; }

	public int id4 { get; set; }

	public int num4 { get; set; }

	public int type5 { get; set; }

	public int id5 { get; set; }

	public int num5 { get; set; }


	/// <summary>
	/// This is a shallow copy, which is enough because all the fields are value types.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
