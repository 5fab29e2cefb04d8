using System;
using SimpleSQL;

/// <summary>
/// 天赋表：id 为天赋 mid*100+等级。
/// </summary>
public class TalentItem : ICloneable,ITable
{
	public static string tableName="TalentItem";

	/// <summary>
	/// By the id rule above, mid 12 at level 3 is id 1203; a level above 99 would collide with the
	/// next mid.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public int mid { get; set; }

	public int level { get; set; }

	public int unlockLv { get; set; }

	public int spcost { get; set; }

	public int upcost { get; set; }

	public int impactType { get; set; }

	public float impactValue { get; set; }

	public string pic { get; set; }

	public string des { get; set; }

	public string attr { get; set; }

	public string add { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
