using System;
using SimpleSQL;

/// <summary>
/// 模型资源表：id 为模型号。
/// </summary>
public class ModelRes : ICloneable,ITable
{
	public static string tableName="ModelRes";

	/// <summary>
	/// This is the model number that other tables use to point at this row.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public string resPath { get; set; }

	public string pic_pvp { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
