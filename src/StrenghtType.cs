/// <summary>
/// 枪械强化、升阶的方式，统计时上报其名字。
/// </summary>
public enum StrenghtType
{
    Normal,
    Diamond,
    OneKeyRmb,
}
