/*
 * Shotgun variant whose Fire mirrors the base shot but spawns SHUTGUN_NUM pellets per trigger
 * pull. Each pellet goes through SpawnProjectile, so each gets its own random cone direction,
 * widened by setting Dispersion to _dispersion in Initialize. A shot still spends one round and
 * one buff roll, so all pellets share a BuffId, and no data-update message is broadcast.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class WeaponShutgun : WeaponBase
{
  private readonly int SHUTGUN_NUM = 6;

  public float _dispersion = 15;

  public override void Initialize(Agent agent, GunData gunData)
  {
    base.Initialize(agent, gunData);
    Dispersion = _dispersion;
  }

  public override void Fire(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    if (!IsProxy)
    {
      if (ClipAmmo == 0 || IsBusy())
        return;
    }

    bulletIndex++;
    bulletIndex = bulletIndex%10000;
    int buffStepSize = (int) InitProjSettings.gunData.curAttr.buffStepSize;
    if (bulletIndex%buffStepSize == 0)
    {
      InitProjSettings.BuffId = (int)InitProjSettings.gunData.curAttr.buffId;
    }
    else
    {
      InitProjSettings.BuffId = 0;
    }

    PlaySoundFire();

    //each one set 15degree random
    for (int i = 0; i < SHUTGUN_NUM; i++)
    {
      // Each pellet's cone angle is random from 0 to Dispersion plus spread, e.g. 0 to 15 at rest.
      SpawnProjectile(fromPos, direction, desiredTargetPos);
    }

    if (muzzle != null)
    {
      float radomScaleValue = Random.Range(0.95f, 1.1f);
      muzzle.transform.localScale = new Vector3(radomScaleValue, radomScaleValue, radomScaleValue) * MuzzleStdScale;
      muzzle.transform.localEulerAngles = new Vector3(muzzle.transform.localEulerAngles.x,
                                                      muzzle.transform.localEulerAngles.y,
                                                      Random.Range(0, 50));
      muzzle.SetActive(true);
    }

    splashTime = defaultSplashTime;

    if (shells != null)
    {
      shells.Play();
    }
      ammoInClip--;
      InitProjSettings.gunData.AmmoInClip = ammoInClip;
      InitProjSettings.gunData.MaxAmmoInClip = MaxAmmoInClip;
    if (Owner.IsOwner)
      SpreadAngle();
    // Same frame-lateness compensation as the base Fire.
    float exceededFirePeriod = Time.timeSinceLevelLoad - busy > fireTime ? 0 : Time.timeSinceLevelLoad - busy;
    float busyTime = fireTime - exceededFirePeriod;
    SetBusy(busyTime);
    SetFiring(busyTime);
    if (GameZone.Instance != null && Owner.IsOwner)
    {
      GameZone.Instance.SendFactToEnemies(Owner, Owner, EventTypes.EnemyFire, 30f, 10);
    }
  }
}
