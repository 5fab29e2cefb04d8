/*
 * Joins values into one '&'-separated string and splits such a string back; this is the flat
 * format the storage data classes save to prefs.
 */
using System;
using System.Text;

public class LocalStorageHelper
{
    public const char RowSplit = '#';

    public const char ColSplit = '&';

    public static string ArrayToString(params object[] arg)
    {
        return LocalStorageHelper.JointObject('&', arg);
    }

    /// <summary>
    /// Writes each argument with ToString and puts the separator only between values. For example,
    /// (5, 120, 3) becomes "5&amp;120&amp;3", and no arguments give an empty string; a null
    /// argument throws.
    /// </summary>
    public static string JointObject(char c, params object[] arg)
    {
        StringBuilder stringBuilder = new StringBuilder();
        for (int i = 0; i < arg.Length; i++)
        {
            if (i == 0)
            {
                stringBuilder.Append(arg[i].ToString());
            }
            else
            {
                stringBuilder.Append(c);
                stringBuilder.Append(arg[i].ToString());
            }
        }
        return stringBuilder.ToString();
    }

    public static string[] StringToArray(string data)
    {
        return LocalStorageHelper.ParseObject('&', data);
    }

    public static string[] ParseObject(char c, string data)
    {
        return data.Split(new char[]
        {
                c
        });
    }
}
