/// <summary>
/// PVP 对手缺省的武器（WeaponDataEnemy 的 id，即武器 id*1000+等级）。
/// </summary>
public enum RoleGoodsType
{
    Projectile_SMG = 1101001,
}
