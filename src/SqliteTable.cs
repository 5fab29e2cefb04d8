/*
 * Caches rows of one SQLite table in a dictionary keyed by id. Single-row lookups fill the
 * dictionary lazily, and QueryAll replaces it with the full table once. GetAllList sorts that full
 * load by id. T must implement ITable so ids can be read.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using SimpleSQL;
using LuaInterface;

public class SqliteTable<T> : IDisposable where T : new()
{
	/// <summary>
	/// Orders rows by ascending id. Both arguments are cast to ITable.
	/// </summary>
	protected class CompareTable : IComparer<T>
	{
		public CompareTable()
		{ }
		public int Compare(T x, T y)
		{
			ITable tx = x as ITable;
			ITable ty = y as ITable;
			return tx.id.CompareTo(ty.id);
		}
	}

	public Dictionary<int, T> table;
	SimpleSQLManager sqlite;
	CompareTable _compare = new CompareTable();
	public string name = string.Empty;
	bool cacheAll;
	List<T> list;
	public SqliteTable(string name, SimpleSQLManager db)
	{
		this.name = name;
		sqlite = db;
		table = new Dictionary<int, T>();
	}

	public virtual void Dispose()
	{
		table.Clear();
		if (list != null)
		{
			list.Clear();
		}
	}

	/// <summary>
	/// The full select runs only on the first call. Later calls return whatever the dictionary
	/// holds by then.
	/// </summary>
	public Dictionary<int, T> QueryAll()
	{
		if (cacheAll)
		{
			return this.table;
		}
		this.cacheAll = true;
		StringBuilder sb = StringBuilderCache.Acquire();
		sb.Append("select * from ");
		sb.Append(this.name);
		string sql = StringBuilderCache.GetStringAndRelease(sb);
		this.table.Clear();
		this.table = this.sqlite.QueryAllWithID<T>(sql);
		return this.table;
	}

	/// <summary>
	/// Built once and then kept, in ascending id order.
	/// </summary>
	public List<T> GetAllList()
	{
		if (list != null)
		{
			return list;
		}
		if (!cacheAll)
		{
			QueryAll();
		}
		list = new List<T>(table.Values);
		list.Sort(_compare);
		return list;
	}

	public T this[int id]
	{
		get { return Query(id); }
	}

	/// <summary>
	/// An id of -1 returns default(T) at once. Only successful database reads are cached, so a
	/// missing id is queried again on each call.
	/// </summary>
	public T Query(int id)
	{
		if (id == -1)
			return default(T);
		T r = default(T);
		T t = default(T);
		if (this.table.TryGetValue(id, out t))
		{
			r = t;
			return r;
		}
		bool isSuccess = false;

		string sql = string.Format("select * from {0} where id = {1}", this.name, id);
		r = this.sqlite.QueryFirstRecord<T>(out isSuccess, sql);
		if (isSuccess)
		{
			this.table.Add(id, r);
		}
		return r;
	}

	/// <summary>
	/// Each returned row overwrites any cached row with the same id.
	/// </summary>
	public List<T> Query(string sql)
	{
		List<T> list = this.sqlite.Query<T>(sql);
		for (int i = 0; i < list.Count; i++)
		{
			ITable o = list[i] as ITable;
			this.table[o.id] = list[i];
		}
		return list;
	}
}
