/// <summary>
/// 关卡目标的触发条件（LevelTarget 表按名字解析）。
/// </summary>
public enum LevelTargetConditionType
{
    KillAllEnemy,
    KillApointEnemy,
    KillWaveEnemy,      //杀光指定的一波
    TriggerFinish,
}
