/*
 * Controls the summer event's info page as an IActiveMode. Show keeps the event data and either
 * reactivates the existing window or loads the prefab. Once the prefab loads, OnLoadRechargeInfo
 * wires the buttons and message listeners, refreshes the labels and schedules a server-time
 * request. The server time comes back through ActiveCoolSummerMgr.GetServerTime into OnTime, which
 * writes the countdown. For an existing user, the participate buttons go straight into treasure
 * mode. A new user first gets a random-name request, whose reply opens the change-name popup; the
 * role-created message then calls Enter. Close removes listeners and releases the window, while
 * Hide only deactivates it.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using Net;
using System;
using System.Collections.Generic;
using rallario;

/// <summary>
/// 清凉一夏模式类
/// </summary>
public class ActiveCoolSummerMode : IActiveMode
{
    private UICoolSummerInfo m_window;
    private CSGetActiveInfoRes m_activeData;
    private StorageCoolSummerRecordModel m_storageModel;

    /// <summary>
    /// True when the user is not new; recomputed on every RefreshUI.
    /// </summary>
    private bool m_isUid;
    private bool m_isPrize;
    private ObscuredInt m_ranking;

    private DateTime m_curTime;
    private List<PvpRankActiveInfo.RewardInfo> m_rewardInfo;
    private PvpRankActiveInfo m_ActRankInfo;

    public ActiveCoolSummerMode()
    {

    }

    #region EntryPoint
    public void Show(CSGetActiveInfoRes activeData)
    {
        m_activeData = activeData;
        // When pvp_rank_info is missing, m_ActRankInfo gets an empty object but m_rewardInfo keeps
        // its previous value, which is null on first show.
        if (m_activeData.pvp_rank_info != null)
        {
            m_ActRankInfo = m_activeData.pvp_rank_info;
            if (m_activeData.pvp_rank_info.reward_info != null)
            {
                m_rewardInfo = m_activeData.pvp_rank_info.reward_info;
            }
            else
            {
                m_rewardInfo = new List<PvpRankActiveInfo.RewardInfo>();
            }
        }
        else
        {
            Debug.Log("<pvp_rank_info Null!!>");
            m_ActRankInfo = new PvpRankActiveInfo();
        }

        // Reuse path: refreshes and requests server time at once. First-load path does both inside
        // OnLoadRechargeInfo, with the time request deferred through Timer.
        if (m_window != null)
        {
            m_window.gameObject.SetActive(true);
            RefreshUI(activeData);

            // 服务器时间
            ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
        }
        else
            UIManager.Instance.LoadUI("UI/Prefab/ActiveCoolSummerInfo", OnLoadRechargeInfo);
    }
    #endregion

    #region HELPER
    private void OnLoadRechargeInfo(UIBase obj)
    {
        m_window = obj as UICoolSummerInfo;
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);

        m_isUid = !UserMgr.Instance.IsNewUser();

        AddListener();

        // The time request goes through Timer rather than being sent during load.
        Timer.Instance.Add(0.5f, 1, () =>
        {
            // 服务器时间
            ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
        });

        RefreshUI(m_activeData);
    }


    private void AddListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick += ResponseBtnRule;
        // Both participate buttons share one handler; which one is visible depends on m_isUid.
        UIEventListener.Get(m_window.m_btnParticipateB.gameObject).onClick += ResponseBtnParticipate;
        UIEventListener.Get(m_window.m_btnNewParticipateB.gameObject).onClick += ResponseBtnParticipate;

        // Entering after role creation lets a new user reach treasure mode right after naming.
        Messenger.AddListener("MSG_CREATE_ROLE_SUCCEED", Enter);

        // Random-name replies are handled while this window is open; RemoveListener unregisters
        // them.
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }
    private void RemoveListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick -= ResponseBtnRule;
        UIEventListener.Get(m_window.m_btnParticipateB.gameObject).onClick -= ResponseBtnParticipate;
        UIEventListener.Get(m_window.m_btnNewParticipateB.gameObject).onClick -= ResponseBtnParticipate;

        Messenger.RemoveListener("MSG_CREATE_ROLE_SUCCEED", Enter);
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }
    /// <summary>
    /// 关闭页面
    /// </summary>
    public void Close()
    {
        if (m_window != null)
        {
            // Listeners are removed before the window is released because RemoveListener reads the
            // window's button objects.
            RemoveListener();
            m_window.Close(20);
            m_window = null;
        }
    }

    /// <summary>
    /// 隐藏页面
    /// </summary>
    public void Hide()
    {
        if (m_window != null)
        {
            m_window.gameObject.SetActive(false);
        }
        // Hide keeps the window and listeners alive but clears the data, so the next Show must
        // pass fresh data.
        m_activeData = null;
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    private void RefreshUI()
    {
        RefreshUI(m_activeData);
    }

    public void RefreshUI(CSGetActiveInfoRes activeData)
    {
        if (m_window == null)
            return;
        m_window.m_lblPromptT.gameObject.SetActive(false);
        m_isUid = !UserMgr.Instance.IsNewUser();
        m_window.m_lblPromptT.gameObject.SetActive(true);

        // The rule text comes from the running event entry, not from the activeData argument.
        m_window.m_lblPromptT.text = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer).rule;


        // Existing users see "进入活动" on the main button. New users have the main button hidden and
        // the newUser panel, with its own participate button, shown.
        if (m_isUid)
        {
            m_window.m_lbParConT.text = "进入活动";
            m_window.m_newUser.SetActive(false);
        }
        else
        {
            m_window.m_lbParConT.text = "参与活动";
            m_window.m_btnParticipateB.gameObject.SetActive(false);
            m_window.m_newUser.SetActive(true);
        }

    }
    /// <summary>
    /// 计算时间差
    /// </summary>
    public static TimeSpan DateDiffDay(DateTime saveT, DateTime nowT)
    {
        // Both times become tick spans and Duration makes the difference absolute, so argument
        // order does not matter. Example: an end 3 days 5 h 20 min after now gives Days 3, Hours
        // 5, Minutes 20; an end 2 h in the past gives 0, 2, 0.
        TimeSpan TS1 = new TimeSpan(saveT.Ticks);
        TimeSpan TS2 = new TimeSpan(nowT.Ticks);
        TimeSpan TS3 = TS1.Subtract(TS2).Duration();
        return TS3;
    }

    /// <summary>
    /// 响应规则按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void ResponseBtnRule(GameObject go)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer).rule);
    }

    /// <summary>
    /// 响应参与按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void ResponseBtnParticipate(GameObject go)
    {
        if (m_isUid)
        {
            // Existing users enter directly; new users must first pick a name, and Enter then runs
            // from MSG_CREATE_ROLE_SUCCEED.
            Enter();
        }
        else
        {
            // Requests a random name with Sex fixed to 1; OnRandNameCallBack handles the reply.
            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 }, false);
        }
    }

    /// <summary>
    /// 进入寻宝
    /// </summary>
    private void Enter()
    {
        // Ignored while the window is inactive, so a role-created message arriving while the page
        // is hidden does nothing.
        if (m_window.gameObject.activeInHierarchy)
        {
            if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, false))
            {
                // Close is handed to UIArderMgr as its callback, and the active-centre window
                // closes itself.
                UIArderMgr.Instance.LoadUI(Close, UIArderMgr.UIArderType.Treasure);
                UIActiveMgr.Instance.CloseSelf();
            }
            else
            {
                TipMgr.Instance.setTipInfo("未解锁寻宝模式");
            }
        }
    }

    /// <summary>
    /// 随机昵称网络返回
    /// </summary>
    private void OnRandNameCallBack(Message msg)
    {
        if (msg != null)
        {
            CSRandNameRes res = msg.Body<CSRandNameRes>();
            // Here RetCode is compared against the success code cast to byte.
            if (res != null && res.RetCode == (byte)EnmRetCode.EnmRetCode_SUCCEED)
            {
                POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, new string[] { res.Name });
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }
    /// <summary>
    /// 计算时间差
    /// </summary>
    private void OnTime()
    {
        // The time reply can arrive after Close, in which case there is nothing to update.
        if (m_window == null)
            return;
        m_curTime = ActiveCoolSummerMgr.Instance.m_curTime;

        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);

        DateTime _endTime = UnGfx.ConvertIntDateTime(_activeInfo.end_timestamp);

        m_curTime = ActiveCoolSummerMgr.Instance.m_curTime;
        // Time left until the event's end_timestamp, formatted by DateDiffDay as days, hours and
        // minutes.
        TimeSpan _timediff = DateDiffDay(_endTime, m_curTime);

        m_window.m_lblTimeT.text = string.Format("距活动结束：{0}天{1}小时{2}分钟", _timediff.Days, _timediff.Hours, _timediff.Minutes);
    }

    private void RequestServerTime()
    {
        // 服务器时间
        ActiveCoolSummerMgr.Instance.GetServerTime(OnTime);
    }

    #endregion
}
