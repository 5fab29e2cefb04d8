using System;
using SimpleSQL;

/// <summary>
/// 道具表：type 1 为可携带道具，2 为武器碎片（id 同武器）与时装（宽图），4 为材料。
/// </summary>
public class Items : ICloneable,ITable
{
	public static string tableName="Items";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public int type { get; set; }

	public string pic { get; set; }

	public string describe { get; set; }

	public int special { get; set; }

	public string get { get; set; }

	public string source { get; set; }

	public int equivalent { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints and immutable strings, so changing the clone never changes
	/// the original row.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
