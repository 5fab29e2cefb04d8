using System;
using SimpleSQL;

/// <summary>
/// 道具使用表。
/// </summary>
public class ItemsUse : ICloneable,ITable
{
	public static string tableName="ItemsUse";

	[PrimaryKey]
	public int id { get; set; }


	/// <summary>
	/// The only field is an int id, so the clone is an independent copy.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
