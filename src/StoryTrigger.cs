using System;
using SimpleSQL;

/// <summary>
/// 剧情触发表：triggertype 为 StoryCondition，content 为逗号分隔的 Story id；id 须连续。
/// </summary>
public class StoryTrigger : ICloneable,ITable
{
	public static string tableName="StoryTrigger";

	[PrimaryKey]
	public int id { get; set; }

	public int triggertype { get; set; }

	public int param { get; set; }

	public string content { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
