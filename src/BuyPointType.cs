/// <summary>
/// 计费点弹出的位置，统计时上报其名字。
/// </summary>
public enum BuyPointType
{
    none,
    Non,
    MainUI,
    Develop,
    Equip,
    Shop,
    Game,
}
