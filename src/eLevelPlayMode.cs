/// <summary>
/// 关卡玩法工厂的键，由 LevelAttr.levelType 直接转换，数值与 LevelType 相同。
/// </summary>
public enum eLevelPlayMode
{
    normal_mode = 1,
    endless_mode = 2,
    convoy_mode = 3,
    pvp_mode = 4,
    treasure_mode = 5,
    melee_mode = 6,
    boss_mode = 7,
    gunking_mode = 8,
    weaponMaster_mode = 9,
    prologue_mode = 10,     //新手序章
}
