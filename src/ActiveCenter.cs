using System;
using SimpleSQL;

/// <summary>
/// 活动中心表。
/// </summary>
public class ActiveCenter : ICloneable,ITable
{
	public static string tableName="ActiveCenter";

	[PrimaryKey]
	public int id { get; set; }


	public object Clone()
	{
		// Shallow copy; with only an int key the copy is fully independent.
		return this.MemberwiseClone ();
	}

}
