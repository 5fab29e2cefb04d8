/// <summary>
/// 常用数字的字符串缓存，界面每帧刷新数字时不再重复生成字符串。
/// 表外的数字按 int.ToString 返回。
/// </summary>
public class ConstStringTable
{
    /// <summary>
    /// Values 0 to 999 are cached. Anything outside that range gets a new string on every call.
    /// </summary>
    private const int NumCount = 1000;
    private const int TimeCount = 100;

    private static string[] numTable = new string[NumCount];
    private static string[] timeTable = new string[TimeCount];

    /// <summary>
    /// 数字文本，例如 5 为 "5"
    /// </summary>
    public static string GetNumIntern(int num)
    {
        if (num < 0 || num >= NumCount)
        {
            return num.ToString();
        }
        // Each slot is filled on first request, so numbers that are never shown cost nothing.
        if (numTable[num] == null)
        {
            numTable[num] = num.ToString();
        }
        return numTable[num];
    }

    /// <summary>
    /// 两位的时间文本，例如 5 为 "05"
    /// </summary>
    public static string GetTimeIntern(int num)
    {
        if (num < 0 || num >= TimeCount)
        {
            // Values outside the range keep the "00" format: -5 gives "-05" and 123 gives "123".
            return num.ToString("00");
        }
        if (timeTable[num] == null)
        {
            timeTable[num] = num.ToString("00");
        }
        return timeTable[num];
    }
}
