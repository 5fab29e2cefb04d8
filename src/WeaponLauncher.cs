/*
 * Launcher variant with two paths. Flame, laser and boss laser act as beams: Fire spends ammo,
 * sound and the buff roll only once per fireTime window, gated by IsFiring, yet re-aims or
 * respawns one persistent projector on every call. Other types go through the base Fire, and the
 * overridden SpawnProjectile launches by launchType as a kinematic parabola, real rigidbody
 * physics, or a curve through a raised midpoint. WeaponID and WeaponLv are backed by serialized
 * fields.
 */
using UnityEngine;

public class WeaponLauncher : WeaponBase
{
  public enum LaunchType
  {
    RealPhysic,
    VirtualPhysic,
    CurvePath,
    OnlyDir,
  }

  /// <summary>
  /// Most recent projectile; beam types reuse it until it finishes.
  /// </summary>
  private Projectile projector;

  [SerializeField] private int weaponId;

  public override int WeaponID
  {
    get { return weaponId; }
    protected set { weaponId = value; }
  }

  [SerializeField] private int weaponLv;

  public override int WeaponLv
  {
    get { return weaponLv; }
    protected set { weaponLv = value; }
  }

  [SerializeField] private LaunchType launchType = LaunchType.VirtualPhysic;

  public override void Fire(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    //宏观
    if (ProjType== ProjectileType.Flame|| ProjType == ProjectileType.Laser|| ProjType == ProjectileType.Boss1Laser)
    {
      if (!IsProxy)
      {
        if (ClipAmmo == 0 || IsBusy())
        {
          return;
        }
      }

      if (shells != null)
      {
        shells.Play();
      }

      //微观
      if (!IsFiring())
      {
        // Runs once per firing window, so at 60 calls a second with fireTime 0.1 a round is spent
        // about every 6 calls.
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
        ammoInClip--;
        InitProjSettings.gunData.AmmoInClip = ammoInClip;
        InitProjSettings.gunData.MaxAmmoInClip = MaxAmmoInClip;
        PlaySoundFire();
        if (GameZone.Instance != null && Owner.IsOwner)
        {
          GameZone.Instance.SendFactToEnemies(Owner, Owner, EventTypes.EnemyFire, 30f, 10);
        }

        // SetBusy(0) cannot shorten an existing busy window; the firing window is what throttles
        // the beam.
        SetBusy(0);
        SetFiring(fireTime);
      }

      if (Owner.IsOwner && Owner.AgentType == EAgentType.Player)
      {
        // The player's own beam follows the desired rotation instead of the passed direction.
        direction = Owner.BlackBoard.Desires.Rotation* Vector3.forward;
      }

      SpawnProjectile(fromPos, direction, desiredTargetPos);

      if (muzzle != null)
      {
        muzzle.SetActive(true);
      }
      // The beam path skips SpreadAngle, the spread cone and the data-update broadcast.
      splashTime = 0.1f;
    }
    else
    {
      base.Fire(fromPos, direction, desiredTargetPos);
    }
  }

  protected override void SpawnProjectile(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    InitProjSettings.agent = Owner;
    InitProjSettings.ignoreTransform = Owner.Transform;
    if (ProjType == ProjectileType.Flame || ProjType == ProjectileType.Laser || ProjType == ProjectileType.Boss1Laser)
    {
      if (projector == null || projector.IsFinished())
      {
        // ForceSpawnProjectile hands back the new instance through ref.
        ProjectileManager.Instance.ForceSpawnProjectile(ProjType, fromPos, direction, InitProjSettings, ref projector);
      }
      else
      {
        projector.ProjectileInit(fromPos, direction, InitProjSettings);
      }
      if (ProjType == ProjectileType.Boss1Laser)
        projector.SpawnHitEffects = true;
    }
    else
    {
      ProjectileManager.Instance.ForceSpawnProjectile(ProjType, fromPos, direction, InitProjSettings, ref projector);
    }
    // Unity object check, false for a destroyed or missing projector.
    if (projector)
    {
      switch (launchType)
      {
          case LaunchType.VirtualPhysic:
          {
              var thisRig= projector.GetComponent<Rigidbody>();
              if (thisRig != null)
              {
                  thisRig.isKinematic = true;
              }
              // The rigidbody is made kinematic so only the scripted parabola moves the
              // projectile.
              LaunchingStation.ParabolaLaunchByDirection(projector.gameObject, direction, InitProjSettings.Speed, true);
          }
          break;

          case LaunchType.RealPhysic:
          {
              var rig = projector.GetComponent<Rigidbody>();
              // Expects a Rigidbody on the projectile; velocity is the normalized direction times
              // speed.
              rig.velocity = direction.normalized*InitProjSettings.Speed;
              rig.SetDensity(1.5f);
              rig.WakeUp();
              rig.useGravity = true;
              rig.isKinematic = false;
          }
          break;

          case LaunchType.CurvePath:
          {
              // The midpoint is halfway along the path, raised 30 units, e.g. (0,0,0) to (20,0,0)
              // gives (10,30,0); OnlyDir adds no launch step.
              var middlePoint = (fromPos + desiredTargetPos)/2 + Vector3.up*30;
              LaunchingStation.CurveLaunchByMiddle(projector.gameObject, desiredTargetPos, middlePoint,
                  InitProjSettings.Speed, true);
          }
          break;
      }
    }
  }
}
