/// <summary>
/// 购枪抽奖活动的本地状态，存在 StorageLevelRewardActionData.State（整数）里，所以是整数常量。
/// </summary>
public static class GunLuckyDrawMgraAtiveState
{
    /// <summary>
    /// These values are saved as ints, so renumbering them would misread states already stored.
    /// </summary>
    public const int None = 0;
    public const int CanCheckRewards = 1;
    public const int Upload = 2;
}
