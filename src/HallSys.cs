/*
 * Drives the hall (main) scene. GotoScene records which screen to open and loads the "Main" scene;
 * Init then starts or resumes the guide, plays background music and opens the shop, the storage,
 * or a screen chosen from the last level's mode. Modes that need server data run a chain of HTTP
 * requests, where each step registers its response listener, sends, and its handler removes that
 * listener when done. Every failure in the chain falls back to ShowMainUI(false). The main menu's
 * state lives in mainUI and isExist, which ShowMainUI and CloseMainUI keep in step.
 */
using System;
using System.IO;
using ProtoBuf;
using UnityEngine;
using rallario;
using Net;

public class HallSys
{
    public static HallSys Instance;

    UIMainMenu mainUI;
    int LevelMode;
    bool isExist;
    public bool Once;
    int m_type = 0;//0：表示主界面，1：表示商店界面 2：表示宝库界面
    public bool ReturnMain;
    public NoticeInfo noticeInfo;//公告弹出信息
    public PvpRankActiveInfo pvpActiveInfo;//pvp等级领取信息
    /// <summary>
    /// The constructor publishes itself as the static Instance; a later construction replaces it,
    /// and Dispose clears it.
    /// </summary>
    public HallSys()
    {
        Instance = this;
    }
    public void Init()
    {
        // Account row 1 holds the guide flag; a value of 1 resumes the guide if GuideMgr already
        // exists, otherwise starts it.
        AccountInfo account = DataCenter.Instance.AccountInfoDB[1];
        if (account.guide == 1)
        {
            if(GuideMgr.IsCreate)
            {
                GuideMgr.Instance.ContinuGuide();
            }
            else
                GuideMgr.Instance.start();
        }

        // When there is no current level attribute, LevelMode keeps its previous value (0 on a
        // fresh object), and that value decides GotoLevelTypeUI's branch.
        if (LevelSys.Instance.GetCurLevelAttr() != null)
        {
            LevelMode = LevelSys.Instance.GetCurLevelAttr().levelType;
        }

        // Music plays unless the EnableMusic cvar turns it off; the default passed in is true.
        if (CVar.GetSafeCvar("EnableMusic", true).Boolean)
        {
            SoundMgr.Instance.Play("Audio/Music/BG_out_music", true);
        }

        // m_type is whatever GotoScene last stored and is not reset here, so a later Init without
        // a new GotoScene opens the same screen again.
        if (m_type == 1)
        {
            UIShopMgr.Instance.LoadUI(null);
        }
        else if (m_type == 2)
        {
            StorageMgr.Instance.LoadUI(null);
        }
        else
        GotoLevelTypeUI();
    }

    public void UnInit()
    {
        CloseMainUI();
    }

    /// <summary>
    /// Only stores the requested screen type and starts loading the Main scene; Init reads m_type
    /// to pick the screen.
    /// </summary>
    public void GotoScene(int type = 0)
    {
        m_type = type;
        SceneMgr.Instance.LoadLevel("Main");
    }

    /// <summary>
    /// Load callback for the menu prefab. mainUI is set only here, so it stays null between
    /// ShowMainUI and the end of loading. MSG_LOAD_MAIN_FINISH then tells listeners the menu is
    /// ready.
    /// </summary>
    void OnLoadMainUI(UIBase ui)
    {
        mainUI = ui as UIMainMenu;
        GuideMgr.Instance.DoInstruction();
        Messenger.Broadcast<string>("MSG_LOAD_MAIN_FINISH", "MSG_LOAD_MAIN_FINISH");
    }

    /// <summary>
    /// ReturnMain is updated on every call, but the prefab loads only while isExist is false.
    /// isExist is set before the asynchronous load, so repeated calls during loading do not load
    /// the menu twice.
    /// </summary>
    public void ShowMainUI(bool isReturn = true)
    {
        ReturnMain = isReturn;
        if (!isExist)
        {
            isExist = true;
            UIManager.Instance.LoadUI("UI/Prefab/MainMenu", OnLoadMainUI);
        }
    }

    /// <summary>
    /// isExist is reset even if mainUI was never assigned, so the next ShowMainUI loads the menu
    /// again. The exit message and the guide finish are sent on every call.
    /// </summary>
    public void CloseMainUI()
    {
        if (mainUI != null)
        {
            mainUI.Close(20);
            mainUI = null;
        }
        isExist = false;
        Messenger.Broadcast<string>("MSG_LOAD_MAIN_EXIT", "MSG_LOAD_MAIN_EXIT");
        GuideMgr.Instance.FinishInstruction();
    }

    public void Dispose()
    {
        CloseMainUI();
        HallSys.Instance = null;
    }

    public UIMainMenu GetUIMainMenu()
    {
        return mainUI;
    }

    /// <summary>
    /// A null argument returns early and keeps the previous pvpActiveInfo. A rank_id not yet stored
    /// locally is added with the server state and 0; an existing local entry is left as it is.
    /// </summary>
    public void SetPVPActiveInfo(rallario.PvpRankActiveInfo data)
    {
        if (data == null)
            return;
        StorageLevelRewardActionModel data2 = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
        StorageLevelRewardActionData data3 = data2.GetLocalData(data.rank_id);
        if (data3 == null)
        {
            data2.AddLocalData(data.rank_id, data.state, 0);
        }
        pvpActiveInfo = data;
    }

    #region 请求数据
    //判断主界面显示的进入界面类型   
    private void GotoLevelTypeUI()
    {
        // Story, role arena and master modes open their screens directly. Endless and boss
        // challenge first fetch the server time, and PVP and free challenge first fetch the PVP
        // activity info. Any other value, including 0, shows the main menu with ReturnMain false.
        switch (this.LevelMode)
        {
            case (int)global::LevelMode.Story:
                UIStoryLevelMgr.Instance.LoadUI(null);
                DataStatistics.StatisticsChapterState(ChapterState.ExiteFinish, LevelSys.Instance.GetCurLevelID());
                break;
            case (int)global::LevelMode.Endless:
                DataStatistics.StatisticsEndlessEnter(ChapterState.ExiteFinish);
                RequestServerTime();
                break;
            case (int)global::LevelMode.BossChallenge:
                RequestServerTime();
                break;
            case (int)global::LevelMode.PVP:
                DataStatistics.StatisticsPvpEnter(ChapterState.ExiteFinish);
                RequestPVPActive();
                break;
            case (int)global::LevelMode.FreeChallenge:
                RequestPVPActive();
                break;
            case (int)global::LevelMode.RoleArena:
                UIArderMgr.Instance.LoadUI(null, UIArderMgr.UIArderType.Treasure);
                break;
            case (int)global::LevelMode.Master:
                UIPVPMgr.Instance.LoadUI(null, UIPVPMgr.UIPVPType.Master);
                break;
            default:
                ShowMainUI(false);
                break;
        }
    }

    /// <summary>
    /// 判断模式跳转界面
    /// </summary>
    private void OnNetJudge(int type)
    {
        // Requests a rank list of the given type starting at position 1. Type 1 (from PVP) asks
        // for positions 1 to 100, and any other type (2, from endless) asks for 1 to 6.
        // OnQueryRankRes handles the reply.
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        CSQueryRankReq request = new CSQueryRankReq();
        request.rank_type = type;
        request.start = 1;
        request.end = type == 1 ? 100 : 6;
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, request);

    }

    private void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryRankRes rep = msg.Body<CSQueryRankRes>();
            if (rep != null && rep.RetCode == 0)
            {
                // rank_type 2 opens the endless screen with the reply. Any other type is stored as
                // the PVP board, sets the match type to PVP and opens the PVP screen.
                if (rep.rank_type == 2)
                {
                    EndlessMgr.Instance.LoadUI(() => { }, rep);
                }
                else
                {
                    MatchDataMgr.Instance.SetNetBoard(rep);
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.PVP);
                    UIPVPMgr.Instance.LoadUI(null, UIPVPMgr.UIPVPType.PVP);
                }
            }
            else
                ShowMainUI(false);
        }
        else
            ShowMainUI(false);
        // The listener is removed after every outcome, so it handles one reply per request and the
        // next request registers it again.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }


    private void RequestPVPActive()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        CSGetActiveInfoReq req = new CSGetActiveInfoReq();
        // ReceivePVPActive acts only on a reply whose active_type is 2.
        req.active_type = 2;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
    }

    private void ReceivePVPActive(Message msg)
    {
        if (msg != null)
        {
            CSGetActiveInfoRes rep = msg.Body<CSGetActiveInfoRes>();
            if (rep != null && rep.RetCode == 0)
            {
                int type = rep.active_type;
                // A successful reply with another active_type makes no further request and loads
                // no screen.
                if (type == 2)
                {
                    // The activity info is stored before the player's own rank is requested, so it
                    // is already in place when the next screen opens.
                    SetPVPActiveInfo(rep.pvp_rank_info);
                    RequestMyPVPRank();
                }
            }
            else
            {
                if (rep != null)
                    TipMgr.Instance.SetNetTipInfo(rep.RetCode);
                ShowMainUI(false);
            }
        }
        else
            ShowMainUI(false);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
    }

    private void RequestMyPVPRank()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        CSQueryMyRankReq request = new CSQueryMyRankReq();
        // One request asks for the player's own rank in both rank types 1 and 3.
        request.rank_type.Add(1);
        request.rank_type.Add(3);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_MYRANK_REQ, request);
    }

    private void OnQueryMyRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryMyRankRes rep = msg.Body<CSQueryMyRankRes>();
            if (rep != null && rep.RetCode == 0)
            {
                MatchDataMgr.Instance.SetNetData(rep.my_rank_info);
                // In PVP mode the stored match type picks the path: 0 opens the robot screen
                // without another request, and any other value fetches the top-100 board through
                // OnNetJudge(1). Free challenge instead queries the scuffle box, whose reply opens
                // the melee screen.
                if (LevelMode == (int)global::LevelMode.PVP)
                { 
                    if (MatchDataMgr.Instance.GetMatchType() == 0)
                    {
                        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Robot);
                        UIPVPMgr.Instance.LoadUI(null, UIPVPMgr.UIPVPType.Robot);
                    }
                    else
                        OnNetJudge(1);
                }
                else if (LevelMode == (int)global::LevelMode.FreeChallenge)
                {
                    HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
                    CSQueryScuffleBoxReq req = new CSQueryScuffleBoxReq();
                    HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ, req);
                }
            }
            else
            {
                if (rep != null)
                    TipMgr.Instance.SetNetTipInfo(rep.RetCode);
                ShowMainUI(false);                
            }
        }
        else
            ShowMainUI(false);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
    }

    private void OnQueryScuffleBoxRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryScuffleBoxRes rep = msg.Body<CSQueryScuffleBoxRes>();
            if (rep != null)
            {
                if (rep.RetCode == 0)
                {
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Melee);
                    MatchDataMgr.Instance.SetNetScuffleBox(rep);
                    UIPVPMgr.Instance.LoadUI(null, UIPVPMgr.UIPVPType.Melee);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(rep.RetCode);
                    ShowMainUI(false);
                }
            }
        }
        else
            ShowMainUI(false);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
    }

    private void RequestServerTime()
    {
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
        GetServerTimeReq request = new GetServerTimeReq();
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, request);
    }

    private void OnGetServerTimeRes(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes rep = msg.Body<GetServerTimeRes>();
            if (rep != null && rep.RetCode == 0)
            {
                // The server timestamp becomes a DateTime and is formatted as yyyyMMdd, an
                // eight-digit integer in which later days compare greater. int.Parse cannot
                // overflow here, because the largest such value is 99991231.
                System.DateTime data = UnGfx.ConvertIntDateTime(rep.cur_timestamp_ins);
                int dataInt = int.Parse(data.ToString("yyyyMMdd"));
                // Only endless and boss challenge reach this point. Endless then requests the
                // six-entry rank list through OnNetJudge(2).
                switch (LevelMode)
                {
                    case (int)global::LevelMode.Endless:
                        ModeChallengeDataMgr.Instance.SetData(dataInt);
                        OnNetJudge(2);
                        break;
                    case (int)global::LevelMode.BossChallenge:
                        UIChallengeModeSelectMgr.Instance.SetData(dataInt);
                        UIBossChallengeMgr.Instance.LoadUI(()=> { });
                        break;
                }
            }
            else
            {
                if (rep != null)
                    TipMgr.Instance.SetNetTipInfo(rep.RetCode);
                ShowMainUI(false);
            }
        }
        else
            ShowMainUI(false);
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTimeRes);
    }
    #endregion
}
