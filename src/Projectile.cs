using UnityEngine;

/// <summary>
/// One shot, taken from ProjectileManager's pool. A bullet flies along its forward axis at its speed
/// (or is moved by a launching component, see ILaunching) and each frame tests the stretch it flew
/// with a ray: the first collider that is not the shooter's stops it, and if the collider has a
/// HitZone (on it or above it) the zone's owner takes the hit through OnProjectileHit; an owner that
/// sets IgnoreThisHit lets it fly on. A grenade (Mgl) explodes where it stops. A beam (Flame, Laser,
/// Boss1Laser) stays where the weapon holds it while it is fired again and strikes the first target
/// in its length once per fire interval.
/// </summary>
public class Projectile : MonoBehaviour
{
    /// <summary>
    /// What the weapon gives each shot. A Speed of 0 is filled with the projectile's own speed.
    /// </summary>
    public class InitSettings
    {
        public GunData gunData;
        public Agent agent;
        public Transform ignoreTransform;
        public float Impulse;
        public float Speed;
        public int BuffId;
    }

    private const int HitMask = ~((1 << ObjectLayer.IgnoreRayCast) | (1 << ObjectLayer.UI));

    public ProjectileType ProjType = ProjectileType.Bullet;
    public float Speed = 80f;
    //子弹、榴弹的射程，光束的长度
    public float MaxDistance = 100f;
    public float ExplosionRadius = 4f;
    //光束停止续射后保留的时间
    public float BeamKeepTime = 0.2f;

    public Agent Agent { get; private set; }
    public GunData Gundata { get; private set; }
    public float Impulse { get; private set; }
    public int BuffID { get; private set; }
    public int WeaponID { get; private set; }
    public int ItemID { get; private set; }
    public float CritDamage { get; private set; }
    public Vector3 HitPosition { get; private set; }
    public bool IgnoreThisHit { get; set; }
    public bool SpawnHitEffects { get; set; }

    private Transform ignoreTransform;
    private float speed;
    private Vector3 lastPos;
    private float flyDistance;
    private float keepUntil;
    private float nextStrikeTime;
    private bool finished = true;
    private static RaycastHit[] s_hits = new RaycastHit[16];

    private bool IsBeam
    {
        get { return ProjType == ProjectileType.Flame || ProjType == ProjectileType.Laser || ProjType == ProjectileType.Boss1Laser; }
    }

    public bool IsFinished()
    {
        return finished;
    }

    public void ProjectileInit(Vector3 fromPos, Vector3 direction, InitSettings settings)
    {
        if (settings.Speed <= 0)
        {
            settings.Speed = Speed;
        }
        // 开火后武器再改设置，不影响飞行中的子弹
        Agent = settings.agent;
        Gundata = settings.gunData;
        Impulse = settings.Impulse;
        BuffID = settings.BuffId;
        ignoreTransform = settings.ignoreTransform;
        speed = settings.Speed;
        WeaponID = Gundata.WeaponConfig.id;
        CritDamage = Random.value < Gundata.curAttr.crit ? 1.5f : 1f;
        IgnoreThisHit = false;
        SpawnHitEffects = true;

        transform.position = fromPos;
        if (direction != Vector3.zero)
        {
            transform.forward = direction;
        }
        lastPos = fromPos;
        keepUntil = Time.time + BeamKeepTime;
        if (finished)
        {
            // 新的一发：上次的飞行轨迹作废，由武器重新发射
            foreach (ILaunching launching in GetComponents<ILaunching>())
            {
                launching.Stop();
            }
            flyDistance = 0;
            nextStrikeTime = 0;
            finished = false;
            gameObject.SetActive(true);
        }
    }

    void Update()
    {
        if (finished)
        {
            return;
        }
        if (IsBeam)
        {
            if (Time.time > keepUntil)
            {
                Finish();
            }
            else if (Time.time >= nextStrikeTime)
            {
                nextStrikeTime = Time.time + Gundata.FireInterval;
                Strike(transform.position, transform.forward, MaxDistance);
            }
            return;
        }

        bool launched = false;
        foreach (ILaunching launching in GetComponents<ILaunching>())
        {
            launched |= launching.IsLaunching();
        }
        Vector3 from = lastPos;
        if (!launched)
        {
            transform.position = from + transform.forward * speed * Time.deltaTime;
        }
        Vector3 step = transform.position - from;
        lastPos = transform.position;
        flyDistance += step.magnitude;
        if (step != Vector3.zero && Strike(from, step, step.magnitude))
        {
            Finish();
        }
        else if (flyDistance >= MaxDistance)
        {
            if (ProjType == ProjectileType.Mgl)
            {
                Explode(transform.position);
            }
            Finish();
        }
    }

    /// <summary>
    /// Tests the ray and hits the first collider on it that counts; true when one was struck.
    /// </summary>
    private bool Strike(Vector3 from, Vector3 dir, float distance)
    {
        int count = Physics.RaycastNonAlloc(from, dir, s_hits, distance, HitMask, QueryTriggerInteraction.Ignore);
        // 按距离从近到远
        for (int i = 1; i < count; i++)
        {
            for (int j = i; j > 0 && s_hits[j].distance < s_hits[j - 1].distance; j--)
            {
                RaycastHit tmp = s_hits[j];
                s_hits[j] = s_hits[j - 1];
                s_hits[j - 1] = tmp;
            }
        }
        for (int i = 0; i < count; i++)
        {
            Transform target = s_hits[i].transform;
            if (IsUnder(target, ignoreTransform))
            {
                continue;
            }
            // 起点就在碰撞体里时没有碰撞点
            HitPosition = s_hits[i].distance > 0 ? s_hits[i].point : from;
            if (ProjType == ProjectileType.Mgl)
            {
                Explode(HitPosition);
                return true;
            }
            HitZone zone = null;
            for (Transform t = target; t != null && zone == null; t = t.parent)
            {
                zone = t.GetComponent<HitZone>();
            }
            if (zone != null)
            {
                IgnoreThisHit = false;
                zone.OnProjectileHit(this);
                if (IgnoreThisHit)
                {
                    continue;
                }
            }
            if (SpawnHitEffects)
            {
                CombatEffectsManager.Instance.PlayHitEffect(target.gameObject, HitPosition, -dir, ProjType, Agent);
            }
            return true;
        }
        return false;
    }

    private void Explode(Vector3 pos)
    {
        ExplosionImpulse explosion = new ExplosionImpulse();
        explosion.Agent = Agent;
        explosion.Damage = Gundata.curAttr.firePower * CritDamage;
        explosion.WeaponID = WeaponID;
        explosion.WeaponType = Gundata.WeaponConfig.weaponType;
        explosion.BuffID = BuffID;
        explosion.Explode(pos, ExplosionRadius, Impulse);
        CombatEffectsManager.Instance.PlayHitEffect(gameObject, pos, Vector3.up, ProjType, Agent);
    }

    private static bool IsUnder(Transform t, Transform root)
    {
        for (; t != null && root != null; t = t.parent)
        {
            if (t == root)
            {
                return true;
            }
        }
        return false;
    }

    private void Finish()
    {
        finished = true;
        foreach (ILaunching launching in GetComponents<ILaunching>())
        {
            launching.Stop();
        }
        gameObject.SetActive(false);
    }
}
