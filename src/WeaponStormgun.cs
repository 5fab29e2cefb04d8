/*
 * Stormgun variant that animates a muzzle material's texture offset. Each Fire shifts the X offset
 * left by 0.15 per shot, up to three steps, and Update scrolls it back once delayScrollTime has
 * passed. Fire also forces the Stormgun projectile type before deferring to the base.
 */
using UnityEngine;

public class WeaponStormgun : WeaponBase
{
  public override void Initialize(Agent agent, GunData gunData)
  {
    base.Initialize(agent, gunData);
    fireCount = 0;
    canScrollOffset = false;
    if (muzzleMater)
    {
      muzzleMater.SetTextureOffset(materPropertyName, new Vector2(defaultMaterOffsetX, 0));
    }
  }

  public Material muzzleMater;
  public string materPropertyName;
  public float defaultMaterOffsetX;
  float tempMaterOffsetX;
  bool canScrollOffset;
  int fireCount;
  public float delayScrollTime;
  float tempScrollTime;
  public override void Fire(Vector3 fromPos, Vector3 direction,Vector3 desiredTargetPos)
  {
    if (muzzleMater)
    {
      fireCount = fireCount < 3 ? fireCount + 1 : fireCount;
      // E.g. with a default of 1.0, the third shot gives 0.55; this runs before the base checks,
      // so it moves even on rejected calls.
      tempMaterOffsetX = defaultMaterOffsetX - 0.15f * fireCount;
      muzzleMater.SetTextureOffset(materPropertyName, new Vector2(tempMaterOffsetX, 0));
      canScrollOffset = true;
      // Every call restarts the delay, so the scroll back waits for a pause in firing.
      tempScrollTime = delayScrollTime;
    }
    ProjType = ProjectileType.Stormgun;
    base.Fire(fromPos, direction, desiredTargetPos);
  }

  protected override void Update()
  {
    if (tempScrollTime > 0)
    {
      tempScrollTime -= Time.deltaTime;
    }
    if (muzzleMater && canScrollOffset && tempScrollTime <= 0)
    {
      // Scrolls back at one unit per second, so 0.55 returns to 1.0 in 0.45 s.
      tempMaterOffsetX += Time.deltaTime;
      muzzleMater.SetTextureOffset(materPropertyName, new Vector2(tempMaterOffsetX, 0));
      if (tempMaterOffsetX >= defaultMaterOffsetX)
      {
        canScrollOffset = false;
        tempMaterOffsetX = defaultMaterOffsetX;
        // Reaching the default resets the step count, so the next burst starts at one step.
        fireCount = 0;
        muzzleMater.SetTextureOffset(materPropertyName, new Vector2(tempMaterOffsetX, 0));
      }
    }
    base.Update();
  }
}
