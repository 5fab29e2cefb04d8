/// <summary>
/// 游戏内直接引用的商品（Goods 表 id）。
/// </summary>
public enum GameGoodsID
{
    /// <summary>
    /// Values are Goods table ids, so they have gaps and must not be renumbered.
    /// </summary>
    None = 0,
    VIPGift = 1,
    Diamond30 = 2,
    MaxGunLevel = 3,
    MaxGunQuality = 4,
    MaxAllEquip = 5,
    MaxEquitPart = 6,
    MonthlyVIP = 7,
    FirstPayGift = 8,
    Diamond29 = 9,
    RazorGift = 10,
    BlackDragonGift = 11,
    StormGun = 12,
    IceGift = 13,
    MonthlyCMCCVIP = 14,
    Gold29 = 26,
    FirstRevive = 31,
    ReviveGift = 32,
    MaxSkill = 51,
    GunKignEnroll = 65,
}
