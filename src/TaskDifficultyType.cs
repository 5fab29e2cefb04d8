/// <summary>
/// 收集活动的关卡掉落类型（CollectElementInfo.level_drop_type）；PVP 为 5，乱斗为 6。
/// </summary>
public enum TaskDifficultyType
{
    EASY = 1,
    ADVANCED = 2,
    ENDLESS = 3,
    BOSS = 4,
}
