/*
 * Static helpers that read config rows through SqliteMgr.Instance, plus an Instance slot set by
 * the constructor and cleared by Dispose.
 */
using System.Collections.Generic;

/// <summary>
/// 加载配置表辅助类
/// </summary>
public class ConfigDataHelper
{
	public static ConfigDataHelper Instance { get; private set; }

	public ConfigDataHelper()
	{
		Instance = this;
	}

	public static T GetConfigDataById<T>(string tableName, int id) where T : new()
	{
		// An id of -1 returns default(T) without reaching the database.
		if (id == -1)
			return default(T);

		return SqliteMgr.Instance.GetTable<T>(tableName).Query (id);
	}

	public static List<T> Query<T>(string cmd) where T : new()
	{
		return SqliteMgr.Instance.Query<T> (cmd);
	}

	public void Dispose()
	{
		Instance = null;
	}
}
