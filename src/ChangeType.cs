/// <summary>
/// 货币与道具变化的原因，统计时上报其名字。
/// </summary>
public enum ChangeType
{
    /// <summary>
    /// Names are reported, so renaming a member changes what is reported.
    /// </summary>
    None,
    Init,
    BuyGun,
    BuyItem,
    Combinegun,
    StrenghtGun,
    RisingGun,
    Rmbbuy,
    UpLevel,
    UpEquip,
    OneEquipMax,
    TansEquip,
    TansEquipDiamond,
    SignReward,
    EndlessReward,
    PvpReward,
    HonoShop,
}
