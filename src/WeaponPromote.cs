using System;
using SimpleSQL;

/// <summary>
/// 武器进阶表：id 为武器 id*100+进阶等级，为该等级 1 级时的属性、每级火力成长与升到下一阶的消耗（weaponQualityCostNum 为 Cost 行）。
/// </summary>
public class WeaponPromote : ICloneable,ITable
{
	public static string tableName="WeaponPromote";

	/// <summary>
	/// Example: weapon 12 at grade 3 has id 1203; a grade of 100 or more would run into the next
	/// weapon's ids.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// weaponId and qualityGrade repeat the two parts packed into id.
	/// </summary>
	public int weaponId { get; set; }

	public int qualityGrade { get; set; }

	public int firePower { get; set; }

	public int firePowerUp { get; set; }

	public int magazineSize { get; set; }

	public float crit { get; set; }

	public int fireRate { get; set; }

	public float reloadSpeed { get; set; }

	public float penetrate { get; set; }

	public float headshotDamage { get; set; }

	public float diffuseRatio { get; set; }

	public int buffId { get; set; }

	public int buffStepSize { get; set; }

	public int weaponQualityCostNum { get; set; }

	public int GoldCost { get; set; }

	public int DiamondCost { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
