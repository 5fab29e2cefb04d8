/*
 * Runs in-game shop purchases from a goods table and a stored per-goods purchase count, both
 * loaded once into a lazily created singleton. Push and Buy check the price currency. If the
 * player can afford it, they spend and grant; if not, they route to a top-up goods or an SDK
 * payment request. BuyCallBack completes SDK payments by matching the returned pay point. Granting
 * goes through AddGoods, which collects gun rewards into equipList. LoadEquipUI then opens a
 * confirm panel whose yes button equips them. Close resumes the game and clears that list.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class BuyMgr{

	 private static BuyMgr instance;

    public BuyMgr()
    {
    }

    /// <summary>
    /// Creates the instance on first access and runs Init right away, so the goods list and stored
    /// purchase model exist before any other member is used.
    /// </summary>
    public  static BuyMgr Instance
    {
        get {
            if( instance == null)
            {
                instance = new BuyMgr();
                instance.Init();
            }

            return instance;
        }
    }

    private UIBuy buy;

    private Goods good;

    public delegate void ButtonDelegate();

    public ButtonDelegate CloseCall;

    private StorageBuyGoodsModel buyGoodsModel;

    private List<Goods> AllSellGoods;

    /// <summary>
    /// Every lookup, limit check and grant below reads these two fields.
    /// </summary>
    public void Init()
    {
        AllSellGoods = DataCenter.Instance.GoodsDB.GetAllList();

        buyGoodsModel = LocalStorageMgr.Instance.GetLocalData<StorageBuyGoodsModel>(GoodsFactory.Types.TFire_BuyGoods);
    }

    public void AddCloseCall(ButtonDelegate callback)
    {
        CloseCall += callback;
    }

    public void RemoveCloseCall(ButtonDelegate callback)
    {
        CloseCall -= callback;
    }

    /// <summary>
    /// Linear search returning the first match or null; Push, Buy and GetTruePayPoint(int) use the
    /// result unchecked, so ids passed there must exist.
    /// </summary>
    public Goods GetGoodsData(int goodsID)
    {
        for (int i = 0; i < AllSellGoods.Count; i++)
        {
            if (AllSellGoods[i].id == goodsID)
            {
                return AllSellGoods[i];
            }
        }
        return null;
    }

    public void Push(GameGoodsID typeID, string position)
    {
        Push((int)typeID, position);
    }

    public void Buy(GameGoodsID typeID, string position, GameGoodsID pushTypeID = GameGoodsID.None)
    {
        Buy((int)typeID, position,(int)pushTypeID);
    }

    /// <summary>
    /// Price is truncated to int and its currency comes from good.unit; e.g. a gold price of 50
    /// becomes a gold cost of 50. equipList is cleared first so the equip prompt offers only guns
    /// from this purchase.
    /// </summary>
    public void Push(int goodsID, string position)
    {
        equipList.Clear();
         good = GetGoodsData(goodsID);
        
        GoodsFactory.GoodsStandard needGoods = new GoodsFactory.GoodsStandard
        {
            GoodsType = (GoodsFactory.Types)good.unit,
            Number = (int)good.price,
        };
        bool isCan = GoodsFactory.CanCostGoods(needGoods);
        if (isCan)
        {
            // Sets the statistics change type in effect while CostGoods runs; RMB-priced goods
            // leave here before spending or granting.
            switch (needGoods.GoodsType)
            {
                case GoodsFactory.Types.TFire_Diamond:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    break;
                case GoodsFactory.Types.TFire_Gold:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    break;
                case GoodsFactory.Types.TFire_Item:
                    DataStatistics.changeType = ChangeType.BuyItem;
                    break;
                case GoodsFactory.Types.TFire_RMB:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    return;
            }
            DataStatistics.changeItemName = good.describe;
            // Switched to BuyItem after spending so the grant in AddGoods is recorded under that
            // type.
            GoodsFactory.CostGoods(needGoods);
            DataStatistics.changeType = ChangeType.BuyItem;
            AddGoods(good);
            TipMgr.Instance.setTipInfo("购买成功");
            LoadEquipUI();
        }
        else
        {
            // Shortfall: diamond prices go to the diamond pay point, gold prices to buying the
            // Gold29 goods, RMB prices to an SDK pay request; item prices end after Close.
            Close();
            switch (needGoods.GoodsType)
            {
                case GoodsFactory.Types.TFire_Diamond:
                    {
                        PushDiamond((int)needGoods.Number, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
                        break;
                    }
                case GoodsFactory.Types.TFire_Gold:
                    {
                        Push(GameGoodsID.Gold29, position);
                        break;
                    }
                case GoodsFactory.Types.TFire_RMB:
                    {
                        SdkSys.Instance.RequestPay( GetTruePayPoint(good.SdkBuy), position,LevelPatternMgr.Instance.GetNormalLevelID(),0);
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Same spend-and-grant flow as Push, but Close runs first and shortfalls open SDK pop
    /// requests; a nonzero giftID sends a diamond shortfall to that gift's pay point.
    /// </summary>
    public void Buy(int goodsID , string position,int giftID = 0)
    {
        Close();
        good = GetGoodsData(goodsID);
        equipList.Clear();
        GoodsFactory.GoodsStandard needGoods = new GoodsFactory.GoodsStandard
        {
            GoodsType = (GoodsFactory.Types)good.unit,
            Number = (int)good.price,
        };
        bool isCan = GoodsFactory.CanCostGoods(needGoods);
        if (isCan)
        {
            switch (needGoods.GoodsType)
            {
                case GoodsFactory.Types.TFire_Diamond:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    break;
                case GoodsFactory.Types.TFire_Gold:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    break;
                case GoodsFactory.Types.TFire_Item:
                    DataStatistics.changeType = ChangeType.BuyItem;
                    break;
                case GoodsFactory.Types.TFire_RMB:
                    DataStatistics.changeType = ChangeType.BuyGun;
                    return;
            }
            DataStatistics.changeItemName = good.describe;
            GoodsFactory.CostGoods(needGoods);
            DataStatistics.changeType = ChangeType.BuyItem;
            AddGoods(good);
            TipMgr.Instance.setTipInfo("购买成功");
            LoadEquipUI();
        }
        else
        {
            switch (needGoods.GoodsType)
            {
                case GoodsFactory.Types.TFire_Diamond:
                    {
                        if(giftID == 0)
                        {
                            PushDiamond((int)needGoods.Number,SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
                        }
                        else
                        {
                            SdkSys.Instance.RequestPop(GetTruePayPoint(giftID), position, LevelPatternMgr.Instance.GetNormalLevelID(), 0);
                        }
                        break;
                    }
                case GoodsFactory.Types.TFire_Gold:
                    {
                        Buy(GameGoodsID.Gold29, position);
                        break;
                    }
                case GoodsFactory.Types.TFire_RMB:
                    {
                        SdkSys.Instance.RequestPop( GetTruePayPoint(good.SdkBuy),position, LevelPatternMgr.Instance.GetNormalLevelID(), 0);                       
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Opens an SDK pop request for the Diamond29 goods' pay point at the given position.
    /// </summary>
    public void PushDiamond(int needDiamond, string position)
    {
        SdkSys.Instance.RequestPop(GetTruePayPoint(GameGoodsID.Diamond29), position, LevelPatternMgr.Instance.GetNormalLevelID(), 0);
    }

    /// <summary>
    /// Resumes the game, then finds the first goods whose trimmed pay point equals sdkBuy. On
    /// success it logs with the highest unlocked normal level id (0 if none) and grants via
    /// AddGoods; on failure it broadcasts MSG_BUY_CALLBACK with false. No match does nothing more.
    /// </summary>
    public void BuyCallBack(string sdkBuy ,bool Success)
    {
        PauseMgr.ResumeGame();

        for (int i = 0; i < AllSellGoods.Count; i++)
        {
            if (GetTruePayPoint(AllSellGoods[i].SdkBuy).Equals(sdkBuy))
            {
                if(Success)
                {
                    if(DataStatistics.buyPointType != BuyPointType.none &&
                        DataStatistics.buyPointType != BuyPointType.Develop &&DataStatistics.buyPointType != BuyPointType.MainUI)
                    {
                        DataStatistics.buyPointType = BuyPointType.Game;
                    }
                    DataStatistics.changeType = ChangeType.Rmbbuy;
                    DataStatistics.obtainType = ObtainType.RMB;
                    int normalLevelID = 0;
                    if( LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal)!=null)
                    {
                        normalLevelID = LevelPatternMgr.Instance.GetHighestUnlockLevel(LevelType.Level_Normal_Type, LevelDiffculty.Level_Normal).id;
                    }
                   
                    DataStatistics.StatisticsBuyPoint(AllSellGoods[i].describe, normalLevelID);
                    AddGoods(AllSellGoods[i]);
                    TipMgr.Instance.setTipInfo("购买成功");
                    LoadEquipUI();
                }
                else
                {
                    Messenger.Broadcast<int, bool>("MSG_BUY_CALLBACK" , AllSellGoods[i].id , false);
                }
                break;
            }
        }       
    }

    public string GetTruePayPoint(GameGoodsID typeID)
    {
        return GetTruePayPoint((int)typeID);
    }

    /// <summary>
    /// Drops the first character; e.g. "x42" yields "42". GetCannotBuyPayPoints skips empty and
    /// "-1" values before calling this.
    /// </summary>
    public string GetTruePayPoint(string sdkBuy)
    {
        return sdkBuy.Remove(0, 1);
    }

    public string GetTruePayPoint(int GoodID)
    {
        Goods good = GetGoodsData(GoodID);
        return GetTruePayPoint(good.SdkBuy);
    }

    /// <summary>
    /// Comma-joins trimmed pay points of SDK goods failing CanBuyGoods; e.g. "x7" and "x9" give
    /// "7,9", and none gives an empty string.
    /// </summary>
    public string GetCannotBuyPayPoints()
    {
        System.Text.StringBuilder str = new System.Text.StringBuilder();
        for (int i = 0; i < AllSellGoods.Count; i++)
        {
            if (!AllSellGoods[i].SdkBuy.Equals("-1")
                && !string.IsNullOrEmpty(AllSellGoods[i].SdkBuy)
                && !CanBuyGoods(AllSellGoods[i]))
            {
                if (str.Length > 0)
                {
                    str.Append(",");
                }
                str.Append(GetTruePayPoint(AllSellGoods[i].SdkBuy));
            }
        }
        return str.ToString();
    }

    /// <summary>
    /// buyLimit -1 means unlimited and returns true at once. Otherwise the stored count must stay
    /// below the limit (limit 1 with one purchase returns false) and the reward must pass
    /// IsHaveUnRepeateReward.
    /// </summary>
    public bool CanBuyGoods(Goods checkGood)
    {
        if (checkGood.buyLimit == -1)
        {
            return true;
        }
        StorageBuyGoodsData buyGoodsData = buyGoodsModel.GetLocalData(checkGood.id);
        if (buyGoodsData != null && buyGoodsData.BuyCount >= checkGood.buyLimit)
        {
            return false;
        }
        Reward reward = DataCenter.Instance.RewardDB[checkGood.rewardId];
        return IsHaveUnRepeateReward(reward);
    }

    public bool CanBuyGoods(int checkGoodID)
    {
        Goods good = GetGoodsData(checkGoodID);
        return good != null && CanBuyGoods(good);
    }

    public bool CanBuyGoods(GameGoodsID typeID)
    {
        return CanBuyGoods((int)typeID);
    }

    /// <summary>
    /// False as soon as any converted reward item makes UnRepeatedGet return true; a null reward
    /// counts as buyable.
    /// </summary>
    public bool IsHaveUnRepeateReward(Reward reward)
    {
        if (reward == null)
        {
            return true;
        }
        GoodsFactory.GoodsStandard[] rewardGoodsArray = GoodsFactory.RewardConvertGoods(reward);
        foreach (var rewardGoods in rewardGoodsArray)
        {
            if (GoodsFactory.UnRepeatedGet(rewardGoods))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Grants reward items, counts one more purchase and collects gun rewards for the equip prompt.
    /// A null reward grants and counts nothing, yet the update and success broadcasts still go out;
    /// MSG_CONSUME_UPDATE carries whether a gun was collected.
    /// </summary>
    public void AddGoods(Goods addGood)
    {
        Reward reward = DataCenter.Instance.RewardDB[addGood.rewardId];
        if (reward != null)
        {
            GoodsFactory.GoodsStandard[] rewardGoodsArray = GoodsFactory.RewardConvertGoods(reward);
            for (int i = 0; i < rewardGoodsArray.Length; i++)
            {
                if (rewardGoodsArray[i].GoodsType == GoodsFactory.Types.TFire_Gun)
                {
                    equipList.Add(rewardGoodsArray[i].GoodsID);
                }
            }
            GoodsFactory.AddGoods(rewardGoodsArray);
            buyGoodsModel.AddLocalData(addGood.id, 1);
        }

        Messenger.Broadcast("MSG_DATA_UPDATE");
        Messenger.Broadcast<int, bool>("MSG_BUY_CALLBACK" , addGood.id , true);

        Messenger.Broadcast<bool>("MSG_CONSUME_UPDATE", equipList.Count > 0 ? true : false);
    }

    /// <summary>
    /// Each collected goods id is integer-divided by 1000 to get the weapon id, e.g. 12003 gives
    /// 12, and that gun replaces the current one before Close hides the panel.
    /// </summary>
    void OnEquipGun()
    {
        GunData temp = null;
        for (int i = 0; i < equipList.Count; i++)
        {
           temp = GunMgr.Instance.GetGunByWeaponID(equipList[i] / 1000);
           GunMgr.Instance.ReplaceGun((int)temp.UniqueID);
        }
        Messenger.Broadcast<bool>("MSG_CONSUME_UPDATE", true);
        Messenger.Broadcast("MSG_DATA_UPDATE");
        Close();
    }

    /// <summary>
    /// Resumes the game, empties equipList, dismisses a held panel, fires CloseCall subscribers and
    /// lets the guide continue.
    /// </summary>
    public void Close()
    {
        PauseMgr.ResumeGame();
        equipList.Clear();
        if (buy != null)
        {
            buy.Close(20f);
            buy = null;
        }

        if (CloseCall!=null)
        {
            CloseCall();
        }
        GuideMgr.Instance.DoInstruction();
    }

    /// <summary>
    /// Gun goods ids from the latest grant; Push, Buy and Close clear it.
    /// </summary>
    List<int> equipList = new List<int>();

    public void LoadEquipUI()
    {
        if (equipList.Count > 0)
        {
            UIManager.Instance.LoadUI("UI/Prefab/Buy", OnLoadEquip);
        }
    }

    /// <summary>
    /// Pauses the game until Close resumes it, keeps the panel so Close can dismiss it, sets the
    /// prompt asking whether to equip the new gun and wires yes to OnEquipGun.
    /// </summary>
    void OnLoadEquip(UIBase obj)
    {
        PauseMgr.PauseGame();
        buy = obj as UIBuy;
        buy.transform.Find("Container/lbl_confirm").GetComponent<UILabel>().text = "是否立即装备刚购买枪械";
        buy.setYes(OnEquipGun);
        GuideMgr.Instance.FinishInstruction();
    }

    public Goods EditorGetGoodsDataBySdkPoint(string sdkPointID)
    {
        for (int i = 0; i < AllSellGoods.Count; i++)
        {
            if (GetTruePayPoint(AllSellGoods[i].SdkBuy).Equals(sdkPointID))
            {
                return AllSellGoods[i];
            }
        }
        return null;
    }
}
