using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 货币管理：金币、钻石，以及累计消耗的金币、钻石和人民币。每个数值存在各自的本地存储里。
/// </summary>
public class CurrencyMgr
{
    static CurrencyMgr m_Instance;

    /// <summary>
    /// Created on first access. Init loads all five stored values before the instance is handed
    /// out.
    /// </summary>
    public static CurrencyMgr Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new CurrencyMgr();
                m_Instance.Init();
            }
            return m_Instance;
        }
    }

    StorageModel goldModel;
    StorageModel diamondModel;
    StorageModel costRMBModel;
    StorageModel costDiamondModel;
    StorageModel costGoldModel;

    ObscuredInt gold;
    ObscuredInt diamond;
    ObscuredFloat totalCostRMB;
    ObscuredInt totalCostDiamond;
    ObscuredInt totalCostGold;

    public int Gold { get { return gold; } }
    public int Diamond { get { return diamond; } }
    public float TotalCostRMB { get { return totalCostRMB; } }
    public int TotalCostDiamond { get { return totalCostDiamond; } }
    public int TotalCostGold { get { return totalCostGold; } }

    void Init()
    {
        goldModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Gold);
        diamondModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Diamond);
        costRMBModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TotalCostRMB);
        costDiamondModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TotalCostDiamond);
        costGoldModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TotalCostGold);

        // 没有存储时从 0 开始
        gold = ReadInt(goldModel);
        diamond = ReadInt(diamondModel);
        // The RMB total is stored as float text. An empty value reads as 0, and other text that
        // fails to parse throws.
        totalCostRMB = string.IsNullOrEmpty(costRMBModel.SaveValue) ? 0f : float.Parse(costRMBModel.SaveValue);
        totalCostDiamond = ReadInt(costDiamondModel);
        totalCostGold = ReadInt(costGoldModel);
    }

    static int ReadInt(StorageModel model)
    {
        // A null or empty stored value reads as 0. Any other text that is not an integer throws.
        return string.IsNullOrEmpty(model.SaveValue) ? 0 : int.Parse(model.SaveValue);
    }

    /// <summary>
    /// Every change is saved at once, one model per value, so each balance persists separately.
    /// </summary>
    static void Write(StorageModel model, object value)
    {
        model.SaveValue = value.ToString();
        model.Save();
    }

    //==金币
    public void AddGold(int num)
    {
        // num is not checked. A negative value lowers gold without adding to the spent total.
        gold = Gold + num;
        Write(goldModel, Gold);
        Changed(MoneyType.Gold, num);
    }

    public bool CanCostGold(int num)
    {
        return Gold >= num;
    }

    /// <summary>
    /// 不够时不扣除，返回 false
    /// </summary>
    public bool UseGold(int num)
    {
        // The check comes before any write, so a refused spend leaves both the balance and the
        // total unchanged.
        if (!CanCostGold(num))
        {
            return false;
        }
        // With gold at 100, UseGold(30) leaves 70, adds 30 to the spent total and reports -30.
        gold = Gold - num;
        Write(goldModel, Gold);
        totalCostGold = TotalCostGold + num;
        Write(costGoldModel, TotalCostGold);
        Changed(MoneyType.Gold, -num);
        return true;
    }

    //==钻石
    public void AddDiamond(int num)
    {
        diamond = Diamond + num;
        Write(diamondModel, Diamond);
        Changed(MoneyType.Diamond, num);
    }

    public bool CanCostDiamond(int num)
    {
        return Diamond >= num;
    }

    public bool UseDiamond(int num)
    {
        if (!CanCostDiamond(num))
        {
            return false;
        }
        diamond = Diamond - num;
        Write(diamondModel, Diamond);
        totalCostDiamond = TotalCostDiamond + num;
        Write(costDiamondModel, TotalCostDiamond);
        Changed(MoneyType.Diamond, -num);
        return true;
    }

    //==人民币累计
    public void RecordRMB(float rmb)
    {
        // The RMB total is only accumulated and saved. It raises no change report.
        totalCostRMB = TotalCostRMB + rmb;
        Write(costRMBModel, TotalCostRMB);
    }

    /// <summary>
    /// 上报货币变化，原因取自 DataStatistics.changeType
    /// </summary>
    void Changed(MoneyType type, int num)
    {
        // The money type goes through a static field, so it must be set before
        // StatisticsMoneyChange runs.
        DataStatistics.moneyType = type;
        DataStatistics.StatisticsMoneyChange(num);
    }
}
