using System;
using SimpleSQL;

/// <summary>
/// 新手引导表：按 guideStep、guideSubStep 查询。
/// </summary>
public class GuideAttr : ICloneable,ITable
{
	public static string tableName="GuideAttr";

	[PrimaryKey]
	public int id { get; set; }

	public int guideStep { get; set; }

	public int guideSubStep { get; set; }

	/// <summary>
	/// Conditions and actions are kept as text. The pre, main and post steps each have their own
	/// type and param pair.
	/// </summary>
	public string startMode { get; set; }

	public string activeCondition { get; set; }

	public string condition { get; set; }

	public string triggerFinish { get; set; }

	public int isNextIndex { get; set; }

	public int save { get; set; }

	public int maskType { get; set; }

	public int angle { get; set; }

	public string voice { get; set; }

	public string actionType { get; set; }

	public string actionParam { get; set; }

	public string preActionType { get; set; }

	public string preActionParam { get; set; }

	public string postActionType { get; set; }

	public string postActionParam { get; set; }


	/// <summary>
	/// Shallow copy. The fields are ints and immutable strings, so the clone is independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
