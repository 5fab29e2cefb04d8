 /*
  * Builds and caches the combat attributes of a player or enemy role from data tables: base stats,
  * default weapons, grenade, skills with their release order and delays, and talents. Create
  * returns one shared instance per role id and side and takes new ones from a pool filled by
  * PreCache and Collect. Alloc clears a pooled instance's lists before SetRoleAttr refills them.
  * Player weapons come from the gun equipped at creation time, and enemy weapons from a
  * comma-separated list of packed ids. Clone gives a copy with its own attribute records and
  * weapon list.
  */
 using System;
 using System.Collections.Generic;
 using UnityEngine.Serialization;
 using UnityEngine;
 using LuaInterface;
 using CodeStage.AntiCheat.ObscuredTypes;


[SerializeField]
 public class RoleAttr : ICloneable
{
    /// <summary>
    /// Selects which record MaxHP reads; a reused instance still holds the other side's record from
    /// its previous role.
    /// </summary>
    bool isPlayer;
    PlayerAttr pAttr;
    EnemyAttr eAttr;

    [NonSerialized]
    public GunData GrenadeData;

    [NonSerialized]
    public List<GunData> defaultWeapons = new List<GunData>();
    [NonSerialized]
    public Dictionary<int,SkillData> defaultSkills = new Dictionary<int,SkillData>();
    [NonSerialized]
    public List<int> skillSeqs = new List<int>();
    
	/// <summary>
	/// 声明延迟队列.
	/// </summary>
    [NonSerialized]
    public List<float> delaySeqs = new List<float>();
    [NonSerialized]
    public List<int> talents = new List<int>();
	
	/// <summary>
	/// 默认构造函数
	/// </summary>
	RoleAttr()
	{
		
	}
    RoleAttr(int roleId,bool isPlayer)
    {
        SetRoleAttr(roleId, isPlayer);
    }

    /// <summary>
    /// Players and enemies are cached apart, so the same role id can exist on both sides.
    /// </summary>
    static Dictionary<int, RoleAttr> pAttrs = new Dictionary<int, RoleAttr>();
    static Dictionary<int, RoleAttr> eAttrs = new Dictionary<int, RoleAttr>();
    static Queue<RoleAttr> cache = new Queue<RoleAttr>();

    /// <summary>
    /// Pooled instances start empty and are filled only when Alloc hands them out.
    /// </summary>
    public static void PreCache(int n=8)
    {
        for (int i = 0; i < n; i++)
        {
            cache.Enqueue(new RoleAttr());
        }
    }

    /// <summary>
    /// The lists must be cleared because SetRoleAttr only appends; otherwise a reused instance
    /// would carry the previous role's weapons and skills.
    /// </summary>
    static RoleAttr Alloc(int roleId, bool isPlayer)
    {
        if (cache.Count > 0)
        {
            RoleAttr rAttr = cache.Dequeue();
            rAttr.GrenadeData = null;
            rAttr.defaultWeapons.Clear();
            rAttr.defaultSkills.Clear();
            rAttr.skillSeqs.Clear();
            rAttr.delaySeqs.Clear();
            rAttr.talents.Clear();
            rAttr.SetRoleAttr(roleId, isPlayer);
            return rAttr;
        }
        return new RoleAttr(roleId, isPlayer);
    }


	/// <summary>
	/// 回收rattr
	/// </summary>
	/// <param name="attr">Attr.</param>
	public static void Collect(RoleAttr attr)
	{
		// Any id in pAttrs or eAttrs that still maps to the instance is removed, so a later Alloc
		// cannot give the same object to another role id while Create still returns it.
		Unmap(pAttrs, attr);
		Unmap(eAttrs, attr);
		cache.Enqueue(attr);
	}

	/// <summary>
	/// Keys are collected first and removed afterwards because a Dictionary cannot be changed while
	/// it is being enumerated.
	/// </summary>
	static void Unmap(Dictionary<int, RoleAttr> map, RoleAttr attr)
	{
		List<int> keys = new List<int>();
		foreach (var pair in map)
		{
			if (pair.Value == attr)
			{
				keys.Add(pair.Key);
			}
		}
		for (int i = 0; i < keys.Count; i++)
		{
			map.Remove(keys[i]);
		}
	}
	
	/// <summary>
	/// 根据角色id和角色属性类型创建实例(缓存机制)
	/// </summary>
	/// <param name="roleId">Role identifier.</param>
	/// <param name="isPlayer">If set to <c>true</c> is player.</param>
    public static RoleAttr Create(int roleId, bool isPlayer)
    {
        // Later calls with the same id return the cached instance unchanged, even if the equipped
        // gun has changed since.
        if (isPlayer)
        {
            RoleAttr rAttr = null;
            if (!pAttrs.TryGetValue(roleId, out rAttr))
            {
                rAttr = Alloc(roleId, isPlayer);
                pAttrs[roleId] = rAttr;
            }
            return rAttr;            
        }

        RoleAttr eAttr = null;
        if (!eAttrs.TryGetValue(roleId, out eAttr))
        {
            eAttr = Alloc(roleId, isPlayer);
            eAttrs[roleId] = eAttr;
        }
        return eAttr;
    }
	
	/// <summary>
	/// 创建头 测试数据
	/// </summary>
	/// <returns>The test.</returns>
	/// <param name="isPlayer">If set to <c>true</c> is player.</param>
    public static RoleAttr CreateTest(bool isPlayer)
    {
        // Uses fixed ids and builds a fresh instance instead of taking one from the pool; the
        // entries share the Create caches for those ids.
        if (isPlayer)
        {
            int roleId = 100000;
            RoleAttr rAttr = null;
            if (!pAttrs.TryGetValue(roleId, out rAttr))
            {
                rAttr = new RoleAttr(roleId, isPlayer);
                pAttrs[roleId] = rAttr;
            }
            return rAttr;
        }

        int enemyId = 200000;
        RoleAttr eAttr = null;
        if (!eAttrs.TryGetValue(enemyId, out eAttr))
        {
            eAttr = new RoleAttr(enemyId, isPlayer);
            eAttrs[enemyId] = eAttr;
        }
        return eAttr;
    }
    
	/// <summary>
	/// 设置角色属性
	/// </summary>
	/// <param name="roleId">Role identifier.</param>
	/// <param name="isPlayer">If set to <c>true</c> is player.</param>
    void SetRoleAttr(int roleId, bool isPlayer)
    {
        this.isPlayer = isPlayer;

        int skillSeqId = 0;
        string talent = string.Empty;

        if (isPlayer)
        {
			//表示拿表中的数据
            pAttr = DataCenter.Instance.PlayerAttrDB[roleId];

            skillSeqId = pAttr.skillSeq;
            talent = pAttr.talents;
        }
        else
        {
            eAttr = DataCenter.Instance.EnemyAttrDB[roleId];
            skillSeqId = eAttr.skillSeq;
        }

        if (isPlayer)
        {
            GunData mainWeapon = new GunData();
            // Only the gun in equip slot 0 becomes a player's default weapon.
            int tempWeaponId = (int)GunMgr.Instance.GetEquipWeaponByIndex(0).WeaponID;
            int tempWeaponLV = (int)GunMgr.Instance.GetEquipWeaponByIndex(0).WeaponLv;
            int tempQuality = (int)GunMgr.Instance.GetEquipWeaponByIndex(0).WeaponQuality;
            int tempQualityGrade = (int)GunMgr.Instance.GetEquipWeaponByIndex(0).WeaponQualityGrade;

            mainWeapon.Init((ObscuredInt)tempWeaponId, (ObscuredInt)tempWeaponLV, (ObscuredInt)tempQuality, (ObscuredInt)tempQualityGrade);
            defaultWeapons.Add(mainWeapon);
            GrenadeData = new GunData();
            // The player grenade is fixed at 9901 with second argument 1 and is not read from
            // equipment.
            GrenadeData.EnemyInit((ObscuredInt)9901, (ObscuredInt)1);
        }
        else
        {
            //将字符串根据“，”分割成数组
            string[] strWeapons = eAttr.weaponIds.Split(',');
            for (int i = 0; i < strWeapons.Length; i++)
            {
                // TryParse sets temp to 0 on failure, so an unparsable entry becomes 0 and 0
                // rather than this value; "1101005" gives 1101 and 5.
                int temp = 1101001;
                int.TryParse(strWeapons[i],out temp);
                int weaponId = temp/1000;
                int weaponL = temp % 1000;
                GunData gun = new GunData();
                gun.EnemyInit((ObscuredInt)weaponId, (ObscuredInt)weaponL);
                // Ids above 9900 are treated as grenades, and if several are listed the last one
                // wins.
                if (weaponId > 9900)
                {
                    //枪械 id 大于9900是为手雷
                    GrenadeData = gun;
                }
                else
                {
                    defaultWeapons.Add(gun);
                }
            }
        }


        // 获取技能数据
        if (skillSeqId != 0)
        {
            // A seq id with no table row leaves skills, order and delays empty.
            SkillSeq skillSeq = DataCenter.Instance.SkillSeqDB[skillSeqId];
            if (skillSeq != null)
            {
                string[] strSkills = skillSeq.skills.Split(',');
                for (int i = 0; i < strSkills.Length; i++)
                {
                    int skillId = 0;
                    if (int.TryParse(strSkills[i], out skillId))
                    {
                        SkillData skillData = DataCenter.Instance.SkillDataDB[skillId];
                        if (skillData != null)
                        {
                            skillData.Parse();
                            // Dictionary.Add throws if a skill id appears twice in the list; the
                            // isParse flag keeps Parse from repeating work.
                            defaultSkills.Add(skillId, skillData);
                        }
                        else
                        {
                            Debugger.Log("Get SkillData is NULL !");
                        }
                    }
                }

                string[] strSkillSeqs = skillSeq.seq.Split(',');
                for (int i = 0; i < strSkillSeqs.Length; i++)
                {
                    int seqId = 0;
                    if (int.TryParse(strSkillSeqs[i], out seqId))
                    {
                        skillSeqs.Add(seqId);
                    }
                }
				//顺序释放技能列表
                if (string.IsNullOrEmpty(skillSeq.delay))
                    skillSeq.delay = "0";

                string[] strDelaySeqs = skillSeq.delay.Split(',');
				
                for (int i = 0; i < strDelaySeqs.Length; i++)
                {
                    float time = 0f;
                    if (float.TryParse(strDelaySeqs[i], out time))
                    {
                        delaySeqs.Add(time);
						//表示延迟时间在启用技能的时候使用
                    }
                }
            }
        }

		//天赋数据
        if (!string.IsNullOrEmpty(talent))
        {
            // Only player records set talent, so enemies always end with an empty list.
            string[] strTalents = talent.Split(',');
            for (int i = 0; i < strTalents.Length; i++)
            {
                int talentId = 0;
                if (int.TryParse(strTalents[i], out talentId))
                {
                    talents.Add(talentId);
                }
            }
        }
    }


    public EnemyAttr EAttr
    {
        get { return eAttr; }
    }

    public PlayerAttr PAttr
    {
        get { return pAttr; }
    }

    public int MaxHP
    {
        get { return isPlayer ? pAttr.heroHp : eAttr.hp; }
    }



    #region Clone
    /// <summary>
    /// The clone.
    /// </summary>
    public object Clone()
    {
        // MemberwiseClone copies references, so the GunData objects, skills, sequences, delays and
        // talents stay shared with the source.
        RoleAttr rAttr = this.MemberwiseClone() as RoleAttr;
        if (rAttr.pAttr != null)
        {
            rAttr.pAttr = rAttr.pAttr.Clone() as PlayerAttr;
        }
        if (rAttr.eAttr != null)
        {
            rAttr.eAttr = rAttr.eAttr.Clone() as EnemyAttr;
        }

        List<GunData> weapons = new List<GunData>();
        weapons.AddRange(rAttr.defaultWeapons);
        rAttr.defaultWeapons = weapons;

        return rAttr;
    }
    #endregion

    #region 静态方法
    public static TalentAddenData CreateTalentAddenData(Dictionary<int, int> talents)
    {
        TalentAddenData talentData = new TalentAddenData();
        var itr = talents.GetEnumerator();
        while (itr.MoveNext())
        {
            var pair = itr.Current;
            int talentId = pair.Key;
            // The key packs both numbers: talent 12 with value 3 gives 1203. A value of 0 skips
            // the lookup, and keys with no table row are dropped.
            int key = talentId * 100 + pair.Value;
            TalentItem item = null;
            if (pair.Value != 0)
            {
                item = DataCenter.Instance.TalentItemDB[key];
            }
            if (item != null)
            {
                talentData.Add(item);
            }
        }
        itr.Dispose();

        return talentData;
    }
    #endregion
}
