/*
 * Formats an item index as a letter for its tens digit followed by its units digit.
 */
using UnityEngine;
using System.Text;
using System.Collections.Generic;

public class GameUtility
{
    public static Dictionary<int, string> letter = new Dictionary<int, string>()
    {
        {0,"A"},
        {1,"B"},
        {2,"C"},
        {3,"D"},
        {4,"E"},
        {5,"F"},
        {6,"G"},
        {7,"H"},
        {8,"I"},
        {9,"J"},
    };//用于格式化索引

    /// <summary>
    /// 按规则返回物品的字符名
    /// </summary>
    /// <param name="index"></param>
    /// <returns></returns>
    public static string GetItemNameWithIndex(int index)
    {
        StringBuilder sb = new StringBuilder();

        // For 23, letterIndex is 2 and the remainder 3, giving "C3"; only 0 to 99 find a letter,
        // and 100 or more throws KeyNotFoundException.
        int letterIndex = index / 10;

        return sb.AppendFormat("{0}{1}", letter[letterIndex], index - letterIndex * 10).ToString();
    }
}
