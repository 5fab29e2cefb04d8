using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 一把枪的数据。玩家的枪按等级与品阶从 WeaponPromote 计算属性（id 为武器 id*100+品阶，火力每级加
/// firePowerUp），升级消耗读 WeaponLvupCost（id 为当前等级）；敌人的枪读 WeaponDataEnemy（id 为武器
/// id*1000+等级）。弹夹数据在战斗中由武器写回，Reset 恢复。
/// </summary>
public class GunData : ActorDataComp
{
    /// <summary>
    /// 枪的等级上限
    /// </summary>
    public const int MaxLevel = 40;

    public ObscuredInt UniqueID;
    public WeaponConfig WeaponConfig;
    public ObscuredInt WeaponID;
    public ObscuredInt WeaponLv;
    public ObscuredInt WeaponQuality;       // 武器品质
    public ObscuredInt WeaponQualityGrade;  // 品阶
    public ObscuredInt WeaponMaxLv;
    public ObscuredInt WeaponMaxQualityGrade;
    public ObscuredInt LevelUpCostNum;      // 升到下一级的金币

    public WeaponPromote curAttr;   // 当前属性
    public WeaponPromote nextAttr;  // 下一级的属性
    public WeaponPromote maxAttr;   // 满级满阶的属性
    public ObscuredInt curCombatPower;

    public ObscuredInt AmmoInClip;
    public ObscuredInt MaxAmmoInClip;
    public bool isAutoFull;

    public ObscuredInt Level
    {
        get { return WeaponLv; }
    }

    /// <summary>
    /// 两发之间的秒数，fireRate 为每分钟发数
    /// </summary>
    public float FireInterval
    {
        // At 600 rounds per minute this gives 0.1 s. A fireRate of 0 gives positive infinity
        // rather than an exception.
        get { return 60f / curAttr.fireRate; }
    }

    /// <summary>
    /// 玩家的枪
    /// </summary>
    public void Init(int weaponID, int level, int quality, int qualityGrade)
    {
        SetWeapon(weaponID, level);
        WeaponQuality = quality;
        WeaponQualityGrade = qualityGrade;
        WeaponMaxLv = MaxLevel;
        int maxGrade = qualityGrade;
        // This probes grades upward until a row is missing. For weapon 12 at grade 2 it checks
        // 1203, then 1204, and so on. Grades must stay below 100 and have no gaps.
        while (DataCenter.Instance.WeaponPromoteDB[weaponID * 100 + maxGrade + 1] != null)
        {
            maxGrade++;
        }
        WeaponMaxQualityGrade = maxGrade;
        // The cost row is keyed by the current level. A missing row, such as at the top level,
        // leaves the cost at 0.
        WeaponLvupCost cost = DataCenter.Instance.WeaponLvupCostDB[level];
        LevelUpCostNum = cost != null ? cost.cost : 0;

        curAttr = GetAttr(level, qualityGrade);
        // At MaxLevel the next attributes are the same as the current ones.
        nextAttr = GetAttr(level < MaxLevel ? level + 1 : level, qualityGrade);
        maxAttr = GetAttr(MaxLevel, maxGrade);
        curCombatPower = GetCombatPower(curAttr);
        // Reset reads curAttr.magazineSize, so it must run after curAttr is set.
        Reset();
    }

    /// <summary>
    /// 敌人（及手雷）的枪，只有当前属性
    /// </summary>
    public void EnemyInit(ObscuredInt weaponID, ObscuredInt level)
    {
        SetWeapon(weaponID, level);
        WeaponMaxLv = level;
        // The key is id*1000+level, so weapon 12 at level 3 reads 12003. The row must exist.
        WeaponDataEnemy row = DataCenter.Instance.WeaponDataEnemyDB[weaponID * 1000 + level];
        curAttr = new WeaponPromote
        {
            id = row.id,
            weaponId = weaponID,
            firePower = row.firePower,
            magazineSize = row.magazineSize,
            crit = row.crit,
            fireRate = row.fireRate,
            reloadSpeed = row.reloadSpeed,
            penetrate = row.penetrate,
            headshotDamage = row.headshotDamage,
            diffuseRatio = row.diffuseRatio,
            buffId = row.buffId,
            buffStepSize = row.buffStepSize,
        };
        // next and max point to the same object as cur, so a change to one shows in all three.
        nextAttr = curAttr;
        maxAttr = curAttr;
        curCombatPower = GetCombatPower(curAttr);
        Reset();
    }

    /// <summary>
    /// 战斗结束后恢复弹夹（战斗中武器会把加成后的弹夹写回这里）
    /// </summary>
    public void Reset()
    {
        MaxAmmoInClip = curAttr.magazineSize;
        AmmoInClip = MaxAmmoInClip;
    }

    void SetWeapon(int weaponID, int level)
    {
        WeaponID = weaponID;
        WeaponLv = level;
        WeaponConfig = DataCenter.Instance.WeaponConfigDB[weaponID];
    }

    WeaponPromote GetAttr(int level, int grade)
    {
        WeaponPromote row = DataCenter.Instance.WeaponPromoteDB[WeaponID * 100 + grade];
        // The row is cloned so that changing firePower does not alter the shared table row.
        WeaponPromote attr = (WeaponPromote)row.Clone();
        // firePower grows linearly with level. A base of 100 with firePowerUp 5 gives 145 at level
        // 10.
        attr.firePower = row.firePower + row.firePowerUp * (level - 1);
        return attr;
    }

    /// <summary>
    /// 战斗力：暴击与穿透放大的火力，加上弹夹与射速
    /// </summary>
    static int GetCombatPower(WeaponPromote attr)
    {
        // With firePower 100, crit 0.2, penetrate 0.1, magazine 30 and fireRate 600, this gives
        // 132 + 30 + 60 = 222. The result is truncated to an int.
        return (int)(attr.firePower * (1f + attr.crit) * (1f + attr.penetrate) + attr.magazineSize + attr.fireRate / 10f);
    }
}
