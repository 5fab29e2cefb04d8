/// <summary>
/// 弹道类型（WeaponConfig.projectileType），ProjectileManager 按它取 Prefabs/Projectile 下的弹道。
/// Flame、Laser、Boss1Laser 是持续的光束，Mgl 落地爆炸。
/// </summary>
public enum ProjectileType
{
    Bullet = 0,
    Flame = 1,
    Laser = 2,
    Mgl = 3,
    Stormgun = 4,
    Boss1Laser = 5,
}
