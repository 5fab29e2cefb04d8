/// <summary>
/// 关卡的胜利条件（LevelAttr.victoryCondition 按名字解析）。
/// </summary>
public enum VictoryConditionType
{
    /// <summary>
    /// Members are matched by name, so renaming one breaks existing level rows.
    /// </summary>
    KillAllEnemy,       //杀光所有怪
    KillApointEnemy,    //杀死指定的怪
    KillEnemyNumber,    //杀够数量
    TimeOver,           //坚持到时间结束
    TriggerFinish,      //完成指定的机关
}
