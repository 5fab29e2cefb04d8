using System;
using SimpleSQL;

/// <summary>
/// 签到表：每行一天，id2 指向下一档（动画展示用）的签到行。
/// </summary>
public class SignIn : ICloneable,ITable
{
	public static string tableName="SignIn";

	[PrimaryKey]
	public int id { get; set; }

	public int rewardDay { get; set; }

	public int rewardId { get; set; }

	public string rewardPic { get; set; }

	public string text { get; set; }

	/// <summary>
	/// id2 must be the id of another SignIn row, and it only drives the display animation.
	/// </summary>
	public int id2 { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
