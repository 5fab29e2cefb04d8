/// <summary>
/// 变化的货币种类，统计时上报其名字。
/// </summary>
public enum MoneyType
{
    Gold,
    Diamond,
}
