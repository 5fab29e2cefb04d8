/// <summary>
/// 装备部位，即 EquipConfig 的 type。
/// </summary>
public enum EquipPartType
{
    Head = 1,
    Cloth = 2,
    Arm = 3,
    Leg = 4,
}
