/// <summary>
/// 转盘结果由服务器给出还是本地抽取。
/// </summary>
public enum GambleWay
{
    Net,
    Local,
}
