/// <summary>
/// 抽奖请求的 active_type，与 rallario.ACTIVE_TYPE.ACTIVE_TYPE_GAMBLE 同值。
/// </summary>
public enum ActiveType
{
    GambleOne = 10,
}
