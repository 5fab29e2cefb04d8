using System;
using SimpleSQL;

/// <summary>
/// 敌方武器属性表：id 为武器 id*1000+等级。
/// </summary>
public class WeaponDataEnemy : ICloneable,ITable
{
	public static string tableName="WeaponDataEnemy";

	/// <summary>
	/// Example: weapon 12 at level 3 has id 12003; a level of 1000 or more would run into the next
	/// weapon's ids.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public int firePower { get; set; }

	public int magazineSize { get; set; }

	public float crit { get; set; }

	public int fireRate { get; set; }

	public float reloadSpeed { get; set; }

	public float penetrate { get; set; }

	public float headshotDamage { get; set; }

	public float diffuseRatio { get; set; }

	public int buffId { get; set; }

	public int buffStepSize { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
