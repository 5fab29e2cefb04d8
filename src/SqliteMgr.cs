using System;
using System.Collections.Generic;
using SimpleSQL;

/// <summary>
/// 配置表管理：每张表只建一个 SqliteTable，各处取到的是同一份缓存。
/// </summary>
public class SqliteMgr : IDisposable
{
	public static SqliteMgr Instance { get; private set; }

	SimpleSQLManager sqlite;
	Dictionary<string, IDisposable> tables = new Dictionary<string, IDisposable>();

	public SqliteMgr(SimpleSQLManager db)
	{
		sqlite = db;
		Instance = this;
	}

	public SqliteTable<T> GetTable<T>(string name) where T : new()
	{
		IDisposable t;
		if (!tables.TryGetValue(name, out t))
		{
			t = new SqliteTable<T>(name, sqlite);
			tables.Add(name, t);
		}
		// The cast throws if the same name was first requested with a different row type.
		return (SqliteTable<T>)t;
	}

	public List<T> Query<T>(string sql) where T : new()
	{
		// This bypasses the table cache and runs a fresh query on every call.
		return sqlite.Query<T>(sql);
	}

	public void Dispose()
	{
		foreach (var t in tables.Values)
		{
			t.Dispose();
		}
		tables.Clear();
		Instance = null;
	}
}
