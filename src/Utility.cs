using System.Collections.Generic;
using System.Globalization;

/// <summary>
/// 配置字符串解析
/// </summary>
public class Utility
{
    /// <summary>
    /// "1,2,3" 转为整数列表，空串得到空列表
    /// </summary>
    public static List<int> Str2IntList(string str)
    {
        List<int> list = new List<int>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        // Split keeps empty items, so "1,,2" or a trailing comma throws FormatException instead of
        // skipping the gap.
        string[] items = str.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            list.Add(int.Parse(items[i]));
        }
        return list;
    }

    /// <summary>
    /// "1.5,2,3" 转为浮点列表，空串得到空列表
    /// </summary>
    public static List<float> Str2FloatList(string str)
    {
        List<float> list = new List<float>();
        if (string.IsNullOrEmpty(str))
        {
            return list;
        }
        string[] items = str.Split(',');
        for (int i = 0; i < items.Length; i++)
        {
            // Invariant culture keeps "1.5" reading as 1.5 on devices whose locale uses a comma as
            // the decimal separator.
            list.Add(float.Parse(items[i], CultureInfo.InvariantCulture));
        }
        return list;
    }
}
