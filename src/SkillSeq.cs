using System;
using SimpleSQL;

/// <summary>
/// 技能序列表：skills 为技能 id，seq 为释放顺序，delay 为各次延迟秒数，均逗号分隔。
/// </summary>
public class SkillSeq : ICloneable,ITable
{
	public static string tableName="SkillSeq";

	[PrimaryKey]
	public int id { get; set; }

	/// <summary>
	/// All three fields are comma-separated lists stored as single string columns.
	/// </summary>
	public string skills { get; set; }

	public string seq { get; set; }

	public string delay { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
