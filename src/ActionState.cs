/// <summary>
/// 关卡活动状态，按数值存进 StorageLevelRewardActionData.State；进行中为 0。
/// </summary>
public enum ActionState
{
    Doing = 0,
    doing = Doing,
    Finish = 1,
    GetReward = 2,
    Close = 3,
}
