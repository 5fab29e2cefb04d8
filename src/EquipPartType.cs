/// <summary>
/// 装备部位，即 EquipConfig 的 type。
/// </summary>
public enum EquipPartType
{
    Head = 2,
    Cloth = 3,
    Arm = 4,
    Leg = 1,
}
