using System;
using SimpleSQL;

/// <summary>
/// 初始武器表：列出玩家可获得的全部武器。
/// </summary>
public class WeaponInitial : ICloneable,ITable
{
	public static string tableName="WeaponInitial";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// weaponId refers to WeaponConfig.id; id is only this table's own key.
	/// </summary>
	public int weaponId { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
