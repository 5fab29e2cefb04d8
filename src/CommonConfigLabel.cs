
/// <summary>
/// CommonConfig 表的行号
/// </summary>
public enum CommonConfigLabel
{
    RELIVE = 1, //复活：param1 为每关可复活次数，param2 为第 n 次复活的花费（逗号分隔）
}
