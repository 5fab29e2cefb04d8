/// <summary>
/// 枪械品阶（GunData.WeaponQualityGrade，初始为 WeaponConfig.weaponQuality）。
/// </summary>
public enum GunQualityGrade
{
    White = 1,
    Green = 2,
    Blue = 3,
    Purple = 4,
    Gold = 5,
}
