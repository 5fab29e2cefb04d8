/*
 * Fetches equipment config rows for a type and level by running a SQL query against DataCenter's
 * equipment table.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text;
using LuaInterface;


public class EquipModel
{
    //根据类型和等级查询 一般只有一个
    public List<EquipConfig> QueryEquipConfig(int type,int level)
    {
        // Borrowed from StringBuilderCache and returned by GetStringAndRelease. For type 2 and
        // level 3 the query ends in where type = 2 and level = 3.
        StringBuilder sbBuilder = StringBuilderCache.Acquire(256);
        sbBuilder.Append("select * from ");
        sbBuilder.Append(EquipConfig.tableName);
        sbBuilder.Append(" where type = ");
        sbBuilder.Append(type);
        sbBuilder.Append(" and level = ");
        sbBuilder.Append(level);
        string sql = StringBuilderCache.GetStringAndRelease(sbBuilder);
        List<EquipConfig> li = DataCenter.Instance.EquipConfigDB.Query(sql);
        return li;
    }
}
