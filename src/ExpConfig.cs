using System;
using SimpleSQL;

/// <summary>
/// 玩家等级表：id 为等级，exp 为升到下一级所需经验。
/// </summary>
public class ExpConfig : ICloneable,ITable
{
	public static string tableName="ExpConfig";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// This is a per-level amount: row 5 holds the exp needed to go from level 5 to 6.
	/// </summary>
	public int exp { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
