/*
 * Grenade launcher variant: Fire forces a 0.5 s muzzle flash and the Mgl projectile type, then
 * hands both vectors to the base two-argument Fire.
 */
using UnityEngine;

public class WeaponMGL : WeaponBase
{
  public override void Fire(Vector3 fromPos, Vector3 direction)
  {
    defaultSplashTime = 0.5F;
    ProjType = ProjectileType.Mgl;
    base.Fire(fromPos, direction);
  }

  protected override void Update()
  {
    // Counts down before the base Update, which decrements splashTime again in the same frame.
    splashTime -= Time.deltaTime;
    if (splashTime <= 0 && muzzle && muzzle.activeSelf)
    {
      splashTime = 0.5f;
      muzzle.SetActive(false);
    }
    base.Update();
  }
}
