/// <summary>
/// 一波怪物的统计节点。
/// </summary>
public enum EnemyBatchState
{
    Born,
    Death,
}
