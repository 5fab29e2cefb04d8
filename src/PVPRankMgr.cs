/*
 * Runs the ranked PVP lobby. It shows the player's grade, score, rank and stored battle totals for
 * the chosen tab, along with a season countdown and a map choice, and it routes the lobby's
 * buttons to other screens. LoadUI loads the prefab once, and OnLoadPVPRank then runs the finish
 * callback, InitUI and AddEvent in that order. Battle requests hand LoadMatchingUI to
 * MatchDataMgr, so PVPMatchingMgr closes this lobby when a match scene is entered. Shop and reward
 * buttons start request-and-reply chains answered through the HttpHelper listeners, and CloseSelf
 * undoes the listeners, child screens and countdown timer.
 */
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;
using rallario;
using Net;

public class PVPRankMgr
{
    #region Singleton
    static PVPRankMgr instance;
    /// <summary>
    /// These are the two lobby tabs, and curMode holds the active one.
    /// </summary>
    public enum UIPVPMode
    {
        Team = 0,
        Score = 1
    }

    public static PVPRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new PVPRankMgr();
            }
            return instance;
        }
    }
    #endregion

    #region Data
    UIPVPRank uiPVPRank;
    /// <summary>
    /// Holds per-mode kill, victory, battle and MVP totals from local storage; curlocalModelData is
    /// the entry for the tab on screen.
    /// </summary>
    StorageAthleticsModel localModel;
    StorageAthleticsData curlocalModelData;
    bool isExist;

    System.Action OnLoadFinish;
    /// <summary>
    /// The grade table is loaded once in the constructor and scanned in full by GetGrad.
    /// </summary>
    List<PVPGrad> gradList;

    public int MyScore;
    /// <summary>
    /// After any map pick, levelID holds one of these two entries.
    /// </summary>
    int[] pvpMaps = new int[] { 160101, 160102 };  //目前只开发了两个地图
    public int levelID;
    /// <summary>
    /// The latest rank query response, read by SetPVPModeUI, the reward screen and the score
    /// ranking screen.
    /// </summary>
    rallario.CSQueryRankRes queryRankRes;
    /// <summary>
    /// Flipped on every random-map pick and kept across closes, so the random choice alternates
    /// between the two maps rather than being drawn.
    /// </summary>
    bool ramdomMapIndex;

    /// <summary>
    /// The server time passed to LoadUI, used once in InitUI to work out the season seconds left.
    /// </summary>
    uint curServerTime;
    /// <summary>
    /// The handle returned by Timer.Add, needed later to remove the countdown.
    /// </summary>
    object countDownObj;
    /// <summary>
    /// Seconds left in the season, lowered by one on each countdown tick.
    /// </summary>
    int surplusTime;
    public UIPVPMode curMode;
    /// <summary>
    /// Holds the shop reply between GotoHonorShop and OnGetHonor.
    /// </summary>
    rallario.CSQueryShopRes queryShopRes;
    #endregion
    #region Method
    public PVPRankMgr()
    {
        gradList = DataCenter.Instance.PVPGradDB.GetAllList();
        localModel = LocalStorageMgr.Instance.GetLocalData<StorageAthleticsModel>(GoodsFactory.Types.TFire_Athletics);
    }

    /// <summary>
    /// This overload leaves queryRankRes and curServerTime unchanged. InitUI reads both, so an
    /// earlier call to the other overload must have set them.
    /// </summary>
    public void LoadUI(System.Action finish)
    {
        OnLoadFinish = finish;
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/PVPRank", OnLoadPVPRank);
    }

    /// <summary>
    /// Values are stored before the isExist check, so a call while the lobby is open still
    /// refreshes them, though the open screen is not redrawn.
    /// </summary>
    public void LoadUI(System.Action finish, rallario.CSQueryRankRes res, uint serverTime)
    {
        OnLoadFinish = finish;
        queryRankRes = res;
        curServerTime = serverTime;

        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/PVPRank", OnLoadPVPRank);
    }

    void OnLoadPVPRank(UIBase obj)
    {
        uiPVPRank = obj as UIPVPRank;
        // The finish callback runs before InitUI fills the screen.
        if (OnLoadFinish != null) OnLoadFinish();
        InitUI();
        AddEvent();
    }

    /// <summary>
    /// 根据经验给小段位，如果没到达最小经验段位返回空
    /// </summary>
    /// <param name="score">实际积分.</param>
    public PVPGrad GetGrad(int score)
    {
        // Every grade is checked and the last match wins, with a pointUp of -1 meaning no upper
        // bound. With grades [0,99] and [100,-1], a score of 150 gives the second grade and a
        // score of 50 gives the first.
        PVPGrad pvpGrad = null;
        for (int i = 0; i < gradList.Count; i++)
        {
            if (gradList[i].pointDown <= score)
            {
                if (gradList[i].pointUp == -1)
                {
                    pvpGrad = gradList[i];
                }
                else if (gradList[i].pointUp >= score)
                {
                    pvpGrad = gradList[i];
                }
            }
        }
        return pvpGrad;
    }

    void InitUI()
    {
        // The lobby always opens on the Score tab with the random map selected.
        curMode = UIPVPMode.Score;
        uiPVPRank.uiTop.Awake();
        uiPVPRank.uiTop.SetReturn(ReturnMain);
        uiPVPRank.tglScore.Set(true, true);
        uiPVPRank.mapRamdom.tglSelf.startsActive = true;
        uiPVPRank.mapRamdom.tglSelf.Set(true);
        uiPVPRank.modeEffect.SetActive(true);
        UIHelper.SetTexture(uiPVPRank.txtMap, "UI/Texture/mapIconsuijiditu");
        uiPVPRank.lblMapName.text = "随机地图";
        // Because the flag persists, each open or random pick swaps maps. The very first open
        // flips false to true and picks pvpMaps[0].
        ramdomMapIndex = !ramdomMapIndex;
        levelID = ramdomMapIndex ? pvpMaps[0] : pvpMaps[1];
        SetPVPModeUI(curMode);

        // Subtracting the server time from the season end timestamp gives whole seconds left, and
        // BeginCountdown is then registered with a 1-second interval.
        surplusTime = (int)(HallSys.Instance.pvpActiveInfo.end_time_stamp - curServerTime);
        countDownObj = Timer.Instance.Add(1.0f, -1, BeginCountdown);
    }

    void BeginCountdown()
    {
        // At zero or below, the label shows the season-over text and the timer removes itself.
        if (surplusTime <= 0)
        {
            uiPVPRank.lblCountDown.text = "赛季已结束";
            Timer.Instance.Remove(countDownObj);
        }
        else
        {
            // Splits the seconds into hours, minutes and seconds, so 3725 gives 1, 2 and 5, each
            // formatted by GetTimeIntern. Hours are not wrapped at 24.
            string str_h = ConstStringTable.GetTimeIntern(surplusTime / 3600);
            string str_m = ConstStringTable.GetTimeIntern((surplusTime % 3600) / 60);
            string str_s = ConstStringTable.GetTimeIntern(surplusTime % 60);
            string str_time = str_h + ":" + str_m + ":" + str_s;
            uiPVPRank.lblCountDown.text = str_time;
            surplusTime--;
        }
    }

    void SetPVPModeUI(UIPVPMode mode)
    {
        switch (mode)
        {
            case UIPVPMode.Score:
                PVPGrad myRank = null;
                // Only the Score tab fills score and rank and shows the right-top panel and
                // ranking button; Team hides both.
                myRank = GetGrad(queryRankRes.my_rank.score);
                uiPVPRank.lblScoreName.text = myRank.gradName;
                uiPVPRank.lblScoreNum.text = queryRankRes.my_rank.score.ToString();
                uiPVPRank.lblRank.text = queryRankRes.my_rank.rank.ToString();
                curlocalModelData = localModel.GetLocalData(StorageAthleticsModel.AthleticsMode.ScoreMode);
                uiPVPRank.rightTop.SetActive(true);
                uiPVPRank.btnRank.SetActive(true);
                break;
            case UIPVPMode.Team:
                curlocalModelData = localModel.GetLocalData(StorageAthleticsModel.AthleticsMode.TeamMode);
                uiPVPRank.rightTop.SetActive(false);
                uiPVPRank.btnRank.SetActive(false);
                break;
        }
        uiPVPRank.lblKill.text = curlocalModelData.TotalKill.ToString();
        uiPVPRank.lblVictory.text = curlocalModelData.TotalVictory.ToString();
        // The victory rate is truncated to a whole percent, so 7 wins in 9 battles shows 77%. With
        // zero battles it shows 0% without dividing.
        uiPVPRank.lblPercent.text = curlocalModelData.TotalBattle != 0 ? string.Concat((int)((float)curlocalModelData.TotalVictory / (float)curlocalModelData.TotalBattle * 100), "%") : ConstStringTable.GetNumIntern(0) + "%";
        uiPVPRank.lblMVP.text = curlocalModelData.TotalMVP.ToString();

        PVPGrad showGrad = null;
        // Both tabs take the grade icon and name from the ranked score.
        showGrad = GetGrad(queryRankRes.my_rank.score);
        UIHelper.SetTexture(uiPVPRank.txtScoreIcon, showGrad.gradIcon);
        uiPVPRank.lblScoreName.text = showGrad.gradName;
    }

    void AddEvent()
    {
        UIEventListener.Get(uiPVPRank.btnBattle).onClick += GotoBattle;
        UIEventListener.Get(uiPVPRank.btnReady).onClick += GotoReady;
        UIEventListener.Get(uiPVPRank.btnHonorShop).onClick += ShowHonorShop;
        UIEventListener.Get(uiPVPRank.btnAthReward).onClick += ShowAthReward;
        UIEventListener.Get(uiPVPRank.btnRank).onClick += ShowRank;
        UIEventListener.Get(uiPVPRank.tglScore.gameObject).onClick += SelectScoreMode;
        UIEventListener.Get(uiPVPRank.tglTeam.gameObject).onClick += SelectTeamMode;
        UIEventListener.Get(uiPVPRank.mapRamdom.gameObject).onClick += SelectRamdomMap;
        UIEventListener.Get(uiPVPRank.mapDeath.gameObject).onClick += SelectDeathMap;
        UIEventListener.Get(uiPVPRank.mapTen.gameObject).onClick += SelectTenMap;
        // These reply listeners live only while the lobby is open, and RemoveEvent must mirror
        // every line here.
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SHOP_RES, GotoHonorShop);
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_REWARD_STATE_RES, GotoAthReward);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_PLAYER_DATA_RES, OnGetHonor);
        HttpHelper.HH.AddListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
    }

    void RemoveEvent()
    {
        UIEventListener.Get(uiPVPRank.btnBattle).onClick -= GotoBattle;
        UIEventListener.Get(uiPVPRank.btnReady).onClick -= GotoReady;
        UIEventListener.Get(uiPVPRank.btnHonorShop).onClick -= ShowHonorShop;
        UIEventListener.Get(uiPVPRank.btnAthReward).onClick -= ShowAthReward;
        UIEventListener.Get(uiPVPRank.btnRank).onClick -= ShowRank;
        UIEventListener.Get(uiPVPRank.tglScore.gameObject).onClick -= SelectScoreMode;
        UIEventListener.Get(uiPVPRank.tglTeam.gameObject).onClick -= SelectTeamMode;
        UIEventListener.Get(uiPVPRank.mapRamdom.gameObject).onClick -= SelectRamdomMap;
        UIEventListener.Get(uiPVPRank.mapDeath.gameObject).onClick -= SelectDeathMap;
        UIEventListener.Get(uiPVPRank.mapTen.gameObject).onClick -= SelectTenMap;
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SHOP_RES, GotoHonorShop);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_REWARD_STATE_RES, GotoAthReward);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_PLAYER_DATA_RES, OnGetHonor);
        HttpHelper.HH.RemoveListener(CSCmdType.UPLOAD_ROLE_RES, OnUpLoadRoleRes);
    }

    void SelectRamdomMap(GameObject go)
    {
        uiPVPRank.lblMapName.text = "随机地图";
        ramdomMapIndex = !ramdomMapIndex;
        levelID = ramdomMapIndex ? pvpMaps[0] : pvpMaps[1];
        UIHelper.SetTexture(uiPVPRank.txtMap, "UI/Texture/mapIconsuijiditu");
    }

    void SelectDeathMap(GameObject go)
    {
        uiPVPRank.lblMapName.text = "死亡回廊";
        // Fixed picks set levelID directly and leave the random flag untouched.
        levelID = pvpMaps[1];
        UIHelper.SetTexture(uiPVPRank.txtMap, "UI/Texture/mapIconsiwanghuilang");
    }

    void SelectTenMap(GameObject go)
    {
        uiPVPRank.lblMapName.text = "生死十字";
        levelID = pvpMaps[0];
        UIHelper.SetTexture(uiPVPRank.txtMap, "UI/Texture/mapIconshengsishizi");
    }

    void SelectScoreMode(GameObject go)
    {
        curMode = UIPVPMode.Score;
        // Switching the effect object off and on again restarts it on every tab click.
        uiPVPRank.modeEffect.SetActive(false);
        uiPVPRank.modeEffect.SetActive(true);
        SetPVPModeUI(curMode);
    }

    void SelectTeamMode(GameObject go)
    {
        curMode = UIPVPMode.Team;
        uiPVPRank.modeEffect.SetActive(false);
        uiPVPRank.modeEffect.SetActive(true);
        SetPVPModeUI(curMode);
    }

    void ShowHonorShop(GameObject go)
    {
        CSQueryShopReq qsReq = new CSQueryShopReq();
        qsReq.packge_id = 0;
        // The reply arrives at GotoHonorShop.
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SHOP_REQ, qsReq);
    }

    void GotoHonorShop(Message message)
    {
        if (message != null)
        {
            // The shop reply is stored first and honor data is then requested. OnGetHonor opens
            // the shop with both, so this order must hold.
            queryShopRes = message.Body<CSQueryShopRes>();
            rallario.CSGetPlayerDataReq gpReq = new rallario.CSGetPlayerDataReq();
            gpReq.data_type.Add(CSGetPlayerDataReq.DataType.EnmHonor);
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_PLAYER_DATA_REQ, gpReq);
        }
    }

    void OnGetHonor(Message message)
    {
        if (message != null)
        {
            CSGetPlayerDataRes gpRes = message.Body<CSGetPlayerDataRes>();
            HonorShopMgr.Instance.LoadUI(queryShopRes, gpRes);

        }
    }

    void ShowAthReward(GameObject go)
    {
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_REWARD_STATE_REQ, new CSQueryRewardStateReq());
    }

    void GotoAthReward(Message msg)
    {
        if (msg != null)
        {
            CSQueryRewardStateRes res = msg.Body<CSQueryRewardStateRes>();
            if (res != null && res.RetCode == 0)
            {
                // Success opens the reward screen with the stored rank response, and a failed
                // reply shows its server code.
                HonorAwardMgr.Instance.LoadUI(queryRankRes, res);
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    void ShowRank(GameObject go)
    {
        UIScoreRankMgr.Instance.LoadUI(queryRankRes);
    }

    void GotoReady(GameObject go)
    {
        // CloseSelf is handed to the backpack screen as its finish callback.
        BackpackMgr.Instance.LoadUI(CloseSelf);
    }

    void GotoBattle(GameObject go)
    {
        // Score mode uploads currency totals first and enters a PVP match only when
        // OnUpLoadRoleRes sees success. Team mode enters a Robot match at once.
        switch (curMode)
        {
            case UIPVPMode.Score:
                TryUploadRoleInfo();
                break;
            case UIPVPMode.Team:
                MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.Robot, levelID, LoadMatchingUI);   
                break;
        }
    }


    void TryUploadRoleInfo()
    {
        rallario.UploadRoleReq req = new rallario.UploadRoleReq();
        req.cheat_info = new rallario.CheatInfo();
        // Each currency total is cast to uint before sending.
        req.cheat_info.diamonds = (uint)CurrencyMgr.Instance.Diamond;
        req.cheat_info.gold = (uint)CurrencyMgr.Instance.Gold;
        req.cheat_info.consume_diamond = (uint)CurrencyMgr.Instance.TotalCostDiamond;
        req.cheat_info.consume_gold = (uint)CurrencyMgr.Instance.TotalCostGold;
        HttpHelper.HH.SendMsg(CSCmdType.UPLOAD_ROLE_REQ, req);
    }

    void OnUpLoadRoleRes(Message message)
    {
        if (message != null)
        {
            rallario.UploadRoleRes res = message.Body<rallario.UploadRoleRes>();
            if (res != null && res.RetCode == 0)
            {
                MatchDataMgr.Instance.EnterMatchRoom(MatchDataMgr.MatchType.PVP, levelID, LoadMatchingUI); 
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    void LoadMatchingUI()
    {
        // PVPMatchingMgr runs the CloseSelf passed here when a match scene is entered.
        PVPMatchingMgr.Instance.LoadUI(CloseSelf, levelID);
    }
    public void CloseSelf()
    {
        // RemoveEvent reads uiPVPRank, so it runs before the reference is cleared. The shop and
        // reward screens are closed only when the lobby UI was open.
        RemoveEvent();
        if (uiPVPRank != null)
        {
            uiPVPRank.Close(20.0f);
            uiPVPRank = null;
            HonorShopMgr.Instance.Close();
            HonorAwardMgr.Instance.Close();
        }
        isExist = false;
        // The countdown is removed whether or not the season has ended.
        Timer.Instance.Remove(countDownObj);
    }
    public void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }
    #endregion
}
