/// <summary>
/// What a HitZone belongs to: it takes the projectiles that strike the zone.
/// </summary>
public interface IHitZoneOwner
{
    void OnProjectileHit(Projectile projectile, HitZone zone);
}
