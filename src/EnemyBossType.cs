/// <summary>
/// 敌人的等级（EnemyAttr.boss）。
/// </summary>
public enum EnemyBossType
{
    NORMAL = 0,
    BOSS = 1,
}
