using System;
using SimpleSQL;

/// <summary>
/// 实物奖励表。
/// </summary>
public class EntityReward : ICloneable,ITable
{
	public static string tableName="EntityReward";

	[PrimaryKey]
	public int id { get; set; }

	public string name { get; set; }

	public string icon { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints and immutable strings.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
