using System;
using SimpleSQL;

/// <summary>
/// 荣誉段位奖励表。
/// </summary>
public class PVPGradReward : ICloneable,ITable
{
	public static string tableName="PVPGradReward";

	/// <summary>
	/// Columns map to properties by name, so renaming a property stops that column loading.
	/// </summary>
	[PrimaryKey]
	public int id { get; set; }

	public string gradName { get; set; }

	public string gradIcon { get; set; }

	public int pointDown { get; set; }

	public int reward { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
