using System;
using SimpleSQL;

/// <summary>
/// 技能表：raiseCondition 形如 "类型,比较符数值"，graphData 为 Resources/ConfigSkill 下的技能图。
/// </summary>
public class SkillItem : ICloneable,ITable
{
	public static string tableName="SkillItem";

	[PrimaryKey]
	public int id { get; set; }

	public float cd { get; set; }

	public int weight { get; set; }

	public int impactType { get; set; }

	public float impactValue { get; set; }

	public string raiseCondition { get; set; }

	/// <summary>
	/// This is a resource path below Resources/ConfigSkill, so moving or renaming that asset breaks
	/// the reference.
	/// </summary>
	public string graphData { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
