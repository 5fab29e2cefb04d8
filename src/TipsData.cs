using System;
using SimpleSQL;

/// <summary>
/// 提示表。
/// </summary>
public class TipsData : ICloneable,ITable
{
	public static string tableName="TipsData";

	[PrimaryKey]
	public int id { get; set; }


	/// <summary>
	/// Shallow copy; the only field is an int id.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
