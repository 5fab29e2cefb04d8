using System;
using SimpleSQL;

/// <summary>
/// 剧情对话表。
/// </summary>
public class Story : ICloneable,ITable
{
	public static string tableName="Story";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public string pic { get; set; }

	public string content { get; set; }


	/// <summary>
	/// Shallow copy; the int and string fields leave nothing shared to mutate.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
