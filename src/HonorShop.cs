using System;
using SimpleSQL;

/// <summary>
/// 荣誉商店表：goodsType 1 为枪械图标。
/// </summary>
public class HonorShop : ICloneable,ITable
{
	public static string tableName="HonorShop";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public int goodsType { get; set; }

	public string pic { get; set; }

	public string objectFrame { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints and immutable strings, so the clone is independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
