/*
 * Row type for the WeeklyActive SQLite table, keyed by id, copied shallowly through
 * MemberwiseClone.
 */
using System;
using SimpleSQL;

public class WeeklyActive : ICloneable,ITable
{
	public static string tableName="WeeklyActive";

	[PrimaryKey]
	public int id { get; set; }

	public int weeklyActive { get; set; }

	public int rewardId { get; set; }


	public object Clone()
	{
		return this.MemberwiseClone ();
	}

}
