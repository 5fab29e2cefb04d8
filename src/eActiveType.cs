/// <summary>
/// 活动中心页签的活动类型，与 rallario.EnmActiveType 的编号一致。
/// </summary>
public enum eActiveType
{
    /// <summary>
    /// Values must stay equal to the server's numbers, gaps included.
    /// </summary>
    eat_Collect = 1,
    eat_OnlineReward = 4,
    eat_Checkin = 11,
    eat_Invest = 13,
    eat_Recharge = 14,
    eat_PVPRank = 15,
    eat_CoolsummerShare = 16,
    eat_Limmitplay3 = 17,
    eat_Limmitplay5 = 18,
}
