using System;
using SimpleSQL;

/// <summary>
/// 武器配置表：武器的基础信息、模型与射击参数；weaponPieces 为合成用的 Cost 行。
/// </summary>
public class WeaponConfig : ICloneable,ITable
{
	public static string tableName="WeaponConfig";

	[PrimaryKey]
	public int id { get; set; }

	public string weaponName { get; set; }

	/// <summary>
	/// Holds a WEAPON_TYPE number, so it is 1 to 4 for the known kinds.
	/// </summary>
	public int weaponType { get; set; }

	public int weaponOrder { get; set; }

	public int weaponQuality { get; set; }

	public int attr { get; set; }

	public string weaponPic { get; set; }

	public string weaponModel { get; set; }

	public string weaponIntroduce { get; set; }

	public float uiCameraX { get; set; }

	public float uiCameraY { get; set; }

	public int projectileType { get; set; }

	public float precision { get; set; }

	public float maxAngleParam { get; set; }

	public float timesSpreadAgle { get; set; }

	public float retractTime { get; set; }

	public float ridiusParam { get; set; }

	public int weaponPieces { get; set; }

	public int goodsId { get; set; }

	public int pushGift { get; set; }

	public int notSale { get; set; }

	public string notSaleDes { get; set; }


	public object Clone()
	{
		// MemberwiseClone is shallow, but every field is a value type or a string, so a copy
		// shares nothing it can change.
		return this.MemberwiseClone ();
	}

}
