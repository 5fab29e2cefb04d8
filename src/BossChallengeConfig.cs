using System;
using SimpleSQL;

/// <summary>
/// Boss 挑战表：bossType 为关卡号，subType 为难度。
/// </summary>
public class BossChallengeConfig : ICloneable,ITable
{
	public static string tableName="BossChallengeConfig";

	[PrimaryKey]
	public int id { get; set; }

	public int bossType { get; set; }

	public int subType { get; set; }

	public int enemyId { get; set; }

	public string iconName { get; set; }

	public int size { get; set; }

	public string anim { get; set; }

	public int power { get; set; }

	public int unlockLevelId { get; set; }


	public object Clone()
	{
		// Shallow copy; strings are immutable, so changing the copy's fields never changes the
		// original.
		return this.MemberwiseClone ();
	}

}
