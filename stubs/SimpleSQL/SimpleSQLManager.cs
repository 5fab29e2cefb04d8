// Stand-in for SimpleSQL's SimpleSQLManager and PrimaryKey, handing on to sqlite-net: on first use
// it builds an in-memory database from the SQL script (schema and rows) that ships with the game,
// then answers queries with rows mapped to the caller's row class by property name.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using SQLite;
using UnityEngine;

namespace SimpleSQL
{
    public class SimpleSQLManager : MonoBehaviour
    {
        /// <summary>The SQL script the database is built from.</summary>
        public string scriptPath = Path.Combine(AppContext.BaseDirectory, "Config", "config.sql");
        SQLiteConnection db;

        SQLiteConnection Db
        {
            get
            {
                if (db != null) return db;
                var conn = new SQLiteConnection(":memory:");
                // SQLite builds of the device take "..." as a string where no column has that name.
                int dqs;
                SQLitePCL.raw.sqlite3_db_config(conn.Handle, SQLitePCL.raw.SQLITE_DBCONFIG_DQS_DML, 1, out dqs);
                if (SQLitePCL.raw.sqlite3_exec(conn.Handle, File.ReadAllText(scriptPath)) != SQLitePCL.raw.SQLITE_OK)
                {
                    string error = SQLitePCL.raw.sqlite3_errmsg(conn.Handle).utf8_to_string();
                    conn.Close();
                    throw SQLiteException.New(SQLite3.Result.Error, scriptPath + ": " + error);
                }
                return db = conn;
            }
        }

        public List<T> Query<T>(string sql, params object[] args) where T : new()
        {
            return Db.Query<T>(sql, args);
        }

        public T QueryFirstRecord<T>(out bool recordExists, string sql, params object[] args) where T : new()
        {
            List<T> rows = Query<T>(sql, args);
            recordExists = rows.Count > 0;
            return recordExists ? rows[0] : default(T);
        }

        /// <summary>The rows keyed by their id property.</summary>
        public Dictionary<int, T> QueryAllWithID<T>(string sql, params object[] args) where T : new()
        {
            PropertyInfo id = typeof(T).GetProperty("id");
            var rows = new Dictionary<int, T>();
            foreach (T row in Query<T>(sql, args)) rows[Convert.ToInt32(id.GetValue(row))] = row;
            return rows;
        }

        void OnDestroy()
        {
            if (db != null) db.Close();
            db = null;
        }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public sealed class PrimaryKeyAttribute : Attribute { }
}
