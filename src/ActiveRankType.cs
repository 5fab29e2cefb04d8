/// <summary>
/// 启动时请求的活动类型（CSGetActiveInfoReq.active_type），与 rallario.EnmActiveType 的编号一致。
/// </summary>
public enum ActiveRankType
{
    PVPActive = 2,
    LevelReward = 3,
    LuckyDraw = 8,
}
