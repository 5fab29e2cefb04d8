using System;
using SimpleSQL;

/// <summary>
/// 竞技匹配表：玩家积分在 pointDowm 到 pointUp 时机器人的属性区间；aiId、gun、roleBandit、rolePolice 为逗号分隔的候选。
/// </summary>
public class PVPMate : ICloneable,ITable
{
	public static string tableName="PVPMate";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// Column names are matched exactly, so the Dowm spellings here must stay as they are.
	/// </summary>
	public int pointDowm { get; set; }

	public int pointUp { get; set; }

	public int pointDownAi { get; set; }

	public int pointUpAi { get; set; }

	public int hpDown { get; set; }

	public int hpUp { get; set; }

	public int damageDowm { get; set; }

	public int damageUp { get; set; }

	public int lvDowm { get; set; }

	public int lvUp { get; set; }

	/// <summary>
	/// These four fields are comma-separated lists kept as strings and split by their readers.
	/// </summary>
	public string aiId { get; set; }

	public string gun { get; set; }

	public string roleBandit { get; set; }

	public string rolePolice { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
