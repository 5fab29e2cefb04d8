/*
 * Runs the lottery screen, which has one server-backed draw tab and two draw tabs resolved on the
 * device. LoadUI opens the prefab, and GambleLoaded then wires listeners, configures the buttons
 * and reads activity data. A server draw sends a request and gets a result in GambleResult. A
 * local draw picks weighted rows from the lottery table in LocalGambleOne. Both paths set
 * GambleEffect's stop index and block clicks. When the marquee finishes, AnimOverAction shows the
 * reward. CloseSelf unwires everything and drops the singleton, so the next Instance call builds a
 * fresh manager from storage.
 */
using CodeStage.AntiCheat.ObscuredTypes;
using LuaInterface;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using rallario;
using UnityEngine;

public class UIGambleMgr
{
    /// <summary>
    /// Cleared by CloseSelf, so every reopen after a close constructs a new manager.
    /// </summary>
    private static UIGambleMgr instance;
    private UIGamble gamble;
    /// <summary>
    /// Guards LoadUI against opening the screen twice; reset only in CloseSelf.
    /// </summary>
    private bool isExist;
    private Action loadFinish;
    private Gamble gambles;
    /// <summary>
    /// Last activity-info reply. Its header timestamp is the clock used by TurnChallenge.
    /// </summary>
    private Net.Message activeMessage;
    /// <summary>
    /// Set only when the activity reply reports a running state; its null state makes ShowDrawInfo
    /// request info from the server.
    /// </summary>
    private DrawInfo validDraw;
    private CodeStage.AntiCheat.ObscuredTypes.ObscuredInt actCostGoodsId;
    private GoodsFactory.GoodsStandard actConsume;
    private List<JackpotGoodsInfo> curGoodsList;
    /// <summary>
    /// Currently selected tab object; its name ("active1".."active3") selects behaviour in most
    /// handlers and keys into gambles.GambleDatas.
    /// </summary>
    private GameObject selectObj;
    private StorageModel GambleModel;
    private StorageGambleModel m_LocalGambleModel;
    /// <summary>
    /// Persisted count of successful server draws, sent as draw_times with each request.
    /// </summary>
    private int gambleTimes = 0;
    private JackpotGoodsInfo gotReward;
    private int firstClick;
    private GoodsFactory.GoodsStandard gotGoods;
    GoodsFactory.GoodsStandard[] gotGoodsArray;
    private List<Lottery> gotLotterys;

    public static UIGambleMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIGambleMgr();
            }
            return instance;
        }
    }
    private UIGambleMgr()
    {
        gambles = new Gamble();
        GambleModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_GambleTimes);
        m_LocalGambleModel = LocalStorageMgr.Instance.GetLocalData<StorageGambleModel>(GoodsFactory.Types.TFire_GambleLocalTimes);
        // An empty stored value starts the count at 0.
        gambleTimes = !string.IsNullOrEmpty(GambleModel.SaveValue) ? int.Parse(GambleModel.SaveValue) : 0;

    }

    /// <summary>
    /// click chooses which tab is preselected once the prefab loads: 1 for the first, 2 for the
    /// second, any other value for none.
    /// </summary>
    public void LoadUI(Action action, Net.Message msg, int click = 1)
    {
        if (isExist)
        {
            return;
        }
        isExist = true;
        firstClick = click;
        loadFinish = action;
        activeMessage = msg;
        UIManager.Instance.LoadUI("UI/Prefab/Gamble", GambleLoaded);
    }

    /// <summary>
    /// The order matters: InitUiData must set actConsume and ActivityInit must set validDraw before
    /// ShowDrawInfo reads them for the first tab.
    /// </summary>
    void GambleLoaded(UIBase obj)
    {
        gamble = obj as UIGamble;
        gamble.top.Awake();
        gamble.top.SetReturn(ReturnMain);
        if (loadFinish != null)
        {
            loadFinish();
        }
        AddListener();
        InitUiData();
        ActivityInit();
        if (firstClick == 1)
        {
            ShowDrawInfo(gamble.activeOne);
        }
        else if (firstClick == 2)
        {
            ShowDrawInfo(gamble.activeTwo);
        }
    }

    /// <summary>
    /// Every subscription here has a matching removal in RemoveListener, which CloseSelf calls.
    /// Calling AddListener twice without closing would double the handlers.
    /// </summary>
    void AddListener()
    {
        UIEventListener.Get(gamble.activeOne).onClick += ShowDrawInfo;
        UIEventListener.Get(gamble.activeTwo).onClick += ShowDrawInfo;
        UIEventListener.Get(gamble.activeThree).onClick += ShowDrawInfo;
        UIEventListener.Get(gamble.btnStart).onClick += StartGamble;
        UIEventListener.Get(gamble.btnTurn).onClick += TurnChallenge;
        UIEventListener.Get(gamble.btnGambleTwoStart.gameObject).onClick += StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleTwoStartFive.gameObject).onClick += StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleThreeStart.gameObject).onClick += StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleThreeStartFive.gameObject).onClick += StartLocalGamble;
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_LUCK_DRAW_RES, GambleResult);
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, OnGetNetGambleOne);
        GambleEffect.MarqueePlayOver += AnimOverAction;
        LevelRewardActionMgr.GetAwardSuc += PhoneUpload;
    }
    void RemoveListener()
    {
        UIEventListener.Get(gamble.activeOne).onClick -= ShowDrawInfo;
        UIEventListener.Get(gamble.activeTwo).onClick -= ShowDrawInfo;
        UIEventListener.Get(gamble.activeThree).onClick -= ShowDrawInfo;
        UIEventListener.Get(gamble.btnStart).onClick -= StartGamble;
        UIEventListener.Get(gamble.btnGambleTwoStart.gameObject).onClick -= StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleTwoStartFive.gameObject).onClick -= StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleThreeStart.gameObject).onClick -= StartLocalGamble;
        UIEventListener.Get(gamble.btnGambleThreeStartFive.gameObject).onClick -= StartLocalGamble;
        UIEventListener.Get(gamble.btnTurn).onClick -= TurnChallenge;
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_LUCK_DRAW_RES, GambleResult);
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, OnGetNetGambleOne);
        GambleEffect.MarqueePlayOver -= AnimOverAction;
        LevelRewardActionMgr.GetAwardSuc -= PhoneUpload;
    }

    /// <summary>
    /// Configures the four local-draw buttons, two per local tab, each with a 1 or 5 draw count.
    /// StartLocalGamble later reads each button's cost, count and purchase id from its
    /// GambleLottoBtn component.
    /// </summary>
    void InitUiData()
    {
        gamble.btnGambleTwoStart.Init((ObscuredInt)400101,(ObscuredInt)1,GameGoodsID.Diamond29);
        gamble.btnGambleTwoStartFive.Init((ObscuredInt)400102, (ObscuredInt)5, GameGoodsID.Diamond29);
        gamble.btnGambleThreeStart.Init((ObscuredInt)400201, (ObscuredInt)1, GameGoodsID.Gold29);
        gamble.btnGambleThreeStartFive.Init((ObscuredInt)400202, (ObscuredInt)5, GameGoodsID.Gold29);
        actCostGoodsId = 300101;
        GoodsFactory.GoodsStandard[] all = GoodsFactory.GetCostGoods(actCostGoodsId);
        // The first goods of that cost entry is the item whose owned count lblKeyCount displays;
        // this assumes GetCostGoods returns at least one entry.
        actConsume = all[0];
    }

    void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    /// <summary>
    /// Safe to call when the view is already gone: isExist is reset either way.
    /// </summary>
    public void CloseSelf()
    {
        if (gamble != null)
        {
            RemoveListener();
            gambles.Dispose();
            gamble.Close(20);
            gamble = null;
            instance = null;
            GambleModel = null;
        }
        isExist = false;
    }

    public bool GetIsExist() { return isExist; }

    /// <summary>
    /// On success, it stores the reply and re-derives validDraw. It redraws the current tab only
    /// when a running draw is now known, which completes the request sent from ShowDrawInfo.
    /// </summary>
    void OnGetNetGambleOne(Net.Message msg)
    {
        if (msg != null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    activeMessage = msg;
                    ActivityInit();
                    if (validDraw != null)
                    {
                        ShowDrawInfo(selectObj);
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }

    void GambleResult(Net.Message msg)
    {
        if (msg != null)
        {
            CSDrawRes res = msg.Body<CSDrawRes>();
            // Only status 0 counts as a win; other replies are ignored without a message.
            if (res != null && res.status == 0)
            {
                DataStatistics.StatistcsLottery("telephone_fare");
                gotReward = res.jockpot;
                GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
                good.GoodsID = (ObscuredInt)gotReward.goods_id;
                good.GoodsType =(GoodsFactory.Types) gotReward.goods_type;
                good.Number =(ObscuredInt) gotReward.goods_num;
                // Real-world prizes are not added to the inventory; ShowResult routes them to the
                // phone-number upload instead.
                if (good.GoodsType != GoodsFactory.Types.TFire_TrueItem)
                {
                    GoodsFactory.AddGoods(good);
                }
                gambleTimes += 1;
                GambleModel.SaveValue = gambleTimes.ToString();
                GambleModel.Save();
                // The cost is deducted locally only after the server confirms the draw, and the
                // key count and dot are then refreshed.
                GoodsFactory.CostGoodsByCostID(actCostGoodsId);
                gamble.btnStart.transform.Find("dot").gameObject.SetActive(GoodsFactory.CanCostGoods(actCostGoodsId));
                switch (selectObj.name)
                {
                    case "active1":
                        gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum((int)actConsume.GoodsID).ToString();
                        break;
                    default:
                        break;
                }
                gamble.forbidClick.SetActive(true);
                GambleEffect.isRun = true;
                // grid_id is 1-based, so grid 3 makes the marquee stop on cell index 2;
                // forbidClick stays on until ShowResult turns it off.
                GambleEffect.stopIndex = res.jockpot.grid_id - 1;
                
            }
        }
    }

    /// <summary>
    /// Rebuilds draw data from activeMessage. When the activity is not running, validDraw keeps its
    /// previous value.
    /// </summary>
    void ActivityInit()
    {
        if(activeMessage != null)
        {
            curGoodsList = new List<JackpotGoodsInfo>();
            CSGetActiveInfoRes activeInfo = activeMessage.Body<CSGetActiveInfoRes>();
            if(activeInfo.state == (int)ActiveState.Running)
            {
                validDraw = activeInfo.draw_info;       
            }
        }
    }

    private void ShowDrawInfo(GameObject go)
    {
        // The toggle is switched only when the selection changes, so re-showing the same tab does
        // not re-fire it.
        if (selectObj == null || selectObj.name != go.name)
        {
            selectObj = go;
            selectObj.GetComponent<UIToggle>().Set(true, true);
        }
        switch (go.name)
        {
            case "active1":
                if (validDraw != null)
                {
                    curGoodsList = validDraw.jockpots_list;
                    if (curGoodsList != null)
                    {
                        for (int i = 0; i < curGoodsList.Count; i++)
                        {
                            int gridId = curGoodsList[i].grid_id;
                            // Server prizes are placed by their 1-based grid_id rather than by
                            // list order.
                            gamble.items[gridId - 1].InitData(curGoodsList[i]);
                        }
                    }
                    gamble.gambleOne.SetActive(true);
                    gamble.gambleTwo.SetActive(false);
                    gamble.gambleThree.SetActive(false);
                    UIHelper.SetTexture(gamble.bgTxt, "UI/Texture/diban_chou1", false);
                    gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum((int)actConsume.GoodsID).ToString();
                    gamble.btnStart.transform.Find("dot").gameObject.SetActive(GoodsFactory.CanCostGoods(actCostGoodsId));
                }
                else
                {
                    CSGetActiveInfoReq draw = new CSGetActiveInfoReq();
                    draw.active_type = (int)ActiveType.GambleOne;
                    // No draw data yet. OnGetNetGambleOne re-runs this method when the reply
                    // brings a running draw.
                    Net.HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, draw);
                }
                break;
            case "active2":
                // Local tabs list their pool from the lottery table in table order, filling items
                // from index 0.
                gotLotterys = GetGambleAward((int)gambles.GambleDatas[selectObj.name].type);
                for (int i = 0; i < gotLotterys.Count; i++)
                {
                    gamble.items[i].InitData(gotLotterys[i]);
                }
                gamble.gambleOne.SetActive(false);
                gamble.gambleTwo.SetActive(true);
                gamble.gambleThree.SetActive(false);
                UIHelper.SetTexture(gamble.bgTxt, "UI/Texture/diban_chou5", false);
                break;
            case "active3":
                gotLotterys = GetGambleAward((int)gambles.GambleDatas[selectObj.name].type);
                for (int i = 0; i < gotLotterys.Count; i++)
                {
                    gamble.items[i].InitData(gotLotterys[i]);
                }
                gamble.gambleOne.SetActive(false);
                gamble.gambleTwo.SetActive(false);
                gamble.gambleThree.SetActive(true);
                UIHelper.SetTexture(gamble.bgTxt, "UI/Texture/diban_chou6", false);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Gates a seven-day challenge window on the server timestamp. The first entry opens the
    /// challenge and stores today as yyyyMMdd only once that UI has loaded. Later entries compare
    /// against the stored day, and -1 marks the window as closed for good.
    /// </summary>
    private void TurnChallenge(GameObject go)
    {
        DateTime timeNow = UnGfx.ConvertIntDateTime(activeMessage.Head.timestamp);
        int developTime = int.Parse(timeNow.ToString("yyyyMMdd"));

        StorageModel timeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
        if (string.IsNullOrEmpty(timeModel.SaveValue))
        {
            UIActiveChallengeMgr.Instance.LoadUI(delegate
            {
                timeModel.SaveValue = developTime.ToString();
                timeModel.Save();
            }, (int)activeMessage.Head.timestamp);
        }
        else
        {
            int startTime = int.Parse(timeModel.SaveValue);
            if (startTime == -1)
            {
                TipMgr.Instance.setTipInfo("等待下次活动开启");
                return;
            }
            string sdate = DateTime.ParseExact(startTime.ToString(), "yyyyMMdd", null).ToString("yyyy-MM-dd");
            DateTime dt1 = Convert.ToDateTime(sdate);
            // ts.Days counts whole days since midnight of the stored start day, so the seventh
            // full day after the start closes the window and writes -1.
            TimeSpan ts = timeNow - dt1;
            if (ts.Days >= 7)
            {
                TipMgr.Instance.setTipInfo("等待下次活动开启");
                timeModel.SaveValue = (-1).ToString();
                timeModel.Save();
            }
            else
            {
                UIActiveChallengeMgr.Instance.LoadUI(null, (int)activeMessage.Head.timestamp);
            }
        }

    }

    /// <summary>
    /// Sends a draw only for the first tab and only when its GambleDatas entry is marked as a net
    /// draw. A player who cannot pay the key cost is sent into the challenge flow instead.
    /// </summary>
    private void StartGamble(GameObject go)
    {
        if(gambles.GambleDatas[selectObj.name].way == GambleWay.Net && string.Equals(selectObj.name, "active1"))
        {
            if(GoodsFactory.CanCostGoods(actCostGoodsId))
            {
                CSDrawReq reward = new CSDrawReq();
                reward.active_id = validDraw.active_id;
                reward.active_type = (int)ActiveType.GambleOne;
                reward.draw_times = gambleTimes;
                Net.HttpHelper.HH.SendMsg(CSCmdType.CS_LUCK_DRAW_REQ, reward);
            }
            else
            {
                TurnChallenge(null);
            }
        }
    }

    /// <summary>
    /// The clicked button supplies the cost id and draw count. When the player cannot pay, a
    /// purchase popup opens through the SDK using the button's buy id.
    /// </summary>
    private void StartLocalGamble(GameObject go)
    {
        GambleLottoBtn btn = go.GetComponent<GambleLottoBtn>();
        if (GoodsFactory.CanCostGoods((int)btn.m_CostID))
        {
            DataStatistics.StatistcsLottery("game_item");
            LocalGambleOne((int)btn.m_CostID, (int)btn.m_Num);
        }
        else
        {
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(btn.m_BtyID), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID());
        }
    }

    #region 刷新消耗品数量
    /// <summary>
    /// Refreshes the owned-key label and the start-button dot, using the same logic GambleResult
    /// uses after a draw.
    /// </summary>
    public void TurnChallenge()
    {
        gamble.lblKeyCount.text = "拥有：" + ItemMgr.Instance.GetItemNum((int)actConsume.GoodsID).ToString();
        gamble.btnStart.transform.Find("dot").gameObject.SetActive(GoodsFactory.CanCostGoods(actCostGoodsId));
    }
    #endregion

    #region 动画播放完成以后的动作
    /// <summary>
    /// Called when the marquee stops. The server tab shows gotReward, and both local tabs show
    /// gotGoodsArray.
    /// </summary>
    private void AnimOverAction()
    {
        switch (selectObj.name)
        {
            case "active1":
                Client.StartMonoCoroutine(ShowResult());
                break;
            case "active2":
                Client.StartMonoCoroutine(ShowLocalResult());
                break;
            case "active3":
                Client.StartMonoCoroutine(ShowLocalResult());
                break;
            default:
                break;
        }
    }
    #endregion

    #region 查看回调手机号上传窗口
    /// <summary>
    /// Closes the phone window once the reward-upload flow reports success.
    /// </summary>
    private void PhoneUpload()
    {
        LevelRewardActionMgr.Instance.ClosePhone();
    }
    #endregion

    #region 获得游戏外抽奖结果
    /// <summary>
    /// The 0.5 s wait lets the stopped marquee stay visible before input is unblocked and the
    /// reward panel opens.
    /// </summary>
    IEnumerator ShowResult()
    {
        yield return new WaitForSeconds(0.5f);
        gamble.forbidClick.SetActive(false);
        if (GambleEffect.lastEffect != null)
        {
            GambleEffect.lastEffect.SetActive(false);
        }
        if (gotReward != null)
        {
            GoodsFactory.GoodsStandard[] rewardGood = new GoodsFactory.GoodsStandard[1];
            rewardGood[0].GoodsID = (ObscuredInt)gotReward.goods_id;
            rewardGood[0].GoodsType = (GoodsFactory.Types)gotReward.goods_type;
            rewardGood[0].Number = (ObscuredInt)gotReward.goods_num;
            // A role or gun the player already owns is shown as its repeated_* substitute instead
            // of the prize itself.
            if (gotReward.goods_type == (int)GoodsFactory.Types.TFire_Role)
            {
                if (RoleMgr.Instance.HaveRole(gotReward.goods_id))
                {
                    rewardGood[0].GoodsID = (ObscuredInt)gotReward.repeated_id;
                    rewardGood[0].GoodsType = (GoodsFactory.Types)gotReward.repeated_type;
                    rewardGood[0].Number = (ObscuredInt)gotReward.repeated_num;
                }
            }
            else if (gotReward.goods_type == (int)GoodsFactory.Types.TFire_Gun)
            {
                if (GunMgr.Instance.HaveGun(gotReward.goods_id))
                {
                    rewardGood[0].GoodsID = (ObscuredInt)gotReward.repeated_id;
                    rewardGood[0].GoodsType = (GoodsFactory.Types)gotReward.repeated_type;
                    rewardGood[0].Number = (ObscuredInt)gotReward.repeated_num;
                }
            }
            else
            {
                rewardGood[0].GoodsID = (ObscuredInt)gotReward.goods_id;
                rewardGood[0].GoodsType = (GoodsFactory.Types)gotReward.goods_type;
                rewardGood[0].Number = (ObscuredInt)gotReward.goods_num;
            }
            // For a real-world prize, it remembers the goods and opens the phone-number upload
            // after the reward panel closes.
            if(rewardGood[0].GoodsType != GoodsFactory.Types.TFire_TrueItem)
            {
                UIRewardMgr.Instance.LoadUIByReward(rewardGood, null, false, string.Empty, UIRewardMgr.ShowState.Get);
            }
            else
            {
                gotGoods = rewardGood[0];
                UIRewardMgr.Instance.LoadUIByReward(rewardGood, () => { ResultNetUI(); },false,string.Empty, UIRewardMgr.ShowState.Get);
            }
        }
        Client.StopMonoCoroutine(ShowResult());
    }
    #endregion

    #region 获得游戏内抽奖结果
    IEnumerator ShowLocalResult()
    {
        yield return new WaitForSeconds(0.5f);
        gamble.forbidClick.SetActive(false);
        GambleEffect.lastEffect.SetActive(false);
        if (gotGoodsArray != null)
        {
           UIRewardMgr.Instance.LoadUIByReward(gotGoodsArray, null, false, string.Empty, UIRewardMgr.ShowState.Get);
        }
        Client.StopMonoCoroutine(ShowLocalResult());
    }
    #endregion

    private void ResultNetUI()
    {
        LevelRewardActionMgr.Instance.LoadPhoneUI(gotGoods, (int)ActiveType.GambleOne, validDraw.active_id,"抽奖活动");
    }

    #region 获得某类卡池结果
    /// <summary>
    /// Returns every lottery row whose activeType equals type. This is the display pool for a local
    /// tab.
    /// </summary>
    public List<Lottery> GetGambleAward(int type)
    {
        StringBuilder whereSql = StringBuilderCache.Acquire(256);
        whereSql.Append("select * from ");
        whereSql.Append(Lottery.tableName);
        whereSql.Append(" where activeType = ");
        whereSql.Append(type);
        string selectQuery = StringBuilderCache.GetStringAndRelease(whereSql);
        return DataCenter.Instance.LotteryDB.Query(selectQuery);
    }
    #endregion

    #region 获得随机结果
    /// <summary>
    /// Draws one row by weight from the rows of this type whose limit is at most the stored counter
    /// for that type. maxLimit is the largest limit across all rows of the type, not only the
    /// eligible ones. The result is null when nothing was picked.
    /// </summary>
    public Lottery GetGambleResult(int type)
    {
        StringBuilder whereSql = StringBuilderCache.Acquire(256);
        whereSql.Append("select * from ");
        whereSql.Append(Lottery.tableName);
        whereSql.Append(" where activeType = ");
        whereSql.Append(type);
        string selectQuery = StringBuilderCache.GetStringAndRelease(whereSql);
        List<Lottery> sortList = DataCenter.Instance.LotteryDB.Query(selectQuery);
        List<Lottery> tempRes = new List<Lottery>();
        int maxLimit = 0;
        for (int i = 0; i < sortList.Count; i++)
        {
            if (sortList[i].limit <= m_LocalGambleModel.GetNum((GambleType)sortList[i].activeType))
            {
                tempRes.Add(sortList[i]);
            }
            if(sortList[i].limit > maxLimit)
            {
                maxLimit = sortList[i].limit;
            }
        }
        int weight = 0;
        int[] addNum = new int[tempRes.Count];
        for (int i = 0; i < tempRes.Count; i++)
        {
            weight += tempRes[i].weight;
            addNum[i] = weight;
        }
        // With eligible weights 10, 30 and 60, addNum holds 10, 40 and 100. A roll of 35 falls in
        // the second entry because 35 is within 40 but past 10.
        int randomW = UnityEngine.Random.Range(1, weight + 1);
        for (int i = 0; i < tempRes.Count; i++)
        {
            if (randomW <= addNum[i])
            {
                // SetNum receives -maxLimit when the drawn row has the pool's highest limit, and 1
                // otherwise. The counter GetNum returns is what gates limited rows on later calls.
                if(maxLimit == tempRes[i].limit)
                {
                    m_LocalGambleModel.SetNum((GambleType)tempRes[i].activeType, -maxLimit);
                }
                else
                {
                    m_LocalGambleModel.SetNum((GambleType)tempRes[i].activeType, 1);
                }
                return tempRes[i];
            }
        }
        return null;
    }
    #endregion

    #region  游戏内抽奖
    /// <summary>
    /// Pays the cost once for all num draws, then rolls each draw separately and merges the
    /// results. Goods are granted before the animation plays, and the marquee stops on the tab cell
    /// of the last roll.
    /// </summary>
    public void LocalGambleOne(int CostID, int num = 1)
    {
        gamble.forbidClick.SetActive(true);
        GoodsFactory.CostGoodsByCostID(CostID);
        List<GoodsFactory.GoodsStandard> all = new List<GoodsFactory.GoodsStandard>();
        Lottery tempGot = new Lottery();
        for (int i = 0; i < num; i++)
        {
            tempGot = GetGambleResult((int)gambles.GambleDatas[selectObj.name].type);
            // A positive boxtype is expanded by LotteryMgr; otherwise the row's rewardId is looked
            // up in the reward table.
            if (tempGot.boxtype > 0)
            {
                all = AddGood(all, LotteryMgr.Instance.TransTheResults((LotteryMgr.rewardType)(tempGot.boxtype)));
            }
            else
            {
                all = AddGood(all, GoodsFactory.RewardConvertGoods(DataCenter.Instance.RewardDB[tempGot.rewardId]));
            }
        }
        gotGoodsArray = all.ToArray();
        GoodsFactory.AddGoods(all);
        GambleEffect.isRun = true;
        GambleEffect.stopIndex = tempGot.activeTab - 1;

    }
    #endregion

    #region 合并物品
    /// <summary>
    /// Merges item into list by matching GoodsType and GoodsID and summing Number, then returns the
    /// same list. With list {gold 1×100} and item {gold 1×50, diamond 2×5}, the result is {gold
    /// 1×150, diamond 2×5}. Because new entries join list as they are added, later duplicates
    /// within item also merge into them.
    /// </summary>
    public List<GoodsFactory.GoodsStandard> AddGood(List<GoodsFactory.GoodsStandard> list, GoodsFactory.GoodsStandard[] item)
    {
        bool flag;
        GoodsFactory.GoodsStandard tempS;
        GoodsFactory.GoodsStandard goods;
        for (int i = 0; i < item.Length; i++)
        {
            flag = true;
            goods = item[i];
            for (int j = 0; j < list.Count; j++)
            {
                tempS = list[j];
                if (tempS.GoodsType == goods.GoodsType && tempS.GoodsID == goods.GoodsID)
                {
                    tempS.Number = tempS.Number + goods.Number;
                    // Written back through the indexer so the summed Number is stored in the list,
                    // not only in the local copy.
                    list[j] = tempS;
                    flag = false;
                    break;
                }
            }
            if (flag)
            {
                list.Add(goods);
            }
        }
        return list;
    }
    #endregion
}
