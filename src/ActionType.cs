/// <summary>
/// 关卡活动的类型，也是 LevelRewardActionMgr 里分组的键（1 为通关任务）。
/// </summary>
public enum ActionType
{
    LevelAction = 1,
}
