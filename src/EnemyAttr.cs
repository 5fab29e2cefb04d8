using System;
using SimpleSQL;

/// <summary>
/// 敌人表：weaponIds 为逗号分隔的武器 id*1000+等级。
/// </summary>
public class EnemyAttr : ICloneable,ITable
{
	public static string tableName="EnemyAttr";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public int type { get; set; }

	public int modelId { get; set; }

	public int level { get; set; }

	public int hp { get; set; }

	public int attack { get; set; }

	public int defense { get; set; }

	public int hitProbability { get; set; }

	public float runSpeed { get; set; }

	public float walkSpeed { get; set; }

	/// <summary>
	/// Each entry joins id and level: weapon 12 at level 3 is 12003. Levels must stay below 1000,
	/// or they run into the next id.
	/// </summary>
	public string weaponIds { get; set; }

	public int aiId { get; set; }

	public int skillSeq { get; set; }

	public int itemId { get; set; }

	public int itemPower { get; set; }

	public int itemIntervalTime { get; set; }

	public int dropId { get; set; }

	public int dropBlessId { get; set; }

	public int points { get; set; }

	public int boss { get; set; }

	public string pic { get; set; }


	/// <summary>
	/// Shallow copy. The string fields are shared but immutable, so the clone stays independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
