using System;
using SimpleSQL;

/// <summary>
/// 装备表：按部位 type 与等级 level 查询，cost 为 Cost 行。
/// </summary>
public class EquipConfig : ICloneable,ITable
{
	public static string tableName="EquipConfig";

	[PrimaryKey]
	public int id { get; set; }

	public int equipID { get; set; }

	public int type { get; set; }

	public int level { get; set; }

	public int maxLevel { get; set; }

	public string name { get; set; }

	public string border { get; set; }

	public int upCost { get; set; }

	/// <summary>
	/// This holds a Cost row id. It is separate from upCost and DiamondCost.
	/// </summary>
	public int cost { get; set; }

	public int DiamondCost { get; set; }

	public int addHp { get; set; }

	public int addf { get; set; }

	public int addfight { get; set; }

	public float reloadspeed { get; set; }

	public float precision { get; set; }

	public int magazineSize { get; set; }

	public float speed { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints, floats and immutable strings, so the clone is
	/// independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
