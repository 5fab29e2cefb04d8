/*
 * Shared gun behaviour for agents. Initialize reads GunData plus equipment and talent bonuses to
 * set clip size, fire interval and spread limits, and LinkToOwner then derives reload time,
 * parents the gun and shows it. Fire checks ammo and the busy time, rolls the periodic buff, plays
 * sound, spawns through the virtual SpawnProjectile, flashes the muzzle, spends a round and pushes
 * the busy and firing times forward. Busy and firing are absolute times on
 * Time.timeSinceLevelLoad, compared against the clock rather than counted down. For the local
 * owner, SpreadAngle widens a spread angle per shot and Update shrinks it back, publishing a
 * crosshair radius to the blackboard.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

[AddComponentMenu("Weapon/WeaponBase")]
[RequireComponent(typeof (AudioSource))]
public class WeaponBase : MonoBehaviour, IGun
{
  [System.Serializable]
  public class SoundsInfo
  {
    public AudioClip show;
    public AudioClip reload;
    public AudioClip fire;
  }

  public SoundsInfo soundsSetupAI = new SoundsInfo();
  public SoundsInfo soundsSetupPlayer = new SoundsInfo();
  public GunData GunAttr;
  public GameObject muzzle;
  public ParticleSystem shells;
  public float fireTime = 0.12f;
  protected ProjectileType ProjType = ProjectileType.Bullet;
  /// <summary>
  /// Base cone angle that SpawnProjectile adds to the current spread.
  /// </summary>
  private float dispersionModif = 1.1f;
  protected float defaultSplashTime = 0.1F;
  private float showRaius = 1f;
  private float precision = 1f;
  private float timesSpreadAgle = 0.05f;
  private float timesRetractAgle = 0.05f;
  /// <summary>
  /// Current extra spread in degrees: SpreadAngle grows it, Update shrinks it, and Initialize
  /// starts it at 0.
  /// </summary>
  private float showSpeadAgle = 45;
  private float maxAngleParam = 1.2f;
  private float retractTime = 0.3F;
  private float ridiusParam = 2f;
  protected int ammoInClip = 20;
  /// <summary>
  /// Initialize also sets MaxAmmoRecomputed to int.MaxValue, so reserve ammo stays effectively
  /// unlimited unless SetAmmo lowers it.
  /// </summary>
  protected int ammoInWeapon = int.MaxValue;
  protected float MuzzleStdScale;
  private int maxAmmoInClipRecomputed = 20;
  private int MaxAmmoRecomputed = 200;
  protected float splashTime = 0.08f;
  protected Transform shotTransform;
  protected float timeReload;
  protected float tdimeSwitch;
  protected Projectile.InitSettings InitProjSettings;
  public virtual int WeaponID { get; protected set; }
  public virtual int WeaponLv { get; protected set; }

  /// <summary>
  /// Absolute time before which the gun may not fire.
  /// </summary>
  protected float busy;
  /// <summary>
  /// Absolute end of the current firing window; SpreadAngle reads it to tell whether shots are
  /// consecutive.
  /// </summary>
  private float firing;
  private float maxSpreadAgle;
  /// <summary>
  /// Count of consecutive shots, reset to 0 when the gap exceeds one fire interval plus a frame.
  /// </summary>
  private int shootTimes;

  protected Agent Owner { get; private set; }

  public Transform ShotTransform
  {
    get { return shotTransform; }
  }

  protected AudioSource Audio { get; set; }

  public float TimeReload { get { return timeReload; } }
  public float Dispersion { get { return dispersionModif; } set { dispersionModif = value; } }
  public float FireTime { get { return fireTime; } }

  public int MaxAmmoInClip { get { return maxAmmoInClipRecomputed; } }
  public int MaxAmmoInWeapon { get { return MaxAmmoRecomputed; } }
  public int ClipAmmo
  {
    get { return ammoInClip; }
    // The clamp applies only through this property; Fire, Reload and SetAmmo write the field
    // directly.
    protected set { ammoInClip = Mathf.Clamp(value, 0, MaxAmmoInClip); }
  }
  public int WeaponAmmo
  {
    get { return ammoInWeapon; }
    protected set { ammoInWeapon = Mathf.Clamp(value, 0, MaxAmmoInWeapon); }
  }

  public bool IsProxy { get { return Owner.IsProxy; } }
  public bool IsOutOfAmmo { get { return ammoInClip == 0 && ammoInWeapon == 0; } }
  public bool HasAnyAmmo { get { return ClipAmmo + WeaponAmmo > 0; } }
  public bool IsFullyLoaded { get { return ClipAmmo == MaxAmmoInClip; } }
  public bool IsFullAuto { get; set; }

  public virtual GunData WeaponData
  {
    get { return InitProjSettings.gunData; }
  }

  protected int bulletIndex = 0;
  public bool IsBusy()
  {
    return busy > Time.timeSinceLevelLoad;
  }

  public bool IsFiring()
  {
    return firing > Time.timeSinceLevelLoad;
  }

  /// <summary>
  /// Max keeps the later deadline, so this only ever extends: with busy at 10.5 and now at 10.0,
  /// SetBusy(0.2) gives 10.2 and busy stays 10.5.
  /// </summary>
  public void SetBusy(float busyTime)
  {
    busy = Mathf.Max(Time.timeSinceLevelLoad + busyTime, busy);
  }

  public void SetFiring(float time)
  {
    firing = Mathf.Max(Time.timeSinceLevelLoad + time, firing);
  }

  public virtual bool PreparedForFire
  {
    get { return true; }
  }

  #region API
  public virtual void PrepareForFire(bool Prepare)
  {
  }

  /// <summary>
  /// Must run before the other members, since they read Owner, Audio and InitProjSettings.
  /// </summary>
  public virtual void Initialize(Agent agent, GunData gunData)
  {
    Owner = agent;
    Audio = GetComponent<AudioSource>();
    // Origin used by the two-argument Fire.
    shotTransform = transform.FindChild("Shoot");
    IsFullAuto = true;
    if (Owner.IsOwner)
    {
      var renders = gameObject.GetComponentsInChildren<MeshRenderer>();
      foreach (MeshRenderer r in renders)
      {
        // Runs only for the owner's own weapon; Renderer.material gives each renderer its own
        // material instance.
        r.material.EnableKeyword("FOG_OFF");
      }
    }
    InitProjSettings = new Projectile.InitSettings();
    InitProjSettings.gunData = gunData;
    InitProjSettings.Impulse = 1900;
    InitProjSettings.agent = Owner;
    InitProjSettings.ignoreTransform = Owner.Transform;
    WeaponID = gunData.WeaponConfig.id;
    WeaponLv = gunData.Level;
    ProjType = (ProjectileType)gunData.WeaponConfig.projectileType;
    MaxAmmoRecomputed = int.MaxValue;
    // Clip capacity is the gun's clip plus the equipment magazine bonus plus the talent bonus
    // added below, e.g. 30 + 5 + 2 = 37.
    maxAmmoInClipRecomputed = (int)gunData.MaxAmmoInClip + (int)EquipDataMgr.Instance.GetEquipPropertyMagSize();
    // 2 in PVP levels, 1 otherwise; passed to the talent lookups.
    var modeType = LevelSys.Instance.GetLevelType() != LevelType.Level_PVP_Type ? 1 : 2;
    var ammodneed = (int)agent.BlackBoard.TalentAddenData.AmmoAdden(gunData.WeaponConfig.weaponType, modeType);
    maxAmmoInClipRecomputed += ammodneed;
    // The capacity must be final before this, because the ClipAmmo setter clamps against
    // MaxAmmoInClip; the clip starts full.
    ClipAmmo = (int)gunData.MaxAmmoInClip + (int)EquipDataMgr.Instance.GetEquipPropertyMagSize();
    ClipAmmo += ammodneed;
    fireTime = InitProjSettings.gunData.FireInterval;
    // The muzzle flash stays up for 80% of the fire interval.
    defaultSplashTime = fireTime * 0.8f;
    showSpeadAgle = 0;
    maxAngleParam = gunData.WeaponConfig.maxAngleParam;
    precision = gunData.WeaponConfig.precision + EquipDataMgr.Instance.GetEquipPropertyPrecision() + agent.BlackBoard.TalentAddenData.AllModePrecisionAdden();
    // E.g. maxAngleParam 10 and precision 60 give 10 * 40 / 100 = 4 degrees; precision 100 gives
    // 0.
    maxSpreadAgle = maxAngleParam * (100 - precision) / 100;
    timesSpreadAgle = gunData.WeaponConfig.timesSpreadAgle;
    retractTime = gunData.WeaponConfig.retractTime;
    ridiusParam = gunData.WeaponConfig.ridiusParam;
    // Mirrors the ammo into gunData so readers of gunData see the current counts.
    InitProjSettings.gunData.AmmoInClip = ammoInClip;
    InitProjSettings.gunData.MaxAmmoInClip = MaxAmmoInClip;
    if (ProjectileManager.Instance != null)
      ProjectileManager.Instance.PreCacheProjectile(ProjType, 5);

    //宏观
    //火焰和激光必然是 自动的
    if (ProjType == ProjectileType.Laser || ProjType == ProjectileType.Flame)
    {
      // Laser and flame are forced to full auto, and this is written back into gunData too.
      IsFullAuto = true;
      gunData.isAutoFull = true;
    }

    if (muzzle != null)
      MuzzleStdScale = muzzle.transform.localScale.x;
  }

  void OnDestroy()
  {
  }

  /// <summary>
  /// Reload time is reloadSpeed * (1 + equipment + talent), e.g. 2 * (1 + 0.1 - 0.2) = 1.8 s; the
  /// gun is then parented with an identity local transform.
  /// </summary>
  public virtual void LinkToOwner(Agent owner, Transform linkTo)
  {
    var modeType = LevelSys.Instance.GetLevelType() != LevelType.Level_PVP_Type ? 1 : 2;
    var ephanttime = EquipDataMgr.Instance.GetEquipPropertyReload();
    var telentADD = owner.BlackBoard.TalentAddenData.ReloadCDAdden(InitProjSettings.gunData.WeaponConfig.weaponType, modeType);
    timeReload = InitProjSettings.gunData.curAttr.reloadSpeed * (1 + ephanttime + telentADD);
    transform.parent = linkTo;
    transform.localPosition = Vector3.zero;
    transform.localEulerAngles = Vector3.zero;
    transform.localScale = Vector3.one;
    if (owner.IsOwner == false)
    {
      // Runs after parenting, so the gun is already inside linkTo's hierarchy.
      UnGfx.SetLayerRecursively(linkTo, linkTo.gameObject.layer);
    }
    ShowWeapon(true);
  }

  /// <summary>
  /// Fires from the Shoot child's current position.
  /// </summary>
  public virtual void Fire(Vector3 dir, Vector3 desiredTargetPos)
  {
    this.Fire(shotTransform.position, dir, desiredTargetPos);
  }

  public virtual void Fire(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    // Proxies skip the ammo and busy checks, so a replicated shot is always played.
    if (!IsProxy)
    {
      if (ClipAmmo == 0 || IsBusy())
        return;
    }
    

    bulletIndex++;
    // The index wraps at 10000. Every buffStepSize-th shot carries buffId: with a step of 3, shots
    // 3, 6 and 9 do. The step must be nonzero, because integer modulo by zero throws.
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

    SpawnProjectile(fromPos, direction, desiredTargetPos);

    if (muzzle != null)
    {
      // Scale is jittered between 0.95 and 1.1 of the standard, and roll is a whole degree from 0
      // to 49 (the int overload excludes its max).
      float radomScaleValue = Random.Range(0.95f, 1.1f);
      muzzle.transform.localScale = new Vector3(radomScaleValue, radomScaleValue, radomScaleValue) * MuzzleStdScale;
      muzzle.transform.localEulerAngles = new Vector3(muzzle.transform.localEulerAngles.x,
                                                      muzzle.transform.localEulerAngles.y,
                                                      Random.Range(0, 50));
      muzzle.SetActive(true);
    }

    // Update hides the muzzle once this runs out.
    splashTime = defaultSplashTime;

    if (shells != null)
    {
      shells.Play();
    }
      ammoInClip--;
      InitProjSettings.gunData.AmmoInClip = ammoInClip;
      InitProjSettings.gunData.MaxAmmoInClip = MaxAmmoInClip;
    // Must come before SetFiring below, since SpreadAngle compares against the previous firing
    // time.
    if (Owner.IsOwner)
      SpreadAngle();
    // This compensates for frame lateness. With fireTime 0.1, busy at 5.00 and now at 5.03, the
    // excess is 0.03 and busyTime is 0.07, so the next shot is allowed at 5.10. After an idle gap
    // longer than fireTime the excess is 0 and the full 0.1 applies.
    float exceededFirePeriod = Time.timeSinceLevelLoad - busy > fireTime ? 0 : Time.timeSinceLevelLoad - busy;
    float busyTime = fireTime - exceededFirePeriod;
    SetBusy(busyTime);
    SetFiring(busyTime);
    if (GameZone.Instance != null && Owner.IsOwner)
    {
      GameZone.Instance.SendFactToEnemies(Owner, Owner, EventTypes.EnemyFire, 30f, 10);
    }

    Messenger.Broadcast("MSG_WEAPON_DATA_UPDATE");
  }

  protected virtual void SpawnProjectile(Vector3 fromPos, Vector3 direction, Vector3 desiredTargetPos)
  {
    // The cone angle is random from 0 to Dispersion plus the current spread, e.g. 0 to 3.1 with
    // 1.1 + 2.
    float angleOfCone = Dispersion + showSpeadAgle;
    angleOfCone = Random.Range(0, angleOfCone);
    direction = UnGfx.RandomVectorInsideCone(direction, angleOfCone);
    InitProjSettings.agent = Owner;
    InitProjSettings.ignoreTransform = Owner.Transform;
    ProjectileManager.Instance.SpawnProjectile(ProjType, fromPos, direction, InitProjSettings);
  }

  protected virtual void PlaySoundFire()
  {
    // The EnableSound cvar defaults to true.
    var enableSound = CVar.GetSafeCvar("EnableSound", true).Boolean;
    if (!enableSound)
    {
      return;
    }

    AudioClip clip;
    if (Owner.IsOwner)
      clip = soundsSetupPlayer.fire;
    else
      clip = soundsSetupAI.fire;
    // A playing clip is restarted, so rapid shots cut off the previous one.
    if (Audio.isPlaying)
    {
      Audio.Stop();
      if (Audio.clip != clip)
        Audio.clip = clip;
      Audio.Play();
    }
    else
    {
      Audio.clip = clip;
      Audio.Play();
    }
  }

  public virtual void Reload()
  {
    if (Owner.IsOwner)
    {
      if (soundsSetupPlayer.reload != null)
        Owner.SoundPlay(soundsSetupPlayer.reload);
    }
    else if (Owner.IsProxy)
    {
      if (soundsSetupAI.reload != null)
        Owner.SoundPlay(soundsSetupAI.reload);
    }

    // A cap of -1 refills the clip without drawing on reserve.
    if (MaxAmmoInWeapon == -1)
    {
      ammoInClip = MaxAmmoInClip;
    }
    else if (ammoInWeapon > 0)
    {
      // Example with a 30-round clip holding 12: reserve 10 gives clip 22 and reserve 0, while
      // reserve 100 gives clip 30 and reserve 82.
      int needed = MaxAmmoInClip - ammoInClip;
      if (ammoInWeapon < needed)
      {
        ammoInClip += ammoInWeapon;
        ammoInWeapon = 0;
      }
      else
      {
        ammoInClip = MaxAmmoInClip;
        ammoInWeapon -= needed;
      }
    }
    InitProjSettings.gunData.AmmoInClip = ammoInClip;
    InitProjSettings.gunData.MaxAmmoInClip = MaxAmmoInClip;
    // The ammo moves at once; the busy window is what blocks firing until the reload time has
    // passed.
    Owner.BlackBoard.ReloadEndTime = Time.timeSinceLevelLoad + timeReload;
    SetBusy(timeReload);
    Messenger.Broadcast("MSG_WEAPON_DATA_UPDATE");
  }

  /// <summary>
  /// Bypasses the clamps in ClipAmmo and WeaponAmmo.
  /// </summary>
  public void SetAmmo(int ammoInClip, int ammoInWeapon)
  {
    this.ammoInClip = ammoInClip;
    this.ammoInWeapon = ammoInWeapon;
  }

  /// <summary>
  /// Writes into the shared gunData attributes that spawned projectiles receive.
  /// </summary>
  public void SetDamage(int damage)
  {
    InitProjSettings.gunData.curAttr.firePower = damage;
  }

  public void ShowWeapon(bool show)
  {
    gameObject.SetActive(show);
    // Audio is set in Initialize, so this must run after it.
    Audio.clip = null;
    if ((bool)muzzle)
      muzzle.SetActive(false);
  }
  #endregion

  #region inherited
  protected virtual void Update()
  {
    // update muzzle splash
    splashTime -= Time.deltaTime;
    // Runs even before an owner exists. After hiding the muzzle, the countdown restarts at a
    // random 0.05 to 0.10 s.
    if (splashTime <= 0 && (bool) muzzle && muzzle.activeSelf)
    {
      splashTime = Random.Range(0.03f, 0.08f) + 0.02f;
      muzzle.SetActive(false);
    }
    
    if (Owner == null)
    {
      return;
    }

    if (Owner.IsOwner)
    {
      ///准星提示的圈
      if (showSpeadAgle > 0)
      {
        // The rate is set in SpreadAngle as spread / retractTime, so spread reaches zero about
        // retractTime after the last shot, e.g. 3 degrees over 0.3 s at 10 degrees per second.
        showSpeadAgle -= Time.deltaTime * timesRetractAgle;
        if (showSpeadAgle <= 0)
        {
          showSpeadAgle = 0;
        }
       
          // Radius is ridiusParam * tan(spread), e.g. 2 * tan(45°) = 2.
          showRaius = ridiusParam * Mathf.Tan(Mathf.Deg2Rad * showSpeadAgle);
          Owner.BlackBoard.radiusDistant = showRaius;
      }
      else
      {
          showRaius = 0;
          Owner.BlackBoard.radiusDistant = 0;
      }
      ////准星提示的圈结束
    }
  }
  #endregion

  #region private funcs
  /// <summary>
  /// A shot counts as consecutive if it comes within fireTime plus one frame after the previous
  /// firing deadline. The first shot adds nothing, the second adds timesSpreadAgle then scales by
  /// 0.2, the third scales by 0.5, and later shots add it in full, all capped at maxSpreadAgle.
  /// With a step of 1 from 0 this gives 0.2, then 0.6, 1.6, 2.6.
  /// </summary>
  public void SpreadAngle()
  {
    if (Time.timeSinceLevelLoad - firing <= fireTime + Time.deltaTime)
    {
      shootTimes++;
    }
    else
    {
      shootTimes = 0;
    }

    if (shootTimes <= 2)
    {
      if (shootTimes == 0)
      {
      }
      else if (shootTimes == 1)
      {
        showSpeadAgle += timesSpreadAgle;
        showSpeadAgle = showSpeadAgle * 0.2f;
        if (showSpeadAgle > maxSpreadAgle)
        {
          showSpeadAgle = maxSpreadAgle;
        }
        if (CameraFireShake.Instance != null)
        {
          CameraFireShake.Instance.shake(shootTimes);
        }
      }
      else
      {
        showSpeadAgle += timesSpreadAgle;
        showSpeadAgle = showSpeadAgle * 0.5f;
        if (showSpeadAgle > maxSpreadAgle)
        {
          showSpeadAgle = maxSpreadAgle;
        }
        if (CameraFireShake.Instance != null)
        {
          CameraFireShake.Instance.shake(shootTimes);
        }
      }
      timesRetractAgle = showSpeadAgle / retractTime;
    }
    else
    {
      showSpeadAgle += timesSpreadAgle;
      if (showSpeadAgle > maxSpreadAgle)
      {
        showSpeadAgle = maxSpreadAgle;
      }
      if (CameraFireShake.Instance != null)
      {
        CameraFireShake.Instance.shake(shootTimes);
      }
      timesRetractAgle = showSpeadAgle / retractTime;
    }
  }

  #endregion
}
