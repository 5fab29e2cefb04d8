using System;
using SimpleSQL;

/// <summary>
/// 过场动画表：按关卡 levelId 查询，pos 为逗号分隔的坐标。
/// </summary>
public class CutSceneAttr : ICloneable,ITable
{
	public static string tableName="CutSceneAttr";

	[PrimaryKey]
	public int id { get; set; }

	public int levelId { get; set; }

	public int groupId { get; set; }

	public int flockId { get; set; }

	public string name { get; set; }

	/// <summary>
	/// Coordinates are kept as one text field and must be split before use.
	/// </summary>
	public string pos { get; set; }

	public float time { get; set; }

	public string bgrMusic { get; set; }

	public int isLevelOver { get; set; }


	/// <summary>
	/// Shallow copy. The strings are shared but immutable, so the clone stays independent.
	/// </summary>
	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
