/*
 * Row type for the chapterReward SQLite table, keyed by id, copied shallowly through
 * MemberwiseClone.
 */
using System;
using SimpleSQL;

public class chapterReward : ICloneable,ITable
{
	public static string tableName="chapterReward";

	[PrimaryKey]
	public int id { get; set; }

	public int starNum { get; set; }

	public int rewardId { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
