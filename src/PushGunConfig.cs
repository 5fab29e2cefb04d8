using System;
using SimpleSQL;

/// <summary>
/// 推荐武器表：关卡 level 推送武器 gunid。
/// </summary>
public class PushGunConfig : ICloneable,ITable
{
	public static string tableName="PushGunConfig";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// Each row pairs one level with one gun, and level is not the row key.
	/// </summary>
	public int level { get; set; }

	public int gunid { get; set; }

	public string icon { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
