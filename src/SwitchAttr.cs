using System;
using SimpleSQL;

/// <summary>
/// 机关表：notifyManner 为 NotifyType 名，param1、param2 由各机关自行解析。
/// </summary>
public class SwitchAttr : ICloneable,ITable
{
	public static string tableName="SwitchAttr";

	[PrimaryKey]
	public int id { get; set; }

	public string model { get; set; }

	public int active { get; set; }

	public int notifyId { get; set; }

	public string notifyManner { get; set; }

	public string param1 { get; set; }

	public string param2 { get; set; }


	/// <summary>
	/// Shallow copy; with only int and string fields, edits to the copy never reach the source row.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
