/// <summary>
/// 乱斗类关卡的结束方式（统计用）。
/// </summary>
public enum ClearanceType
{
    PlayerVictory,
    EnemyVictory,
    TimeOunt,   //时间到
}
