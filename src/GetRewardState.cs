/// <summary>
/// 在线奖励的本地记录，整数常量。任务状态：可领 1 / 已领 2；手机号上传状态：未上传 0 / 完成 1。
/// </summary>
public static class GetRewardState
{
    public const int NotUpload = 0;
    public const int CanGet = 1;
    public const int Complate = 1;
    public const int AlreadyGet = 2;
}
