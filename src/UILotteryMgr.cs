/*
 * Runs the lottery screen as a lazily created singleton. The constructor sorts the draw-reward
 * table into four boxes, and the manager loads the lottery prefab once per opening and wires its
 * two draw buttons. A silver draw takes one weighted pick from box 3 and two from box 4; a gold
 * draw takes one from box 1 and two from box 2. Both are paid in diamonds (TFire_Diamond, ID 1) at
 * 300 or 1000. When the player cannot pay, a purchase prompt is raised instead. isExist blocks a
 * second load until CloseSelf clears it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UILotteryMgr
{
    private static UILotteryMgr instance;
    /// <summary>
    /// This is assigned only once the prefab finishes loading and is cleared by CloseSelf, so it is
    /// null while a load is pending.
    /// </summary>
    private UILottery ui;

    private bool isExist = false;
    /// <summary>
    /// This holds the callback from the latest LoadUI call; a repeated call replaces it before the
    /// isExist check.
    /// </summary>
    private Action OnLoadFinish;

    private int silverCostNum = 300;
    private int goldCostNum = 1000;

    /// <summary>
    /// Keys 1 to 4 map to the rows whose LibraryID matches. The constructor always adds all four,
    /// possibly as empty lists.
    /// </summary>
    private Dictionary<int, List<DrawReward>> rewardBoxDict;

    private List<DrawReward> curDrawRewardList;

    public UILotteryMgr()
    {
        rewardBoxDict = new Dictionary<int, List<DrawReward>>();
        var rewardDatalist = DataCenter.Instance.DrawRewardDB.GetAllList();
        List<DrawReward> RewardGoldList = new List<DrawReward>();
        List<DrawReward> RewardGoldList_10 = new List<DrawReward>();
        List<DrawReward> RewardSilverList = new List<DrawReward>();
        List<DrawReward> RewardSilverList_10 = new List<DrawReward>();

        for (int i = 0; i < rewardDatalist.Count; i++)
        {
            // Rows with a LibraryID outside 1 to 4 match no case and are dropped.
            switch (rewardDatalist[i].LibraryID)
            {
                case 1:
                    RewardGoldList.Add(rewardDatalist[i]);
                    break;
                case 2:
                    RewardGoldList_10.Add(rewardDatalist[i]);
                    break;
                case 3:
                    RewardSilverList.Add(rewardDatalist[i]);
                    break;
                case 4:
                    RewardSilverList_10.Add(rewardDatalist[i]);
                    break;
            }
        }

        rewardBoxDict.Add(1, RewardGoldList);
        rewardBoxDict.Add(2, RewardGoldList_10);
        rewardBoxDict.Add(3, RewardSilverList);
        rewardBoxDict.Add(4, RewardSilverList_10);
    }

    public static UILotteryMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UILotteryMgr();
            }
            return instance;
        }
    }

    public void LoadUI(Action finish)
    {
        OnLoadFinish = finish;
        // A call made while the screen is loading or open only swaps the stored callback and
        // starts no second load. If the screen is already loaded, the new callback is not invoked.
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Lottery", OnLoadUILottery);
    }

    private void OnLoadUILottery(UIBase obj)
    {
        // The caller's callback runs before ui is assigned and the buttons are wired.
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }

        ui = obj as UILottery;
        // This drops any draw result left from a previous opening.
        curDrawRewardList = null;

        AddEvent();

        ui.lblSilver.text = silverCostNum.ToString();
        ui.lblGold.text = goldCostNum.ToString();

        Messenger.Broadcast<string>("MSG_LOAD_LOTTERY_FINISH", "MSG_LOAD_LOTTERY_FINISH");

        SdkSys.Instance.RequestPush("lotteryPush", LevelPatternMgr.Instance.GetNormalLevelID());
    }

    public void CloseSelf()
    {
        if (ui != null)
        {
            // This unhooks the handlers added by AddEvent. The null guard skips it when the prefab
            // never finished loading.
            RemoveEvent();
            ui.Close(20f);
            ui = null;
        }
        // isExist is reset even when ui was null, so a later LoadUI can start a fresh load.
        isExist = false;

    }

    private void AddEvent()
    {
        UIEventListener.Get(ui.btnDrawSilver).onClick += DrawSliver;
        UIEventListener.Get(ui.btnDrawGold).onClick += DrawGold;
    }

    private void RemoveEvent()
    {
        UIEventListener.Get(ui.btnDrawSilver).onClick -= DrawSliver;
        UIEventListener.Get(ui.btnDrawGold).onClick -= DrawGold;
    }

    private void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    private void DrawSliver(GameObject go)
    {
        // Affordability is checked first, but the diamonds are spent only after TakeReward returns
        // a list, so a null roll costs nothing.
        if (GoodsFactory.CanCostGoods(GoodsFactory.Types.TFire_Diamond, 1, silverCostNum))
        {
            // Box 3 yields one reward and box 4 yields two, so this list has three entries. Each
            // pick is independent, so the same row can appear more than once.
            curDrawRewardList = TakeReward(3, 4);
            if (curDrawRewardList != null)
            {
                GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.LotteryTimes, 1);

                GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Diamond, 1, silverCostNum);

                // Each DrawReward row becomes a goods entry: typeid is the goods ID, type is the
                // goods type and num is the count.
                GoodsFactory.GoodsStandard[] goods = new GoodsFactory.GoodsStandard[curDrawRewardList.Count];
                for (int i = 0; i < curDrawRewardList.Count; i++)
                {
                    goods[i] = new GoodsFactory.GoodsStandard();

                    goods[i].GoodsID = curDrawRewardList[i].typeid;
                    goods[i].GoodsType = (GoodsFactory.Types)curDrawRewardList[i].type;
                    goods[i].Number = curDrawRewardList[i].num;
                }

                GoodsFactory.AddGoods(goods);

                // The popup is given the same array that was just passed to AddGoods.
                UIRewardMgr.Instance.LoadUIByReward(goods, null, true, string.Empty, UIRewardMgr.ShowState.Get);
            }
        }
        else
        {
            // With too few diamonds nothing is rolled or spent; instead the SDK is asked to pop a
            // diamond purchase offer at the no-money position.
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
        }
    }

    private void DrawGold(GameObject go)
    {
        if (GoodsFactory.CanCostGoods(GoodsFactory.Types.TFire_Diamond, 1, goldCostNum))
        {
            // The gold draw follows the same order as the silver draw, but uses boxes 1 and 2 and
            // the 1000 price.
            curDrawRewardList = TakeReward(1, 2);
            if (curDrawRewardList != null)
            {
                GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.LotteryTimes, 1);

                GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Diamond, 1, goldCostNum);

                GoodsFactory.GoodsStandard[] goods = new GoodsFactory.GoodsStandard[curDrawRewardList.Count];
                for (int i = 0; i < curDrawRewardList.Count; i++)
                {
                    goods[i] = new GoodsFactory.GoodsStandard();

                    goods[i].GoodsID = curDrawRewardList[i].typeid;
                    goods[i].GoodsType = (GoodsFactory.Types)curDrawRewardList[i].type;
                    goods[i].Number = curDrawRewardList[i].num;
                }

                GoodsFactory.AddGoods(goods);

                UIRewardMgr.Instance.LoadUIByReward(goods, null, true, string.Empty, UIRewardMgr.ShowState.Get);
            }
        }
        else
        {
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
        }
    }

    /// <summary>
    /// This rolls each box in the order given and appends the results. An ID missing from the
    /// dictionary returns null and discards earlier rolls. Boxes 1 and 3 give one pick and boxes 2
    /// and 4 give two; any other ID adds nothing.
    /// </summary>
    private List<DrawReward> TakeReward(params int[] rewardBoxIDs)
    {
        List<DrawReward> rewardList = new List<DrawReward>();
        for (int i = 0; i < rewardBoxIDs.Length; i++)
        {
            if (!rewardBoxDict.ContainsKey(rewardBoxIDs[i]))
            {
                return null;
            }

            List<DrawReward> rewardBoxs = rewardBoxDict[rewardBoxIDs[i]];

            int[] weight = new int[rewardBoxs.Count];
            for (int j = 0; j < rewardBoxs.Count; j++)
            {
                weight[j] = rewardBoxs[j].weight;
            }

            int itemNum = 0;

            switch (rewardBoxIDs[i])
            {
                case 1:
                    itemNum = 1;
                    break;
                case 2:
                    itemNum = 2;
                    break;
                case 3:
                    itemNum = 1;
                    break;
                case 4:
                    itemNum = 2;
                    break;
            }

            for (int k = 0; k < itemNum; k++)
            {
                // The weight array is built once per box and not changed between picks.
                int rewardIndex = GetIndexByWeight(weight);
                rewardList.Add(rewardBoxs[rewardIndex]);
            }
        }
        return rewardList;
    }

    /// <summary>
    /// 根据权重获取下标
    /// </summary>
    /// <param name="weight">此次权重</param>
    /// <returns>下标值</returns>
    private int GetIndexByWeight(int[] weight)
    {
        // The method walks the cumulative weights: it scales a uniform value in [0,1] by the
        // total, then subtracts each weight until the remainder fits. With weights 2, 3 and 5 the
        // sum is 10, and Random.value 0.45 gives 4.5. Since 4.5 > 2, 2.5 remains, and 2.5 <= 3
        // returns index 1.
        float sum = 0;
        for (int i = 0; i < weight.Length; i++)
        {
            sum += weight[i];
        }

        float r = UnityEngine.Random.value;
        r *= sum;

        for (int k = 0; k < weight.Length; k++)
        {
            // Because the test is <=, a roll of exactly 0 picks index 0 even when that weight is
            // 0.
            if (r <= weight[k])
            {
                return k;
            }
            else
            {
                r -= weight[k];
            }
        }
        // This is the fallback when no weight absorbs the roll, as with an empty weight array.
        return 0;
    }
}
