/*
 * Keeps the player's guns in three linked maps built from the weapon config tables and the
 * persisted gun records, and applies every gun change to both the stored record and the in-memory
 * object. On first access the singleton loads the stored model, then builds the full catalogue,
 * then the owned bag by looking records up in the catalogue, then the equipped set by looking
 * records up in the bag; that order is required. Bag and equipped entries are the same GunData
 * objects as the catalogue entries, so calling Init on one shows everywhere. Owning, equipping,
 * levelling, compounding and quality raises each write storage, re-run GunData.Init and usually
 * broadcast a message.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;
using UnityEngine;

public class GunMgr
{
    /// <summary>
    /// Persisted gun records; every mutating method writes here before re-initialising the matching
    /// GunData.
    /// </summary>
    private StorageGunModel LocalModel;
    /// <summary>
    /// Keyed by weapon config id, one entry per distinct weaponId in the initial weapon table,
    /// owned or not.
    /// </summary>
    public Dictionary<int, GunData> AllPlayerGun; //玩家所有枪列表
    /// <summary>
    /// Keyed by the stored record's UniqueID, not by weapon id, so lookups by weapon id must scan
    /// the values.
    /// </summary>
    public Dictionary<int, GunData> GunBag;   //玩家枪背包（获得了的枪）
    /// <summary>
    /// Keyed by WeaponConfig.weaponType, so at most one gun can be equipped per type.
    /// </summary>
    public Dictionary<int, GunData> EquipGun; //玩家装备中的枪列表


    #region 枪类型
    /// <summary>
    /// The values are the weaponType integers used as EquipGun keys; GetEquipGunByType casts them
    /// to int.
    /// </summary>
    public enum GunType
    {
        Regula = 1, 
        Gravity = 2, 
        Experiment = 3, 
        Sniper = 4,
        Ggrenade = 99
    }
    #endregion

    #region 单例
    static GunMgr m_Instance = null;
    public static GunMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                // Init runs inside the getter, so the first access of Instance loads storage and
                // builds all three maps.
                m_Instance = new GunMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }
    #endregion

    /// <summary>
    /// 初始化
    /// </summary>
    public void Init()
    {
        LocalModel = LocalStorageMgr.Instance.GetLocalData<StorageGunModel>(GoodsFactory.Types.TFire_Gun);
        // The order matters: InitGunBag reads AllPlayerGun and InitEquipGun indexes GunBag, so
        // each step needs the previous one done.
        InitAllGun();
        InitGunBag();
        InitEquipGun();
    }
    /// <summary>
    /// 初始化全部玩家武器列表
    /// </summary>
    public void InitAllGun()
    {
        AllPlayerGun = new Dictionary<int, GunData>();
        List<WeaponInitial> GunBag = DataCenter.Instance.WeaponInitialDB.GetAllList();  //读取初始PlayerInitialSheet配置表
        for (int i = 0; i < GunBag.Count; i++)
        {
            // Duplicate weaponIds in the initial table are skipped, so the first occurrence wins.
            if (!AllPlayerGun.ContainsKey(GunBag[i].weaponId))
            {
                WeaponConfig weaponConfig = DataCenter.Instance.WeaponConfigDB[GunBag[i].weaponId];
                var data = new GunData();
                // New entries start at level 1, with weaponOrder as quality and weaponQuality as
                // quality grade, the same defaults CompoundGun passes to AddGun.
                data.Init(weaponConfig.id, 1, weaponConfig.weaponOrder, weaponConfig.weaponQuality);
                AllPlayerGun.Add(weaponConfig.id, data);
            }
        }
    }
    /// <summary>
    /// 初始化枪背包
    /// </summary>
	public void InitGunBag()
    {
        GunBag = new Dictionary<int, GunData>();
        for (int i = 0; i < LocalModel.Datas.Count; i++)
        {
            if (!GunBag.ContainsKey(LocalModel.Datas[i].UniqueID))
            {
                GunData data = null;
                // Records whose WeaponID is not in the catalogue are left out of the bag.
                if (AllPlayerGun.TryGetValue(LocalModel.Datas[i].WeaponID, out data))
                {
                    // The catalogue object itself is filled with the stored UniqueID and stats, so
                    // GunBag and AllPlayerGun share it.
                    StorageGunData temp = LocalModel.Datas[i];
                    data.UniqueID = temp.UniqueID;
                    data.Init(temp.WeaponID, temp.Level, temp.Quality, temp.QualityGrade);
                    GunBag.Add(LocalModel.Datas[i].UniqueID, data);
                }
            }
        }
    }
    /// <summary>
    /// 初始化携带的枪
    /// </summary>
    public void InitEquipGun()
    {
        EquipGun = new Dictionary<int, GunData>();
        for (int i = 0; i < LocalModel.Datas.Count; i++)
        {
            if (LocalModel.Datas[i].State)
            {
                // The direct indexer needs every equipped record to be in GunBag; one skipped
                // above makes this throw KeyNotFoundException.
                GunData data = GunBag[LocalModel.Datas[i].UniqueID];
                // Add throws ArgumentException if two equipped records share a weaponType.
                EquipGun.Add(data.WeaponConfig.weaponType, data);
            }
        }
    }
    /// <summary>
    /// 根据下表获取枪械
    /// </summary>
    /// <param name="idx"></param>
    /// <returns></returns>
    public GunData GetEquipWeaponByIndex(int idx)
    {
        // Walks EquipGun in its enumeration order and stops on the idx-th entry. With three
        // equipped guns and idx 1, num reaches 1 on the second entry and that entry is returned.
        Dictionary<int, GunData>.Enumerator it = EquipGun.GetEnumerator();
        int num = 0;
        GunData weaponData = null;
        while (it.MoveNext())
        {
            weaponData = it.Current.Value;
            if (num >= idx)
            {
                break;
            }
            num++;
        }
        // Rejects out-of-range indexes. With three entries and idx 3 the loop ends at num 3, equal
        // to idx but not below Count, so null; a negative idx breaks at num 0, which differs from
        // idx, so null; an empty map with idx 0 fails the Count test.
        if (num != idx || num >= EquipGun.Count)
        {
            return null;
        }
        return weaponData;
    }
    #region 操作枪
    /// <summary>
    /// 判断玩家枪背包中是否已经拥有枪
    /// </summary>
    /// <param name="weaponID"></param>
    /// <returns></returns>
    public bool HaveGun(int weaponID)
    {
        // Linear scan, because GunBag is keyed by UniqueID rather than weapon id.
        Dictionary<int, GunData>.Enumerator enumerator = GunBag.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.WeaponID == weaponID)
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 按武器ID获取武器背包的数据
    /// </summary>
    /// <param name="weaponID"></param>
    public GunData GetGunByWeaponID(int weaponID)
    {
        // Returns the first bag entry with a matching weapon id, in enumeration order, or null.
        var it = GunBag.GetEnumerator();
        while (it.MoveNext())
        {
            var key = it.Current;
            if (key.Value.WeaponID == weaponID)
            {
                return it.Current.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Direct key lookup, because AllPlayerGun is keyed by weapon config id; returns the catalogue
    /// object whether or not the gun is owned.
    /// </summary>
    public GunData GetGunById(int weaponID) => AllPlayerGun.ContainsKey(weaponID) ? AllPlayerGun[weaponID] : null;

    /// <summary>
    /// 添加新的枪
    /// </summary>
    /// <param name="weaponID"></param>
    /// <param name="level"></param>
    /// <param name="quality"></param>
    /// <param name="qualityGrade"></param>
    /// <returns></returns>
    public GunData AddGun(int weaponID, int level, int quality, int qualityGrade)
    {
        if (!HaveGun(weaponID))
        {
            // The record is stored first; the new record is then read back as the last element of
            // LocalModel.Datas, so AddLocalData must append.
            LocalModel.AddLocalData(weaponID, level, quality, qualityGrade);
            GunData data = null;
            if (AllPlayerGun.TryGetValue(weaponID, out data))
            {
                // CompoundGun sets changeType to Combinegun before calling here, which skips the
                // purchase statistics and guide count for compounded guns.
                if (DataStatistics.changeType != ChangeType.Combinegun)
                {
                    int levelId = 0;
                    // levelId stays 0 when no normal level is unlocked.
                    if (LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal) != null)
                        levelId = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
                    // GunBag.Count is read before the new gun is added, so it is the count owned
                    // before this purchase.
                    DataStatistics.StatisticsBuyGun(data.WeaponConfig.weaponName, levelId, GunBag.Count);
                    GuideRecordMgr.Instance.AddBuyGunTimes(1);
                }
                StorageGunData temp = LocalModel.Datas[LocalModel.Datas.Count - 1];
                data.UniqueID = temp.UniqueID;
                data.Init(temp.WeaponID, temp.Level, temp.Quality, temp.QualityGrade);
                // Add throws if the UniqueID is already a bag key.
                GunBag.Add(temp.UniqueID, data);
                Messenger.Broadcast<GunData>("MSG_BUY_WEAPON", data);
                DataStatistics.StatisticsGun(data.WeaponConfig.weaponName);
            }
            // Null when weaponID is not in the catalogue, although the record has already been
            // stored above.
            return data;
        }
        else
        {
            // A gun already owned is turned into the goods described by its weaponPieces cost id,
            // and null is returned, the same as for an unknown id.
            WeaponConfig weaponConfig = DataCenter.Instance.WeaponConfigDB[weaponID];
            GoodsFactory.GoodsStandard[] goods = GoodsFactory.GetCostGoods(weaponConfig.weaponPieces);
            GoodsFactory.AddGoods(goods);
            return null;
        }
    }
    /// <summary>
    /// 更换枪
    /// </summary>
    /// <param name="uniqueID"></param>
    public void ReplaceGun(int uniqueID)
    {
        // The indexer needs uniqueID to be in GunBag; a missing key throws instead of reaching the
        // null check.
        GunData data = GunBag[uniqueID];
        if (data != null)
        {
            if (EquipGun.ContainsKey(data.WeaponConfig.weaponType))
            {
                // The gun in the same type slot is marked unequipped before the new one is marked
                // equipped. If the same gun is re-equipped, the false write is followed by true,
                // so it stays equipped.
                LocalModel.SetLocalData(EquipGun[data.WeaponConfig.weaponType].UniqueID, false);
                EquipGun[data.WeaponConfig.weaponType] = data;
                LocalModel.SetLocalData(uniqueID, true);
            }
            else
            {
                EquipGun.Add(data.WeaponConfig.weaponType, data);
                LocalModel.SetLocalData(uniqueID, true);
            }
        }
    }
    /// <summary>
    /// 卸载武器
    /// </summary>
    /// <param name="weaponType"></param>
    public void UninstallGun(int weaponType)
    {
        // Does nothing when no gun is equipped in that type slot.
        if (EquipGun.ContainsKey(weaponType))
        {
            LocalModel.SetLocalData(EquipGun[weaponType].UniqueID, false);
            EquipGun.Remove(weaponType);
        }
    }
    /// <summary>
    /// 升级武器
    /// </summary>
    /// <param name="uniqueID"></param>
    public void UpgradeGun(int uniqueID)
    {
        // Checks neither the level cap nor the gold cost; CanUpgradeGun is the check for those.
        if (GunBag.ContainsKey(uniqueID))
        {
            GunData data=GunBag[uniqueID];
            DataStatistics.StatisticsStrengthGun(data.WeaponConfig.weaponName, data.WeaponLv+1, StrenghtType.Normal);
            GuideRecordMgr.Instance.AddStrenghtTimes(1);
            // The stored level is written before Init, and both use the level before the raise
            // plus one.
            LocalModel.SetLocalData(uniqueID, data.WeaponLv+1, data.WeaponQuality, data.WeaponQualityGrade);
            data.Init(data.WeaponID, data.WeaponLv+1, data.WeaponQuality, data.WeaponQualityGrade);
            // The first argument is 1 for level changes and 2 for quality-grade changes, and the
            // last is the number of steps gained.
            Messenger.Broadcast<int, GunData, int>("MSG_STRENGTHEN_WEAPON", 1, data,1);
        }
    }
    /// <summary>
    /// 升级武器到满级
    /// </summary>
    /// <param name="uniqueID"></param>
    public void UpgradeGunToMax(int uniqueID)
    {
        if (GunBag.ContainsKey(uniqueID))
        {
            GunData data = GunBag[uniqueID];
            // Statistics record the target level WeaponMaxLv, not a single step.
            DataStatistics.StatisticsStrengthGun(data.WeaponConfig.weaponName, data.WeaponMaxLv, StrenghtType.OneKeyRmb);
            GuideRecordMgr.Instance.AddStrenghtTimes(1);
            LocalModel.SetLocalData(uniqueID, data.WeaponMaxLv, data.WeaponQuality, data.WeaponQualityGrade);
            // The broadcast comes before Init, so data still carries the old level and the step
            // count is taken from it: a gun at level 12 sends 28.
            Messenger.Broadcast<int, GunData, int>("MSG_STRENGTHEN_WEAPON", 1, data, 40 - data.WeaponLv);
            data.Init(data.WeaponID, data.WeaponMaxLv, data.WeaponQuality, data.WeaponQualityGrade);
        }
    }
    /// <summary>
    ///  使用碎片合成枪
    /// </summary>
    /// <param name="weaponID"></param>
    public bool CompoundGun(int weaponID)
    {
        GunData data = null;
        if (AllPlayerGun.TryGetValue(weaponID, out data))
        {
            // Checks only the piece cost, not ownership; CanCompoundGun() is the form that skips
            // owned guns.
            if (GoodsFactory.CanCostGoods(data.WeaponConfig.weaponPieces))
            {
                // These statistics fields are set before AddGun so it knows the gun comes from
                // pieces.
                DataStatistics.changeType = ChangeType.Combinegun;
                DataStatistics.changeItemName = data.WeaponConfig.weaponName;
                DataStatistics.obtainType = ObtainType.DebrisCompound;
                // Pieces are spent before AddGun; if the gun is already owned, AddGun adds the
                // weaponPieces goods back and returns null, and this method still returns true.
                GoodsFactory.CostGoodsByCostID(data.WeaponConfig.weaponPieces);
                AddGun(weaponID, 1, data.WeaponConfig.weaponOrder, data.WeaponConfig.weaponQuality);
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 枪升级品质
    /// </summary>
    /// <param name="uniqueID"></param>
    public bool PremiumGun(int uniqueID)
    {
        GunData data = null;
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            // Needs both the quality-raise item cost and enough gold; CanPremiumGun checks only
            // the items.
            if (GoodsFactory.CanCostGoods(data.curAttr.weaponQualityCostNum) && CurrencyMgr.Instance.CanCostGold((int)data.curAttr.GoldCost))
            {
                // Gold is spent first, then the quality items further down, and only then is the
                // raised grade stored and applied.
                GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Gold, 2222, data.curAttr.GoldCost);
                // The statistics and both writes use the grade before the raise plus one; the
                // grade cap is not checked here.
                DataStatistics.StatisticsUpstartGun(data.WeaponConfig.weaponName, data.WeaponQualityGrade + 1, StrenghtType.Normal);
                GuideRecordMgr.Instance.AddRisingGunTimes(1);
                GoodsFactory.CostGoodsByCostID(data.curAttr.weaponQualityCostNum);
                LocalModel.SetLocalData(uniqueID, data.WeaponLv, data.WeaponQuality, data.WeaponQualityGrade + 1);
                data.Init(data.WeaponID, data.WeaponLv, data.WeaponQuality, data.WeaponQualityGrade + 1);
                Messenger.Broadcast<int, GunData, int>("MSG_STRENGTHEN_WEAPON", 2, data, 1);
                return true;
            }
            else
            {
                return false;
            }
        }
        return false;
    }
    /// <summary>
    /// 枪升级品质
    /// </summary>
    /// <param name="uniqueID"></param>
    public bool PremiumGunToDiamond(int uniqueID)
    {
        GunData data = null;
        // The result depends only on whether uniqueID is in the bag; no diamond or item
        // affordability is tested before spending.
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Diamond, 8888, data.curAttr.DiamondCost);
            DataStatistics.StatisticsUpstartGun(data.WeaponConfig.weaponName, data.WeaponQualityGrade + 1, StrenghtType.Diamond);
            GuideRecordMgr.Instance.AddRisingGunTimes(1);
            GoodsFactory.CostGoodsByCostID(data.curAttr.weaponQualityCostNum);
            LocalModel.SetLocalData(uniqueID, data.WeaponLv, data.WeaponQuality, data.WeaponQualityGrade + 1);
            data.Init(data.WeaponID, data.WeaponLv, data.WeaponQuality, data.WeaponQualityGrade + 1);
            // The same message as PremiumGun, kind 2 with one grade gained.
            Messenger.Broadcast<int, GunData, int>("MSG_STRENGTHEN_WEAPON", 2, data,1);
            return true;
        }
        return false;
    }
    /// <summary>
    /// 枪升级品质到最大
    /// </summary>
    /// <param name="uniqueID"></param>
    public void PremiumGunToMax(int uniqueID)
    {
        GunData data = null;
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            // Jumps straight to WeaponMaxQualityGrade with no cost spent here, and returns
            // nothing.
            DataStatistics.StatisticsUpstartGun(data.WeaponConfig.weaponName, data.WeaponMaxQualityGrade, StrenghtType.OneKeyRmb);
            GuideRecordMgr.Instance.AddRisingGunTimes(1);
            LocalModel.SetLocalData(uniqueID, data.WeaponLv, data.WeaponQuality, data.WeaponMaxQualityGrade);
            // The old grade is read before Init changes it: from grade 2 with a maximum of 5 the
            // broadcast reports 3.
            int oldGrade = data.WeaponQualityGrade;
            data.Init(data.WeaponID, data.WeaponLv, data.WeaponQuality, data.WeaponMaxQualityGrade);
            // The broadcast comes after Init, and the last argument is the number of grades
            // gained.
            Messenger.Broadcast<int, GunData, int>("MSG_STRENGTHEN_WEAPON", 2, data, data.WeaponMaxQualityGrade - oldGrade);
        }
    }

    #endregion

    /// <summary>
    /// Calls Reset on each equipped GunData but leaves the EquipGun entries and the stored equip
    /// flags as they are.
    /// </summary>
    public void UnInitEquipGun()
    {
        Dictionary<int, GunData>.Enumerator enumerator = EquipGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            enumerator.Current.Value.Reset();
        }
    }
    public GunData GetEquipGunByType(GunType gunType)
    {
        GunData data = null;
        // Returns null for an empty type slot.
        if (EquipGun.TryGetValue((int)gunType, out data))
        {
            return data;
        }
        else
        {
            return null;
        }
    }
    /// <summary>
    /// Owned guns of one type only; GunData entries go into the list as ActorDataComp.
    /// </summary>
    public List<ActorDataComp> GetTotalGunByType(GunType gunType)
    {
        List<ActorDataComp> temp = new List<ActorDataComp>();
        Dictionary<int, GunData>.Enumerator enumerator = GunBag.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var key = enumerator.Current;
            if (key.Value.WeaponConfig.weaponType == (int)gunType)
            {
                temp.Add(enumerator.Current.Value);
            }
        }
        return temp;
    }
    /// <summary>
    /// Every owned gun in bag order, with no type filter.
    /// </summary>
    public List<ActorDataComp> GetTotalGunByType()
    {
        List<ActorDataComp> temp = new List<ActorDataComp>();
        Dictionary<int, GunData>.Enumerator enumerator = GunBag.GetEnumerator();
        while (enumerator.MoveNext())
        {
            temp.Add(enumerator.Current.Value);
        }
        return temp;
    }
    public ActorDataComp GetGunActorData(int weaponID)
    {
        // Scans the catalogue by WeaponID even though the key is also the weapon id; returns the
        // first match or null.
        Dictionary<int, GunData>.Enumerator enumerator = AllPlayerGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var key = enumerator.Current;
            if (key.Value.WeaponID == weaponID)
            {
                return enumerator.Current.Value;
            }
        }
        return null;
    }
    /// <summary>
    /// Unlike GetTotalGunByType, this takes the whole catalogue, so guns not owned are included.
    /// </summary>
    public List<ActorDataComp> GetTotalGunFromAll(GunType gunType)
    {
        List<ActorDataComp> temp = new List<ActorDataComp>();
        Dictionary<int, GunData>.Enumerator enumerator = AllPlayerGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var key = enumerator.Current;
            if (key.Value.WeaponConfig.weaponType == (int)gunType)
            {
                temp.Add(enumerator.Current.Value);
            }
        }
        return temp;
    }
    /// <summary>
    /// Config rows rather than GunData, filtered from the catalogue by the int weaponType.
    /// </summary>
    public List<WeaponConfig> GetAllGunByType(int gunType)
    {
        List<WeaponConfig> weaponConfigs = new List<WeaponConfig>();
        Dictionary<int, GunData>.Enumerator enumerator = AllPlayerGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            var key = enumerator.Current;
            if (key.Value.WeaponConfig.weaponType == gunType)
            {
                weaponConfigs.Add(enumerator.Current.Value.WeaponConfig);
            }
        }
        return weaponConfigs;
    }
    public List<WeaponConfig> GetAllGunByType()
    {
        List<WeaponConfig> weaponConfigs = new List<WeaponConfig>();
        Dictionary<int, GunData>.Enumerator enumerator = AllPlayerGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            weaponConfigs.Add(enumerator.Current.Value.WeaponConfig);
        }
        return weaponConfigs;
    }
    /// <summary>
    /// limitType is indexed by weaponType, and a 0 entry keeps the gun; the array must be longer
    /// than every equipped weaponType, so type 4 needs at least five entries.
    /// </summary>
    public List<GunData> GetEquipGunByLimit(int[] limitType)
    {
        List<GunData> gunDatas = new List<GunData>();
        Dictionary<int, GunData>.Enumerator enumerator = EquipGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (limitType[enumerator.Current.Value.WeaponConfig.weaponType] == 0)
            {
                gunDatas.Add(enumerator.Current.Value);
            }
        }
        return gunDatas;
    }
    /// <summary>
    /// Sums curCombatPower over equipped guns; 0 when nothing is equipped.
    /// </summary>
    public int GetEquipWeaponCombat()
    {
        Dictionary<int, GunData>.Enumerator enumerator = EquipGun.GetEnumerator();
        int num = 0;
        while (enumerator.MoveNext())
        {
            num += enumerator.Current.Value.curCombatPower;
        }
        return num;
    }
    /// <summary>
    /// Config rows of owned guns, in bag order.
    /// </summary>
    public List<WeaponConfig> GetBagWeapon()
    {
        List<WeaponConfig> list = new List<WeaponConfig>();
        Dictionary<int, GunData>.Enumerator enumerator = GunBag.GetEnumerator();
        while (enumerator.MoveNext())
        {
            list.Add(enumerator.Current.Value.WeaponConfig);
        }
        return list;
    }
    /// <summary>
    /// 判断是否装备武器
    /// </summary>
    /// <param name="data"></param>
    /// <returns></returns>
    public bool IsEquipGun(GunData data)
    {
        // Matches by the GunData value itself, which works because equipped entries are the same
        // objects as bag entries.
        return EquipGun.ContainsValue(data);
    }
    /// <summary>
    /// Matches by WeaponConfig.id, the same id that keys AllPlayerGun.
    /// </summary>
    public bool IsEquipGun(int weaponID)
    {
        Dictionary<int, GunData>.Enumerator enumerator = EquipGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value.WeaponConfig.id == weaponID)
                return true;
        }
        return false;
    }

    /// <summary>
    /// 检查是否能够升级枪
    /// </summary>
    /// <param name="uniqueID"></param>
    /// <returns></returns>
    public bool CanUpgradeGun(int uniqueID)
    {
        GunData data = null;
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            if (data.WeaponLv < data.WeaponMaxLv)
            {
                if (CurrencyMgr.Instance.CanCostGold(data.LevelUpCostNum))
                {
                    return true;
                }
            }
        }
        return false;
    }
    /// <summary>
    /// 检查是否能够合成枪
    /// </summary>
    /// <param name="weaponID"></param>
    /// <returns></returns>
    public bool CanCompoundGun(int weaponID)
    {
        GunData data = null;
        // Only the piece cost is checked, so this can be true for a gun already owned.
        if (AllPlayerGun.TryGetValue(weaponID, out data))
        {
            if (GoodsFactory.CanCostGoods(data.WeaponConfig.weaponPieces))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// 检查是否能够升品质
    /// </summary>
    /// <param name="uniqueID"></param>
    /// <returns></returns>
    public bool CanPremiumGun(int uniqueID)
    {
        GunData data = null;
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            if (data.WeaponQualityGrade < data.WeaponMaxQualityGrade)
            {
                if (GoodsFactory.CanCostGoods(data.curAttr.weaponQualityCostNum))
                {
                    return true;
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Returns true if any gun of the type, owned or not, can level up, be compounded from pieces
    /// or raise its grade; type 0 is always false.
    /// </summary>
    public bool CanTypeDot(int weaponType)
    {
        if (weaponType == 0)
            return false;
        List<WeaponConfig> weaponConfigs = GetAllGunByType(weaponType);
        GunData data = null;
        for (int i = 0; i < weaponConfigs.Count; i++)
        {
            // The catalogue GunData is used, so unowned guns carry their default level and grade
            // from InitAllGun.
            data=GetGunById(weaponConfigs[i].id);
            if((data.WeaponLv<data.WeaponMaxLv&&CurrencyMgr.Instance.CanCostGold(data.LevelUpCostNum))
                ||GoodsFactory.CanCostGoods(data.WeaponConfig.weaponPieces)
                ||(data.WeaponQualityGrade < data.WeaponMaxQualityGrade && GoodsFactory.CanCostGoods(data.curAttr.weaponQualityCostNum)))
            {
                return true;
            }
        }
        return false;
    }
    public bool CanCompoundGun()
    {
        // The catalogue key is the weapon id, so HaveGun can test ownership with it; only unowned
        // guns with enough pieces count.
        Dictionary<int, GunData>.Enumerator enumerator = AllPlayerGun.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (!HaveGun(enumerator.Current.Key))
            {
                if (GoodsFactory.CanCostGoods(enumerator.Current.Value.WeaponConfig.weaponPieces))
                {
                    return true;
                }
            }
        }
        return false;
    }
    public bool CanPremiumOrUpgrade()
    {
        Dictionary<int, GunData>.Enumerator enumerator = GunBag.GetEnumerator();
        while (enumerator.MoveNext())
        {
            // && binds tighter than ||, so this reads as (grade below max and items payable) or
            // (level below max and gold payable), for any owned gun.
            if (enumerator.Current.Value.WeaponQualityGrade < enumerator.Current.Value.WeaponMaxQualityGrade && GoodsFactory.CanCostGoods(enumerator.Current.Value.curAttr.weaponQualityCostNum)
                || (enumerator.Current.Value.WeaponLv < enumerator.Current.Value.WeaponMaxLv && CurrencyMgr.Instance.CanCostGold(enumerator.Current.Value.LevelUpCostNum)))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// True only when an owned gun is at both maximum level and maximum quality grade; false for
    /// ids not in the bag.
    /// </summary>
    public bool isMaxAll(int uniqueID)
    {
        GunData data = null;
        if (GunBag.TryGetValue(uniqueID, out data))
        {
            return data.WeaponLv == data.WeaponMaxLv && data.WeaponQualityGrade == data.WeaponMaxQualityGrade;
        }
        return false;
    }
}
