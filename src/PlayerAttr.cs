using System;
using SimpleSQL;

/// <summary>
/// 角色表：talents 为三个天赋 mid，逗号分隔。
/// </summary>
public class PlayerAttr : ICloneable,ITable
{
	public static string tableName="PlayerAttr";

	[PrimaryKey]
	public int id { get; set; }

	public string heroName { get; set; }

	public int heroSex { get; set; }

	public int heroModel { get; set; }

	public string heroDescribe { get; set; }

	public string heroExtra { get; set; }

	public int heroCombat { get; set; }

	public int heroHp { get; set; }

	public int hpExtra { get; set; }

	public int heroDef { get; set; }

	public int defExtra { get; set; }

	public float runSpeed { get; set; }

	public float walkSpeed { get; set; }

	public int skillSeq { get; set; }

	/// <summary>
	/// This holds three talent mids separated by commas, kept as one string column.
	/// </summary>
	public string talents { get; set; }

	public string pic { get; set; }

	public string pic_pvp { get; set; }

	public string pic_dikuang { get; set; }

	public int goods_id { get; set; }


	/// <summary>
	/// This is a shallow copy, but every field is a value or an immutable string, so copies are
	/// independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
