/*
 * Runs the opening screen before play: a timed health notice, a user-agreement prompt, an optional
 * game notice, then a tap to start. Update walks a small state machine over m_curUIState, which
 * timers, button handlers and GameNoticeMgr's close callback advance. In parallel, OnEnable starts
 * a chain of HTTP requests. Each response handler stores its data and calls NetRequestOrder, which
 * sends the next request named by curOrder. Whether the agreement was accepted is kept in
 * ObscuredPrefs under "FirstTime" and read by loadFirstTime.
 */
using System;
using UnityEngine;


public class UIWarning : UIBase
{
    /// <summary>
    /// Phases in the order Update walks them. S_Over has no case there, so once it is reached
    /// Update does nothing more.
    /// </summary>
    enum UIState
    {
        S_Health = 0,//健康忠告
        S_UserAgreement,//用户协议
        S_GameNotice,//游戏公告
        S_StartGame,//等待开始游戏
        S_Over,//开始游戏
    }
    /// <summary>
    /// Position in the request chain. Each Request method sets curOrder to the step after its own
    /// before sending, so the next NetRequestOrder call picks the following request. seven has no
    /// case and ends the chain.
    /// </summary>
    enum NetOrder
    {
        zero = 0,
        firth,/// <summary>公告</summary>
        second,/// <summary>玩法</summary>
        third,/// <summary>关卡活动</summary>
        fourth,/// <summary>集合活动</summary>
        fifth,/// <summary>抽奖</summary>
        sixth,/// <summary>新手回馈</summary>
        seven,/// <summary>充值</summary>
    }

    /// <summary>
    /// Starts at zero, the default, and only the Request methods change it. Enabling the object
    /// again after the chain has finished therefore sends no requests.
    /// </summary>
    NetOrder curOrder;
    UILabel lbl;
    UIFont font;
    GameObject m_UserAgreement;
    GameObject m_btnYesB;
    GameObject m_btnNo;
    GameObject m_btn_agreementB;
    GameObject m_Enter;
    GameObject m_Health;
    GameObject m_beijing2;
    UILabel HCopyright1;
    UILabel HCopyright2;
    UILabel MCopyright1;
    UILabel MCopyright2;

    private UISprite m_onI;

    private UIState m_curUIState = UIState.S_Health;//0:健康忠告  1:用户协议 2:游戏公告  3:开始游戏提示 -1:结束

    /// <summary>
    /// True lets Update pass straight from S_UserAgreement to S_GameNotice. It is set from the
    /// stored marker in Awake, or 0.3 s after BtnYes.
    /// </summary>
    private bool m_isUserAgreementUI = false;//是否跳过用户协议

    /// <summary>
    /// Makes Update activate the agreement panel only once per refusal. BtnNo clears it after 3 s,
    /// which makes Update show the panel again.
    /// </summary>
    private bool m_UserAgreementSate = false;//用户协议状态

    void Awake()
    {
        base.Awake();

        m_UserAgreement = transform.Find("UserAgreement").gameObject;
        m_btnYesB = transform.Find("UserAgreement/BtnYes").gameObject;
        m_btnNo = transform.Find("UserAgreement/BtnNo").gameObject;
        m_btn_agreementB = transform.Find("Btn_agreement").gameObject;
        m_Enter = transform.Find("btn_enter/Enter").gameObject;
        m_Health = transform.Find("HealthAnnouncement").gameObject;
        m_beijing2 = transform.Find("beijing2").gameObject;
        m_onI = transform.Find("Btn_agreement/On").GetComponent<UISprite>();

        // The UILabel found here via UnGfx under "Label" supplies the bitmap font used below.
        lbl = UnGfx.GetComponentInChildren<UILabel>(gameObject, "Label");

        // Handlers are added with += here and removed with -= in OnDestroy, so the pairs must stay
        // matched.
        UIEventListener.Get(m_btnYesB.gameObject).onClick += ResponseBtnYes;
        UIEventListener.Get(m_btnNo.gameObject).onClick += ResponseBtnNo;
        UIEventListener.Get(m_btn_agreementB.gameObject).onClick += ResponseBtn_agreement;

        // PVP, level reward and lucky draw all answer with CS_GET_ACTIVEINFO_RES, so
        // ReceivePVPActive serves all three. The charging-point listener is the
        // ReqeuestChargingPointSwitch overload that takes a Net.Message.
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_NOTICE_RES, ReceiveGameNotice);
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveCollection);
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_QUERY_NOVICE_PACKAGE_RES, ReceiveNewComerGift);
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_GET_CHARGING_POINT_RES, ReqeuestChargingPointSwitch);

        HCopyright1 = transform.Find("HealthAnnouncement/label1").GetComponent<UILabel>();
        HCopyright2 = transform.Find("HealthAnnouncement/label2").GetComponent<UILabel>();
        MCopyright1 = transform.Find("label1").GetComponent<UILabel>();
        MCopyright2 = transform.Find("label2").GetComponent<UILabel>();

        string str1 = $"{SdkSys.CopyrightOwner}\n{SdkSys.RegistrationMark}\n{SdkSys.PublicationMark}";
        string str2 = $"{SdkSys.ApprovalMark}\n{SdkSys.PublishingServiceUnit}\n{SdkSys.RecordMark}";
        HCopyright1.text = str1;
        HCopyright2.text = str2;
        MCopyright1.text = str1;
        MCopyright2.text = str2;

        font = lbl.bitmapFont;
        // Requests every character of the TFireFont text asset into the dynamic font's texture up
        // front.
        font.dynamicFont.RequestCharactersInTexture(Resources.Load<TextAsset>("TFireFont").text);

        // All three read the same stored marker. With it set, the agreement tick and enter button
        // show and the agreement step is skipped.
        m_onI.gameObject.SetActive(loadFirstTime());
        m_isUserAgreementUI = loadFirstTime();
        m_Enter.SetActive(loadFirstTime());
        // The state is assigned just before the check, so the health branch below always runs.
        m_curUIState = UIState.S_Health;

        if (m_curUIState == UIState.S_Health)
        {
            m_Health.SetActive(true);
            m_beijing2.SetActive(false);
            // After 5 s the health notice gives way to the background and the flow moves to
            // S_UserAgreement; until then Update does nothing.
            Timer.Instance.Add(5.0f, 1, () =>
             {
                 m_beijing2.SetActive(true);
                 m_Health.SetActive(false);
                 m_curUIState = UIState.S_UserAgreement;
             });
        }
    }

    private void OnEnable()
    {
        // Continues the request chain from wherever curOrder stands; on the first enable that is
        // the notice request.
        NetRequestOrder();
        SoundMgr.Instance.Play("Audio/Music/BG_out_music", true);
    }

    void OnDestroy()
    {
        base.OnDestroy();
        UIEventListener.Get(m_btnYesB.gameObject).onClick -= ResponseBtnYes;
        UIEventListener.Get(m_btn_agreementB.gameObject).onClick -= ResponseBtn_agreement;
        UIEventListener.Get(m_btnNo.gameObject).onClick -= ResponseBtnNo;

        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_NOTICE_RES, ReceiveGameNotice);
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveCollection);
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_QUERY_NOVICE_PACKAGE_RES, ReceiveNewComerGift);
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_GET_CHARGING_POINT_RES, ReqeuestChargingPointSwitch);

        // Shuts down BestHTTP's HTTPManager along with this screen.
        BestHTTP.HTTPManager.OnQuit();
    }

    private void Update()
    {
        switch (m_curUIState)
        {
            case UIState.S_Health:
                break;
            case UIState.S_UserAgreement:
                {
                    // Without acceptance, the panel is activated once and the flow waits here.
                    // With acceptance, the flow moves on to the notice phase.
                    if (!m_isUserAgreementUI)
                    {
                        if (!m_UserAgreementSate)
                        {
                            m_UserAgreementSate = true;
                            m_UserAgreement.SetActive(true);
                        }
                    }
                    else
                    {
                        m_curUIState = UIState.S_GameNotice;
                    }
                }
                break;
            case UIState.S_GameNotice:
                {
                    // While GameNoticeMgr.m_Activation is true, this phase just waits.
                    if (!GameNoticeMgr.Instance.m_Activation)
                    {
                        // A notice is shown only if ReceiveGameNotice stored one and the hero
                        // meets both its grade_condition and its level_condition; otherwise the
                        // phase is skipped.
                        if (HallSys.Instance.noticeInfo != null &&
                            ExpLevelMgr.Instance.heroLevel >= HallSys.Instance.noticeInfo.grade_condition &&
                            LevelPatternMgr.Instance.IslevelSuccess(HallSys.Instance.noticeInfo.level_condition))
                        {
                            GameNoticeMgr.Instance.LoadUI();
                            // The close callback is set only if none exists. If one is already
                            // there, it is kept, and leaving this phase depends on it.
                            if (GameNoticeMgr.Instance.m_Close == null)
                            {
                                GameNoticeMgr.Instance.m_Close = () =>
                                {
                                    // 0.2 s after the notice closes, the flow moves to
                                    // S_StartGame.
                                    Timer.Instance.Add(0.2f, 1, () =>
                                    {
                                        m_curUIState = UIState.S_StartGame;
                                    });
                                };
                            }
                        }
                        else
                        {
                            m_curUIState = UIState.S_StartGame;
                        }
                    }

                }
                break;
            case UIState.S_StartGame:
                {
                    // A release of the primary mouse button starts the game. Switching to S_Over
                    // first stops a later frame from calling StartGame again.
                    if (Input.GetMouseButtonUp(0))
                    {
                        m_curUIState = UIState.S_Over;
                        StartGame();
                    }
                }
                break;
        }

    }

    /// <summary>
    /// 开始游戏
    /// </summary>
    public void StartGame()
    {
        SoundMgr.Instance.PlayClip("Click");
        HallSys.Instance.GotoScene(0);
    }


    public void NewUser()
    {
        var lastVersion = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_LastGameVersion);
        // Runs only when no last game version has been stored locally; otherwise it does nothing.
        if(string.IsNullOrEmpty(lastVersion.SaveValue))
        {
            // Both records come from fixed keys in DataCenter. level drives both the guide start
            // and the scene loaded below.
            var accountInfo = DataCenter.Instance.AccountInfoDB[1];
            var level = DataCenter.Instance.LevelAttrDB[110101];
            // When guide equals 1, an existing GuideMgr continues. Otherwise a new guide named
            // "guide_" plus the level id starts, but only if the level has a non-zero guideIndex.
            if (accountInfo.guide == 1)
            {
                if (GuideMgr.IsCreate)
                    GuideMgr.Instance.ContinuGuide();
                else
                {
                    if (level.guideIndex != 0)
                    {
                        GuideMgr.Instance.TurnStart();
                        GuideMgr.Instance.start(level.guideIndex, "guide_" + level.id);
                    }

                }
            }
            // Statistics are recorded and the level scene is entered whether or not a guide
            // started.
            DataStatistics.StatisticsMainWindowEnter();
            DataStatistics.recordTime = Time.time;
            DataStatistics.StatisticsChapterState(ChapterState.Enter, level.id);
            DataStatistics.StatisticsChapterState(ChapterState.EnterLoading, level.id);
            LevelSys.Instance.GotoScene(level.id);
        }
    }

    void ResponseBtnYes(GameObject go)
    {
        // Saving the marker first means loadFirstTime now turns the agreement tick on.
        SetFirstTime();
        m_onI.gameObject.SetActive(loadFirstTime());
        m_Enter.SetActive(true);
        m_UserAgreement.SetActive(false);
        // The 0.3 s delay holds the flow in S_UserAgreement briefly after the panel closes, before
        // it moves on.
        Timer.Instance.Add(0.3f, 1, () =>
        {
            m_isUserAgreementUI = true;
        });
    }

    void ResponseBtnNo(GameObject go)
    {
        m_UserAgreement.SetActive(false);
        // Clearing the flag after 3 s makes Update reopen the agreement, so refusing only
        // postpones the prompt.
        Timer.Instance.Add(3f, 1, () =>
        {
            m_UserAgreementSate = false;
        });
    }

    void ResponseBtn_agreement(GameObject go)
    {


    }

    public bool loadFirstTime()
    {
        int i = CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.GetInt("FirstTime");

        // Only the value 10 written by SetFirstTime yields true; any other stored value gives
        // false.
        return i == 10 ? true : false;
    }
    public void SetFirstTime()
    {
        CodeStage.AntiCheat.ObscuredTypes.ObscuredPrefs.SetInt("FirstTime", 10);
    }



    #region 网络请求
    void NetRequestOrder()
    {
        // The chain runs notice, PVP, level reward, active center, lucky draw, newcomer gift and
        // charging point, then stops at seven.
        switch (curOrder)
        {
            case NetOrder.zero:
                RequestGameNotice();
                break;
            case NetOrder.firth:
                RequestPVPActive();
                break;
            case NetOrder.second:
                RequestLevelReward();
                break;
            case NetOrder.third:
                RequestActiveCenter();
                break;
            case NetOrder.fourth:
                RequestLuckyDraw();
                break;
            case NetOrder.fifth:
                ReqeuestNewComerGift();
                break;
            case NetOrder.sixth:
                ReqeuestChargingPointSwitch();
                break;
        }
    }

    /// <summary>请求公告协议</summary>
    void RequestGameNotice()
    {
        curOrder = NetOrder.firth;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_NOTICE_REQ, new rallario.CSGetNoticeReq());
    }

    /// <summary>请求玩法</summary>
    void RequestPVPActive()
    {
        curOrder = NetOrder.second;
        rallario.CSGetActiveInfoReq req = new rallario.CSGetActiveInfoReq();
        req.active_type = (int)ActiveRankType.PVPActive;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
    }

    /// <summary>请求关卡活动</summary>
    void RequestLevelReward()
    {
        curOrder = NetOrder.third;
        rallario.CSGetActiveInfoReq req = new rallario.CSGetActiveInfoReq();
        req.active_type= (int)ActiveRankType.LevelReward;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
    }

    /// <summary>请求集合活动</summary>
    void RequestActiveCenter()
    {
        curOrder = NetOrder.fourth;
        rallario.CSGetActiveCenterReq req = new rallario.CSGetActiveCenterReq();
        req.action_type = (int)ActionCenterType.Index;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVE_CENTER_REQ, req); 
    }

    /// <summary>请求抽奖</summary>
    void RequestLuckyDraw()
    {
        curOrder = NetOrder.fifth;
        rallario.CSGetActiveInfoReq req = new rallario.CSGetActiveInfoReq();
        req.active_type = (int)ActiveRankType.LuckyDraw;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
    }

    /// <summary>请求新手回馈</summary>
    void ReqeuestNewComerGift()
    {
        curOrder = NetOrder.sixth;
        StorageModel newComer = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NewComerGetTimes);
        // The id comes from local storage and defaults to 1 when empty; a non-numeric stored value
        // makes int.Parse throw.
        int newComerID = !string.IsNullOrEmpty(newComer.SaveValue) ? int.Parse(newComer.SaveValue) : 1;
        rallario.CSQueryNovicePackageReq temp = new rallario.CSQueryNovicePackageReq();
        temp.id = newComerID;
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_QUERY_NOVICE_PACKAGE_REQ, temp);
    }

   /// <summary>请求充值开关</summary>
    void ReqeuestChargingPointSwitch()
    {
        curOrder = NetOrder.seven;
        rallario.CSGetChargingPointReq temp = new rallario.CSGetChargingPointReq();
        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_CHARGING_POINT_REQ, temp);
    }

    #region 响应
    /// <summary>接收公告</summary>
    void ReceiveGameNotice(Net.Message message)
    {
        if (message != null)
        {
            // Notices are stored only while LevelSys reports no active level; the chain continues
            // either way.
            if (LevelSys.Instance.IsActive() == false)
            {
                Net.Message msg = message;
                rallario.CSGetNoticeRes res = message.Body<rallario.CSGetNoticeRes>();
                if (res != null && res.RetCode == 0)
                {
                    for (int i = 0, count = res.notice_info_list.Count; i < count; i++)
                    {
                        // Takes the first notice whose start..end window contains the header's
                        // server timestamp, with both bounds inclusive.
                        if (res.notice_info_list[i].start_timestamp <= (long)msg.Head.timestamp && res.notice_info_list[i].end_timestamp >= (long)msg.Head.timestamp)
                        {
                            HallSys.Instance.noticeInfo = res.notice_info_list[i];
                            break;
                        }
                    }
                }
            }
        }

        // Called even for a null or failed reply, so such a reply still advances to the next
        // request.
        NetRequestOrder();
    }

    /// <summary>接收集合活动数据</summary>
    void ReceiveCollection(Net.Message msg)
    {
        if (msg != null)
        {
            rallario.CSGetActiveCenterRes message = msg.Body<rallario.CSGetActiveCenterRes>();
            if (message != null && message.RetCode == 0)
            {
                // UIActivityMgr gets the raw message; OperateCenter gets the parsed body and the
                // server timestamp.
                UIActivityMgr.Instance.SetSimpleActiveMessage(msg);
                OperateCenter.Instance.SetActiveCenter(message, msg.Head.timestamp);
            }
        }
        NetRequestOrder();
    }

    /// <summary>接收玩法数据</summary>
    void ReceivePVPActive(Net.Message message)
    {
        if (message != null)
        {
            rallario.CSGetActiveInfoRes res = message.Body<rallario.CSGetActiveInfoRes>();
            if (res != null && res.RetCode == 0)
            {
                // The shared response is routed by active_type; any other type is ignored.
                switch (res.active_type)
                {
                    case (int)ActiveRankType.PVPActive:
                        HallSys.Instance.SetPVPActiveInfo(res.pvp_rank_info);
                        break;
                    case (int)ActiveRankType.LevelReward:
                        LevelRewardActionMgr.Instance.OnQueryActionReBack(message);
                        break;
                    case (int)ActiveRankType.LuckyDraw:
                        UIGunLuckyDrawMgr.Instance.message = message;
                        break;
                }
            }
        }

        NetRequestOrder();
    }

    /// <summary>求新手回馈数据</summary>
    void ReceiveNewComerGift(Net.Message message)
    {
        StorageModel newComer = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NewComerGetTimes);
        int newComerID = !string.IsNullOrEmpty(newComer.SaveValue) ? int.Parse(newComer.SaveValue) : 1;

        StorageNewGiftDataModel newComerData =
             LocalStorageMgr.Instance.GetLocalData<StorageNewGiftDataModel>(GoodsFactory.Types.TFire_NewComerGiftData);
        // Local gift records are indexed from 0, so id 1 reads entry 0. A missing entry gives a
        // start time of 0 below.
        StorageNewGiftData data = newComerData.GetLocalData(newComerID - 1);

        bool isNoNet = true;
        if (message != null)
        {
            rallario.CSQueryNovicePackageRes res = message.Body<rallario.CSQueryNovicePackageRes>();
            if (res != null && res.RetCode == 0)
            {
                // Remaining delay is the server delay minus the time elapsed since the stored
                // start. For example, delay 3600, server time 10000 and start 9000 give 3600 -
                // 1000 = 2600.
                long beginTime = (long)(data != null ? data.Time : 0);
                long netTime = message.Head.timestamp;
                long delay = res.delay;
                long curTime = netTime - beginTime;
                long initTime = delay - curTime;
                CountDownMgr.Instance.InitDelayTime = initTime;

                // With no next delay, the activity is marked over only if a local record for the
                // next id already exists.
                if (res.next_delay == 0)
                {
                    StorageNewGiftData nextData = newComerData.GetLocalData(newComerID);
                    if (nextData != null)
                    {
                        CountDownMgr.Instance.ActiveIsOver = true;
                    }
                }
                isNoNet = false;
            }
        }
        // isNoNet stays true unless a successful reply arrived, so a null or failed reply tells
        // CountDownMgr there is no network data.
        CountDownMgr.Instance.isNoNet = isNoNet;
        NetRequestOrder();
    }

    /// <summary>接收充值开关</summary>
    void ReqeuestChargingPointSwitch(Net.Message message)
    {
        if (message != null)
        {
            rallario.CSGetChargingPointRes res = message.Body<rallario.CSGetChargingPointRes>();
            if (res != null)
            {
                // Any parsed body replaces OperateCenter's charging-point list.
                OperateCenter.Instance.ChargingPointInfoList = res.charging_point_info_list;
            }
        }
        NetRequestOrder();
    }
    #endregion
    #endregion

}
