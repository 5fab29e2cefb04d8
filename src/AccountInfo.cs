using System;
using SimpleSQL;

/// <summary>
/// 初始账号表：第 1 行为新玩家的初始角色、货币与武器（weapon1 为 id*1000+品质*100+进阶）。
/// </summary>
public class AccountInfo : ICloneable,ITable
{
	public static string tableName="AccountInfo";

	[PrimaryKey]
	public int id { get; set; }

	public int heroId { get; set; }

	public int diamond { get; set; }

	public int gold { get; set; }

	public int weapon1 { get; set; }

	public int aim { get; set; }

	public int unlockLevel { get; set; }

	public int guide { get; set; }


	public object Clone()
	{
		// Shallow copy; every field is an int, so the copy shares nothing with the original.
		return this.MemberwiseClone ();
	}

}
