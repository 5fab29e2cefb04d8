/*
 * Builds SELECT statements against the guide table and runs them through DataCenter's GuideAttrDB;
 * the two queries differ only in whether the sub-step is filtered. The StringBuilder comes from a
 * shared cache and goes back to it in GetStringAndRelease, so it must not be used after that call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

/// <summary>
/// 指引的数据类
/// </summary>
public class GuideModel
{

    /// <summary>
    /// 构造方法
    /// </summary>
    public GuideModel()
    {
    }
    /// <summary>
    /// 查询指引的属性列表
    /// </summary>
    /// <param name="guideSetp"></param>
    /// <param name="guideSubStep"></param>
    /// <returns></returns>
    public List<GuideAttr> QueryGuideAttr(int guideSetp, int guideSubStep)
    {
        // Both numbers are appended as integers, so the SQL holds only digits for them; for
        // example, (3, 2) gives "... where guideStep = 3 and guideSubStep = 2".
        StringBuilder sb = LuaInterface.StringBuilderCache.Acquire();
        sb.Append("select * from ");
        sb.Append(GuideAttr.tableName);
        sb.Append(" where guideStep = ");
        sb.Append(guideSetp);
        sb.Append(" and guideSubStep = ");
        sb.Append(guideSubStep);

        String sql = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        List<GuideAttr> list = DataCenter.Instance.GuideAttrDB.Query(sql);
        return list;
    }

    /// <summary>
    /// 查询指引的条数
    /// </summary>
    /// <param name="guideSetp"></param>
    /// <returns></returns>
    public int QueryGuideAttrSubstepCount(int guideSetp)
    {
        StringBuilder sb = LuaInterface.StringBuilderCache.Acquire();
        sb.Append("select * from ");
        sb.Append(GuideAttr.tableName);
        sb.Append(" where guideStep = ");
        sb.Append(guideSetp);
        String sql = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        List<GuideAttr> list = DataCenter.Instance.GuideAttrDB.Query(sql);
        // Counts every row of the step, which equals the last sub-step only when sub-steps run
        // from 1 to n without gaps.
        return list.Count;
    }


    
}
