using System;
using SimpleSQL;

/// <summary>
/// 关卡目标表：触发条件与触发后的表现，参数均为字符串。
/// </summary>
public class LevelTarget : ICloneable,ITable
{
	public static string tableName="LevelTarget";

	[PrimaryKey]
	public int id { get; set; }

	public int levelID { get; set; }

	public string triggerType { get; set; }

	public string triggerParam1 { get; set; }

	public string triggerParam2 { get; set; }

	public string behaviorType { get; set; }

	public string behaviorParam1 { get; set; }

	public string behaviorParam2 { get; set; }


	/// <summary>
	/// MemberwiseClone is shallow, but with only ints and immutable strings the copy shares nothing
	/// mutable.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
