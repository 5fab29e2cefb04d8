/// <summary>
/// 四件装备，值为其部位（EquipPartType）。
/// </summary>
public enum TEquipment
{
    roundframe = 1,
    bulletproof = 2,
    Magazine = 3,
    heelpatch = 4,
}
