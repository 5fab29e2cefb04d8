/*
 * Controls the mode selection screen through a lazily created singleton. LoadUI starts one
 * asynchronous load at a time, and OnLoadUI fills the screen from cached rank data and season
 * dates, sets the lock icons, and subscribes button clicks and two network responses. Robot opens
 * the PVP screen directly. PVP and melee first send a server query and open the PVP screen only
 * from a successful response. Every path that leaves the screen goes through CloseSelf, which
 * unsubscribes, closes the view and clears isExist so LoadUI works again.
 */
using Net;
using System;
using System.Text;
using rallario;
using UnityEngine;

public class UIPVPSelectModeMgr
{
    #region 单例属性和构造
    private static UIPVPSelectModeMgr instance;
    public static UIPVPSelectModeMgr Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new UIPVPSelectModeMgr();
            }
            return instance;
        }
    }
    #endregion

    UIPVPSelectMode ui;
    private bool isExist;


    private Action OnLoadFinish;

    public void LoadUI(Action finish)
    {
        // The callback is stored before the isExist check. A second call while a load is pending
        // therefore replaces the callback that OnLoadUI will run, and a call after loading has
        // finished runs nothing.
        OnLoadFinish = finish;

        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/PVPSelectMode", OnLoadUI);
    }

    private void OnLoadUI(UIBase obj)
    {
        if (OnLoadFinish!=null)
        {
            // The finish callback runs before the view is filled in.
            OnLoadFinish();
        }

        ui = obj as UIPVPSelectMode;

        //1. 获取模式信息
        //1.1 PVP模式
        CSQueryMyRankRes.MyRankInfo netMyRankInfo = MatchDataMgr.Instance.GetNetOwnerRankInfo(EnmRankType.EnmRankPvp);
        // Without cached PVP rank data, the PVP labels keep their prefab text.
        if (netMyRankInfo != null)
        {
            StringBuilder sb = LuaInterface.StringBuilderCache.Acquire();
            // Without season info the description is empty; otherwise it is the start and end
            // dates as yyyy/MM/dd joined by a hyphen.
            if(HallSys.Instance.pvpActiveInfo != null)
            {
                sb.Append(UnGfx.ConvertIntDateTime(HallSys.Instance.pvpActiveInfo.start_time_stamp).ToString("yyyy/MM/dd"));
                sb.Append("-");
                sb.Append(UnGfx.ConvertIntDateTime(HallSys.Instance.pvpActiveInfo.end_time_stamp).ToString("yyyy/MM/dd"));
            }
           
            ui.SetPVPInfo(netMyRankInfo.rank_info.rank, netMyRankInfo.rank_info.score, sb.ToString());
        }

        //1.2 乱斗模式
        CSQueryMyRankRes.MyRankInfo netMeleeInfo = MatchDataMgr.Instance.GetNetOwnerRankInfo(EnmRankType.EnmRankScuffle);
        if (netMeleeInfo != null)
        {
            ui.SetMeleeInfo(netMeleeInfo.rank_info.rank, netMeleeInfo.rank_info.score);
        }

        
        ui.uiTop.Awake();
        // Return from the top bar goes through ReturnMain, which closes this screen and shows the
        // main hall UI.
        ui.uiTop.SetReturn(ReturnMain);

        // Each mode shows exactly one of its lock or unlock-effect objects: the lock when
        // IsModeUnLock returns false, the effect when it returns true.
        ui.lockMelee.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_Melee_type, false));
        ui.lockMeleeEffect.SetActive(LevelTypeMgr.IsModeUnLock(LevelType.Level_Melee_type, false));

        ui.lockPVP.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, false));
        ui.lockPVPEffect.SetActive(LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type,false));

        // Subscriptions are added only after the view exists, because AddEvent reads the buttons
        // from ui.
        AddEvent();

        SdkSys.Instance.RequestPush("compitivePush", LevelPatternMgr.Instance.GetNormalLevelID());
    }

    public void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    private void CloseSelf()
    {
        RemoveEvent();
        if(ui != null)
        {
            ui.Close(20);
            ui = null;
        }

        // Clearing isExist last lets LoadUI open the screen again.
        isExist = false;
    }

    #region 事件处理
    private void AddEvent()
    {
        UIEventListener.Get(ui.btnRobot).onClick += GotoRobot;
        UIEventListener.Get(ui.btnPVP).onClick += GotoPVP;
        UIEventListener.Get(ui.btnMelee).onClick += GotoMelee;

        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
    }

    private void RemoveEvent()
    {
        // Removes the same handlers AddEvent added; it reads ui's buttons, so it runs before ui is
        // cleared in CloseSelf.
        UIEventListener.Get(ui.btnRobot).onClick -= GotoRobot;
        UIEventListener.Get(ui.btnPVP).onClick -= GotoPVP;
        UIEventListener.Get(ui.btnMelee).onClick -= GotoMelee;

        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_SCUFFLE_BOX_RES, OnQueryScuffleBoxRes);
    }

    private void GotoRobot(GameObject go)
    {
        MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Robot);
        // Robot mode needs no server query; the selection screen is closed from the PVP screen's
        // load callback.
        UIPVPMgr.Instance.LoadUI(() => { CloseSelf(); }, UIPVPMgr.UIPVPType.Robot);
    }

    private void GotoPVP(GameObject go)
    {
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type,true))
        {
            CSQueryRankReq req = new CSQueryRankReq();
            // rank_type 1 is the value OnQueryRankRes matches to open the PVP screen; start and
            // end request the range 1 to 100.
            req.rank_type = 1;
            req.start = 1;
            req.end = 100;
            HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, req, true);
        }
        
    }

    private void GotoMelee(GameObject go)
    {
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Melee_type, true))
        {
            CSQueryScuffleBoxReq req = new CSQueryScuffleBoxReq();
            HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_SCUFFLE_BOX_REQ, req, true);
        }
    }

    //处理查询排名请求
    private void OnQueryRankRes(Message msg)
    {
        if(msg != null)
        {
            CSQueryRankRes netRes = msg.Body<CSQueryRankRes>();
            if (netRes != null)
            {
                if(netRes.RetCode == 0)
                {
                    MatchDataMgr.Instance.ServerTime = msg.Head.timestamp;
                    MatchDataMgr.Instance.SetNetBoard(netRes);
                    // Only rank_type 1 leads anywhere. A successful response of another type
                    // stores the board and server time but opens nothing.
                    switch(netRes.rank_type)
                    {
                        case 1:
                            MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.PVP);
                            //打开排行榜
                            UIPVPMgr.Instance.LoadUI(() => { CloseSelf(); }, UIPVPMgr.UIPVPType.PVP);
                            break;
                    }
                }
                else
                {
                    //错误提示
                    TipMgr.Instance.SetNetTipInfo(netRes.RetCode);
                }
            }
        }
    }

    private void OnQueryScuffleBoxRes(Message msg)
    {
        if(msg != null)
        {
            CSQueryScuffleBoxRes netRes = msg.Body<CSQueryScuffleBoxRes>();
            if (netRes != null)
            {
                if(netRes.RetCode == 0)
                {
                    //设置模式
                    MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.Melee);
                    MatchDataMgr.Instance.SetNetScuffleBox(netRes);
                    UIPVPMgr.Instance.LoadUI(() => { CloseSelf(); }, UIPVPMgr.UIPVPType.Melee);
                }
                else
                {
                    //错误提示
                    TipMgr.Instance.SetNetTipInfo(netRes.RetCode);
                }
            }
        }
    }
    #endregion
}
