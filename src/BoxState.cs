/// <summary>
/// 活跃度宝箱状态，按数值存进任务状态表：未达到 0 / 可领取 1 / 已领取 2。
/// </summary>
public enum BoxState
{
    Inactive = 0,
    CanGet = 1,
    Finish = 2,
}
