/// <summary>
/// 提交手机号领奖时上报的活动类型。
/// </summary>
public enum LevelRewardActionEntry
{
    GunLuckyDraw = 8,
}
