/*
 * Drives the matchmaking screen shown between the ranked lobby and a match scene. LoadUI stores a
 * finish callback and loads the matching prefab once, and OnLoadUIMatching lays the screen out by
 * match type and then subscribes to UI and network events. When the UI reports its animation done,
 * server-mode matches send an enter-fight request whose reply decides between entering the level
 * and closing; other modes enter at once. Both exit paths go through CloseSelf, which resets
 * isExist and matchingUI together.
 */
using System;
using UnityEngine;
using rallario;
using Net;
using LuaInterface;

public class PVPMatchingMgr
{
    #region Singleton
    static PVPMatchingMgr instance;

    public static PVPMatchingMgr Instance
    {
        get
        {
            if(instance == null)
            {
                instance = new PVPMatchingMgr();
            }
            return instance;
        }
    }
    #endregion

    #region Data
    UIMatching matchingUI;
    /// <summary>
    /// True from the start of a load until CloseSelf runs, so a second prefab load is refused while
    /// one is loading or open.
    /// </summary>
    bool isExist;

    System.Action OnLoadFinish;
    #endregion
    #region Method
    public PVPMatchingMgr()
    {

    }

    public void LoadUI(System.Action finish, int levelID)
    {
        // The callback is replaced even when the early return below is taken, so the latest
        // caller's callback is the one run on entry.
        OnLoadFinish = finish;
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Matching", OnLoadUIMatching);
    }

    void OnLoadUIMatching(UIBase obj)
    {
        matchingUI = obj as UIMatching;
        matchingUI.ClearMatchInfo();
        // Melee hides the VS sprite, and only PVP marks the screen as ranked.
        if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.Melee)
        {
            matchingUI.sprVS.SetActive(false);
        }
        if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.PVP)
        {
            matchingUI.isPvpRank = true;
        }
        else
        {
            matchingUI.isPvpRank = false;
        }
        // GunKing uses the separate king grid filled by ShowSixMatch, and Master uses the normal
        // grid with its own filler. Every other type fills the normal grid with ShowTenMatch.
        if(MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.GunKing)
        {
            matchingUI.grid.SetActive(false);
            matchingUI.kingGrid.SetActive(true);
            matchingUI.ShowSixMatch(MatchDataMgr.Instance.GetMatchDataList());
        }
        else if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.Master)
        {
            matchingUI.grid.SetActive(true);
            matchingUI.kingGrid.SetActive(false);
            matchingUI.ShowMatchForMaster();
        }
        else
        {
            matchingUI.grid.SetActive(true);
            matchingUI.kingGrid.SetActive(false);
            matchingUI.ShowTenMatch(MatchDataMgr.Instance.GetMatchDataList());
        }
        matchingUI.lblMap.text = DataCenter.Instance.LevelAttrDB[MatchDataMgr.Instance.GetLevelID()].name;
        // Subscriptions are made only after the UI exists, because AddEvent hooks events on
        // matchingUI.
        AddEvent();

        
    }

    void AddEvent()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_ENTER_FIGHT_RES, OnEnterFight);
        matchingUI.MatchingFinish += OnUIMatchingWillClose;
        matchingUI.MatchingInterrupt += Close;
    }

    void RemoveEvent()
    {
        HttpHelper.HH.RemoveListener(CSCmdType.CS_ENTER_FIGHT_RES, OnEnterFight);
        matchingUI.MatchingFinish -= OnUIMatchingWillClose;
        matchingUI.MatchingInterrupt -= Close;
    }

    /// <summary>
    /// UI动画就绪，开始切换场景
    /// </summary>
    void OnUIMatchingWillClose()
    {
        // In server mode the scene is entered only after OnEnterFight receives a successful reply;
        // otherwise it loads directly.
        if (MatchDataMgr.Instance.IsServerMode())
        {
            CSEnterFightReq erReq = new CSEnterFightReq();
            // PVP sends type 1, and Melee and GunKing send 3. Any other match type, Master
            // included, leaves type unassigned.
            switch (MatchDataMgr.Instance.GetMatchType())
            {
                case MatchDataMgr.MatchType.PVP:
                    erReq.type = 1;
                    break;
                case MatchDataMgr.MatchType.Melee:
                    erReq.type = 3;
                    break;
                case MatchDataMgr.MatchType.GunKing:
                    erReq.type = 3;
                    break;
            }
            HttpHelper.HH.SendMsg(CSCmdType.CS_ENTER_FIGHT_REQ, erReq);
        }
        else
        {
            EnterScenes();
        }
    }

    void OnEnterFight(Message message)
    {
        if (message != null)
        {
            CSEnterFightRes res = message.Body<CSEnterFightRes>();
            // A RetCode of 0 means success. A failed non-null body shows the server code as a tip,
            // while a null body or null message just closes the screen.
            if (res != null && res.RetCode == 0)
            {
                MatchDataMgr.MatchType matchType = MatchDataMgr.Instance.GetMatchType();
                //需要统计UI表现的只有对战
                switch (matchType)
                {
                    case MatchDataMgr.MatchType.PVP:
                        // Only PVP entries record the entry time and the entry statistic.
                        DataStatistics.recordTime = Time.time;
                        DataStatistics.StatisticsPvpEnter(ChapterState.Enter);
                        break;
                    default:
                        break;
                }
                EnterScenes();
            }
            else
            {
                if (res != null)
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
                Close();
            }
        }
        else
        {
            Close();
        }
    }

    void EnterScenes()
    {
        // The screen is closed and its listeners removed before the callback and the scene change,
        // so the enter-fight listener is already detached.
        CloseSelf();
        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        LevelSys.Instance.GotoScene(MatchDataMgr.Instance.GetLevelID());
    }

    void Close()
    {
        CloseSelf();
    }

    void CloseSelf()
    {
        // RemoveEvent reads matchingUI, so events are detached before the reference is cleared.
        RemoveEvent();
        if (matchingUI != null)
        {
            matchingUI.Close(20.0f);
            matchingUI = null;
        }
        isExist = false;
    }
    #endregion
}
