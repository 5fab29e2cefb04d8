using System;
using SimpleSQL;

/// <summary>
/// 武器升级表：id 为当前等级，cost 为升到下一级的金币。
/// </summary>
public class WeaponLvupCost : ICloneable,ITable
{
	public static string tableName="WeaponLvupCost";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// Example: the row with id 5 holds the gold for going from level 5 to 6.
	/// </summary>
	public int cost { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
