using System;
using SimpleSQL;

/// <summary>
/// 通用配置表：id 见 CommonConfigLabel。
/// </summary>
public class CommonConfig : ICloneable,ITable
{
	public static string tableName="CommonConfig";

	[PrimaryKey]
	public int id { get; set; }

	public string param1 { get; set; }

	public string param2 { get; set; }


	public object Clone()
	{
		// Shallow copy; strings are immutable, so the copy shares nothing that can change.
		return this.MemberwiseClone ();
	}

}
