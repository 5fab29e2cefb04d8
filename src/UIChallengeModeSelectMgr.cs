/*
 * A lazily created singleton manages the challenge mode selection screen. LoadUI loads the prefab
 * at most once until closed. After loading, InitUI wires the three mode buttons and sets the lock
 * overlays, the reward marker and the gun king status label. Each button checks that its mode is
 * unlocked, registers a response listener, then sends an HTTP request. Each listener removes
 * itself after one response. A successful response opens the next screen and hands it CloseSelf so
 * this screen closes. Boss mode first fetches server time to refresh the per-level daily challenge
 * records kept in local storage.
 */
using UnityEngine;
using System;
using Net;
using rallario;
using ProtoBuf;
using System.Collections.Generic;

public class UIChallengeModeSelectMgr {

    private static UIChallengeModeSelectMgr instance;

    public UIChallengeModeSelect challengeModeSelect;

    private Action OnLoadFinish;
    /// <summary>
    /// Set when loading starts and cleared only in CloseSelf. It blocks a second prefab load while
    /// the screen exists.
    /// </summary>
    private bool isExist = false;
    /// <summary>
    /// Loaded once in the constructor and reused. challengeData is only a per-iteration holder
    /// inside SetData.
    /// </summary>
    private StorageChallengeDataModel challengeDataModel;
    private StorageChallengeData challengeData;
    public static UIChallengeModeSelectMgr Instance
    {
        get { if (instance == null) { instance = new UIChallengeModeSelectMgr(); } return instance; }
    }

    UIChallengeModeSelectMgr()
    {
        challengeDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(GoodsFactory.Types.TFire_ChallengeData);
    }

    /// <summary>
    /// The callback is stored before the guard. A repeated call replaces it but starts no load, so
    /// the newer callback runs only if the first load has not finished yet.
    /// </summary>
    public void LoadUI(Action finish)
    {
        OnLoadFinish = finish;
        if (isExist) { return; }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/ChallengeModeSelect", OnLoadChallengeModeSelect);
    }

    private void OnLoadChallengeModeSelect(UIBase obj)
    {
        challengeModeSelect = obj as UIChallengeModeSelect;
        // The finish callback runs before InitUI, so buttons are not yet wired when it executes.
        if (OnLoadFinish != null) { OnLoadFinish(); }
        InitUI();
    }

    private void InitUI()
    {
        AddEvent();
        GetBossLevelList();
        challengeModeSelect.lockBossChallenge.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_Boss_type, false));
        challengeModeSelect.lockGunKing.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_GunKing_type,false));
        // When UpdateData returns true, the reward marker is set after the asynchronous refresh
        // via SetAwardCount. Otherwise it is set immediately from current data.
        if (ModeChallengeDataMgr.Instance.UpdateData())
        {
            ModeChallengeDataMgr.Instance.RefreshEndlessAwardTime(SetAwardCount);
        }
        else
        {
            SetAwardCount();
        }
        if (MatchDataMgr.Instance.isEnroll)
        {
            // An enrolled player with 3 or more losses, 10 or more wins, or any negative count is
            // shown as not participating. For example, 4 wins and 2 losses show the in-match
            // record "4胜 2负", while 10 wins shows "未参赛".
            if (MatchDataMgr.Instance.GunkingFaile >= 3 || MatchDataMgr.Instance.GunkingWin >= 10)
            {
                challengeModeSelect.lblGunKing.text = "未参赛";
            }
            else if (MatchDataMgr.Instance.GunkingWin < 0 || MatchDataMgr.Instance.GunkingFaile < 0)
            {
                challengeModeSelect.lblGunKing.text = "未参赛";
            }
            else
            {
                challengeModeSelect.lblGunKing.text = string.Format("参赛中：{0}胜    {1}负", MatchDataMgr.Instance.GunkingWin, MatchDataMgr.Instance.GunkingFaile);
            }
        }
        else
        {
            challengeModeSelect.lblGunKing.text = string.Format("未参赛");
        }

    }

    void SetAwardCount()
    {
        // The marker shows only when the value is exactly 1. Any other value hides it.
        if (ModeChallengeDataMgr.Instance.GetEndlessAwardCanGet() == 1)
        {
            challengeModeSelect.rewardRate.SetActive(true);
        }
        else
        {
            challengeModeSelect.rewardRate.SetActive(false);
        }
    }
    private void AddEvent()
    {
        UIEventListener.Get(challengeModeSelect.btnEndless.gameObject).onClick += GotoEndlessMode;
        UIEventListener.Get(challengeModeSelect.btnBoss.gameObject).onClick += GotoBossMode;
        UIEventListener.Get(challengeModeSelect.btnBking.gameObject).onClick += GotoGunKingMode;
    }
    /// <summary>
    /// Mirrors AddEvent. InitUI adds the handlers on every load, so removing them on close keeps
    /// delegates from accumulating on reused button objects.
    /// </summary>
    private void RemoveEvent()
    {
        UIEventListener.Get(challengeModeSelect.btnEndless.gameObject).onClick -= GotoEndlessMode;
        UIEventListener.Get(challengeModeSelect.btnBoss.gameObject).onClick -= GotoBossMode;
        UIEventListener.Get(challengeModeSelect.btnBking.gameObject).onClick -= GotoGunKingMode;
    }

    private void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            if (res != null)
            {
                
                int rankType = res.rank_type;
                // Only rank_type 2 opens the endless screen with this ranking response. Other
                // types are ignored, but the listener is still removed below.
                switch (rankType)
                {
                    case 2:
                        EndlessMgr.Instance.LoadUI(CloseSelf, res);
                        break;
                }
            }
        }
        // Removal runs after every response, including null or unparsed ones, so each request is
        // handled once.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }

    /// <summary>
    /// Updates the daily records for every level GetBossLevelList returns. A missing record is
    /// created with date netTimeInt, Times 3 and BuyTimes 0. An existing record whose date is
    /// earlier than netTimeInt gets the new date and BuyTimes 0. Times is raised to 3 only if below
    /// 3, so Times 1 becomes 3 while a count of 3 or more is kept. Records already on netTimeInt
    /// are left untouched.
    /// </summary>
    public void SetData(int netTimeInt)
    {
        List<LevelAttr> bossLevel = GetBossLevelList();
        for (int i = 0; i < bossLevel.Count; i++)
        {
            int levelId = bossLevel[i].id;
            challengeData = challengeDataModel.GetLocalData(levelId);
            if (challengeData == null)
            {
                challengeDataModel.SetLocalData(levelId, netTimeInt, 3, 0, 1);
                // New records are saved through the model. Existing ones save themselves through
                // challengeData.Save.
                challengeDataModel.Save();
            }
            else
            {
                if (challengeData.Date < netTimeInt)//第一天进入游戏
                {
                    if (challengeData.Times < 3)
                    {
                        //上游挑战的次数没慧达到最大值0
						challengeData.Date = netTimeInt;
                        challengeData.Times = 3;
                        challengeData.BuyTimes = 0;
                        challengeData.Save();
                    }
                    else//上游挑战的次数达到最大值
                    {
						challengeData.Date = netTimeInt;
                        challengeData.BuyTimes = 0;
                        challengeData.Save();
                    }
                }
            }
        }
    }

    /// <summary>
    /// 获取网络服务器时间
    /// </summary>
    /// <param name="msg"></param>
    private void OnGetServerTimeRes(Message msg)
    {

        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null)
            {

                if (res.RetCode == 0)
                {
                    DateTime dateNet = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);
                    // Converts the server time to an 8-digit yyyyMMdd integer. A later day then
                    // compares numerically greater, which the date check in SetData relies on.
                    int netTimeInt = int.Parse(dateNet.ToString("yyyyMMdd"));//2014.11.01
                    SetData(netTimeInt);
                    //check level type
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Boss_type, true))
                        UIBossChallengeMgr.Instance.LoadUI(CloseSelf);
                }
                else
                {
                    // A non-zero RetCode only shows a network tip. SetData does not run, so stored
                    // records stay unchanged.
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
    }
    /// <summary>
    /// 进入Boss关卡
    /// </summary>
    /// <param name="go"></param>
    private void GotoBossMode(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Boss_type, true))
        {
            // The listener is registered before sending so the response cannot arrive unhandled.
            HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
            HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
        }
    }
    /// <summary>
    /// 进入Endless模式
    /// </summary>
    /// <param name="go"></param>
    private void GotoEndlessMode(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, true))
        {
            HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
            CSQueryRankReq query = new CSQueryRankReq();
            // Requests ranking entries from position 1 through 6 of rank type 2.
            query.rank_type = 2;
            query.start = 1;
            query.end = 6;
            HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, query);
        }
    }
    /// <summary>
    /// 进入GunKing模式
    /// </summary>
    /// <param name="go"></param>
    private void GotoGunKingMode(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_GunKing_type, true))
        {
            HttpHelper.HH.AddListener(CSCmdType.CS_DOUBLETAP_QUERY_RES, OnQueryEnRoleRes);
            HttpHelper.HH.SendMsg(CSCmdType.CS_DOUBLETAP_QUERY_REQ, new CSDoubletapQueryReq());
        }
    }
    /// <summary>
    /// 请求报名情况回调
    /// </summary>
    /// <param name="msg"></param>
    private void OnQueryEnRoleRes(Message msg)
    {
        if (msg != null)
        {
            CSDoubletapQueryRes res = msg.Body<CSDoubletapQueryRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    if (res.is_enrol)
                    {
                        GetRecord();
                    }
                    else
                    {
                        if (res.reward != null)
                        {
                            //领取赛季奖励时统计
                            TaskMgr.Instance.AddMissionTypeDate(GameVarType.MainGunKing);
                            DataStatistics.StatistcsGunking(res.win_num,res.enrol_way);
                            List<GoodsFactory.GoodsStandard> award = new List<GoodsFactory.GoodsStandard>();
                            // Gold and diamond entries are added only when positive, and only drop
                            // ids above zero are looked up. For example, gold 500, diamond 0 and
                            // drops [0, 12] yield two entries: 500 gold and the goods from drop
                            // 12.
                            if (res.reward.gold_num > 0)
                            {
                                GoodsFactory.GoodsStandard gold = new GoodsFactory.GoodsStandard();
                                gold.GoodsType = GoodsFactory.Types.TFire_Gold;
                                gold.GoodsID = 1;
                                gold.Number = res.reward.gold_num;
                                award.Add(gold);
                            }
                            if (res.reward.diamond_num > 0)
                            {
                                GoodsFactory.GoodsStandard dia = new GoodsFactory.GoodsStandard();
                                dia.GoodsType = GoodsFactory.Types.TFire_Diamond;
                                dia.GoodsID = 2;
                                dia.Number = res.reward.diamond_num;
                                award.Add(dia);
                            }
                            for (int i = 0; i < res.reward.drop_id_list.Count; i++)
                            {
                                if (res.reward.drop_id_list[i] > 0)
                                {
                                    DropConfig config = DataCenter.Instance.DropConfigDB[res.reward.drop_id_list[i]];
                                    award.Add(DropMgr.GetDropGoods(config));
                                }
                            }
                            GoodsFactory.AddGoods(award);

                            UIRewardMgr.Instance.LoadUIByReward(award.ToArray(), null, true, "上次参赛奖励",UIRewardMgr.ShowState.Get);
                        }
                        else if (res.enrol_num == 0)
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.Free, GetRecord);
                        }
                        else
                        {
                            UIEnrollMgr.Instance.LoadUI(UIEnrollMgr.ShowType.RmbAndDiamond, GetRecord);
                        }
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_DOUBLETAP_QUERY_RES, OnQueryEnRoleRes);
    }

    /// <summary>
    /// Uses the same pattern: register the listener, send, and let the handler remove itself.
    /// </summary>
    void GetRecord()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_DOUBLETAP_RECORD_RES, OnGetRecordRes);
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_DOUBLETAP_RECORD_REQ, new CSGetDoubletapRecordReq());
    }

    private void OnGetRecordRes(Message msg)
    {
        if (msg != null)
        {
            CSGetDoubletapRecordRes res = msg.Body<CSGetDoubletapRecordRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // Match data and type are set before the PVP screen loads, so that screen sees
                    // the fresh record.
                    MatchDataMgr.Instance.SetNetData(res);
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.GunKing);
                    UIPVPMgr.Instance.LoadUI(CloseSelf, UIPVPMgr.UIPVPType.GunKing);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }

        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_DOUBLETAP_RECORD_RES, OnGetRecordRes);
    }

    /// <summary>
    /// Builds a new list on each call, in table order, of level entries whose levelType equals 7.
    /// </summary>
    private List<LevelAttr> GetBossLevelList()
    {
        List<LevelAttr> levelAttr = DataCenter.Instance.LevelAttrDB.GetAllList();
        List<LevelAttr> bossLevel = new List<LevelAttr>();
        for (int i = 0; i < levelAttr.Count; i++)
        {
            if (levelAttr[i].levelType == 7)
            {
                bossLevel.Add(levelAttr[i]);
            }
        }
        return bossLevel;
    }
    /// <summary>
    /// Close additionally re-shows the hall's main UI. CloseSelf alone is what other screens
    /// receive when they take over.
    /// </summary>
    public void Close()
    {
        RemoveEvent();
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }
    public void CloseSelf()
    {
        RemoveEvent();
        if (challengeModeSelect != null)
        {
            challengeModeSelect.Close(20);
            challengeModeSelect = null;
        }
        // Resetting the flag lets the next LoadUI load the prefab again. The view reference has
        // already been cleared.
        isExist = false;
    }

}
