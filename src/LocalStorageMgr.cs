/*
 * Keeps one StorageModel per saved category in a singleton that is created on first use, keyed by
 * the integer value of GoodsFactory.Types. Initialize registers the models, using a specialized
 * subclass where a category holds structured data. LoadAll and SaveAll sweep every registered key,
 * and GetLocalData returns a typed model, loading it on first access. Each model loads under its
 * enum member name, so a category's saved data depends on both the ordinal and the name of its
 * Types member.
 */
using System.Collections.Generic;

public class LocalStorageMgr
{
    private static LocalStorageMgr m_Instance;

    public Dictionary<int, StorageModel> Storages;

    /// <summary>
    /// The first access creates and initializes the instance, so Storages is populated unless
    /// UnInitialize has run since.
    /// </summary>
    public static LocalStorageMgr Instance
    {
        get
        {
            if (LocalStorageMgr.m_Instance == null)
            {
                LocalStorageMgr.m_Instance = new LocalStorageMgr();
                LocalStorageMgr.m_Instance.Initialize();
            }
            return LocalStorageMgr.m_Instance;
        }
    }

    /// <summary>
    /// Keys are Types ordinals: 3 is TFire_Gun, 14 is TFire_LEVEL, 61 is TFire_ActiveCostMoney, and
    /// so on. Categories 6, 8, 9, 10, 12 and 13 have no model, so they are never loaded or saved,
    /// and GetLocalData returns null for them. Dictionary.Add throws on a repeated key, so each key
    /// may appear only once; the order of registration does not matter.
    /// </summary>
    public void Initialize()
    {
        this.Storages = new Dictionary<int, StorageModel>();
        this.Storages.Add(0, new StorageModel());
        this.Storages.Add(1, new StorageModel());
        this.Storages.Add(2, new StorageModel());
        this.Storages.Add(3, new StorageGunModel());
        this.Storages.Add(4, new StorageItemModel());
        this.Storages.Add(5, new StorageRoleModel());
        this.Storages.Add(7, new StorageModel());
        this.Storages.Add(14, new StorageLevelModel());
        this.Storages.Add(15, new GoodStandardModel());
        this.Storages.Add(16, new StorageModel());
        this.Storages.Add(17, new StorageModel());
        this.Storages.Add(18, new StorageModel());
        this.Storages.Add(19, new StoragePushSignModel());
        this.Storages.Add(20, new StorageModel());
        this.Storages.Add(23, new StorageModel());
        this.Storages.Add(24, new StorageModel());
        this.Storages.Add(21, new StorageModel());
        this.Storages.Add(22, new StorageModel());
        this.Storages.Add(11, new StorageModel());
        this.Storages.Add(25, new StorageModel());
        this.Storages.Add(26, new StorageTaskStateModel());
        this.Storages.Add(28, new StorageModel());
        this.Storages.Add(27, new StorageBuyGoodsModel());
        this.Storages.Add(29, new StorageModel());
        this.Storages.Add(30, new StorageModel());
        this.Storages.Add(31, new StorageModel());
        this.Storages.Add(32, new StorageGuideDataModel());
        this.Storages.Add(33, new StorageModel());
        this.Storages.Add(34, new StorageAthleticsModel());
        this.Storages.Add(36, new StorageLevelRewardActionModel());
        this.Storages.Add(37, new StorageModel());
        this.Storages.Add(38, new StorageModel());
        this.Storages.Add(39, new StorageModel());
        this.Storages.Add(35, new StorageModel());
        this.Storages.Add(40, new StorageModel());
        this.Storages.Add(41, new StorageModel());
        this.Storages.Add(42, new StorageEquipModel());
        this.Storages.Add(49, new StorageTalentModel());
        this.Storages.Add(43, new StorageAppearLensModel());
        this.Storages.Add(44, new StorageCutSceneModel());
        this.Storages.Add(45, new StorageModel());
        this.Storages.Add(46, new StorageModel());
        this.Storages.Add(47, new StorageModel());
        this.Storages.Add(48, new StorageChallengeDataModel());
        this.Storages.Add(50, new StorageModel());
        this.Storages.Add(51, new StorageModel());
        this.Storages.Add(52, new StoragePushGunModel());
        this.Storages.Add(53, new StorageLevelBoxModel());
        this.Storages.Add(54, new StorageNewGiftDataModel());
        this.Storages.Add(55, new StorageModel());
        this.Storages.Add(56, new StorageModel());
        this.Storages.Add(57, new StorageModel());
        this.Storages.Add(58, new StorageModel());
        this.Storages.Add(59, new StorageModel());
        this.Storages.Add(60, new StorageModel());
        this.Storages.Add(61, new StorageActiveMoneyModel());
        this.Storages.Add(62, new StorageActiveRewardModel());
        this.Storages.Add(63, new StorageInvestRecordModel());
        this.Storages.Add(64, new StorageCoolSummerRecordModel());
        this.Storages.Add(65, new StorageGambleModel());
        this.Storages.Add(66, new StorageMonthCard());
        this.Storages.Add(67, new StorageModel());
        this.Storages.Add(68, new StorageModel());
    }

    /// <summary>
    /// Clears the map but keeps the instance, so Instance will not run Initialize again. Until
    /// Initialize is called explicitly, every GetLocalData returns null and LoadAll and SaveAll do
    /// nothing.
    /// </summary>
    public void UnInitialize()
    {
        this.Storages.Clear();
    }

    /// <summary>
    /// Walks every ordinal below 69, the value of Types.Count, and loads each registered model
    /// under its member name; for example, key 61 loads under "TFire_ActiveCostMoney". Unlike
    /// GetLocalData, this path does not check IsLoad first.
    /// </summary>
    public void LoadAll()
    {
        for (int i = 0; i < 69; i++)
        {
            StorageModel storageModel = null;
            if (this.Storages.TryGetValue(i, out storageModel))
            {
                GoodsFactory.Types types = (GoodsFactory.Types)i;
                storageModel.Load(types.ToString());
            }
        }
    }

    /// <summary>
    /// Saves each registered, non-null model; what is written depends on the model's own Save.
    /// </summary>
    public void SaveAll()
    {
        for (int i = 0; i < 69; i++)
        {
            if (this.Storages.ContainsKey(i) && this.Storages[i] != null)
            {
                this.Storages[i].Save();
            }
        }
    }

    /// <summary>
    /// Returns the model for a category, calling Load with the member name while IsLoad is false.
    /// The result is null when the category has no model, and also when the model is not a T,
    /// because the cast uses as.
    /// </summary>
    public T GetLocalData<T>(GoodsFactory.Types type) where T : StorageModel
    {
        StorageModel value = null;
        if (this.Storages.TryGetValue((int)type, out value))
        {
            if (!value.IsLoad)
            {
                value.Load(type.ToString());
            }
            return value as T;
        }
        return (T)((object)null);
    }
}
