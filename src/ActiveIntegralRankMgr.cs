/*
 * Controls the summer event's ranking window as a lazily created singleton. Show keeps the rank
 * query response and sets m_isPrize from ActiveCoolSummerMgr.IsGetPhase. That call needs the
 * manager to already hold the active info, server time and rank data. RefreshUI fills in the event
 * dates, the top-list entries, the player's own row, the rule text and the award button. Clicking
 * the award button calls GetActiveReward; OnGetActiveReward then either grants virtual goods and
 * marks the local record received, or, for a physical item, collects a phone number and address
 * and uploads them. Close also drops the singleton.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
using Net;
using System;
using System.Collections.Generic;

/// <summary>
/// 积分排行活动模式类
/// </summary>
public class ActiveIntegralRankMgr
{
    private static ActiveIntegralRankMgr instance;
    public static ActiveIntegralRankMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ActiveIntegralRankMgr();
            }
            return instance;
        }
    }

    private UIIntegralRankInfo m_window;
    private CSQueryRankRes m_activeData;
    private StorageCoolSummerRecordModel m_storageModel;

    /// <summary>
    /// Computed once per Show; RefreshUI uses it to decide whether the award button is visible.
    /// </summary>
    private bool m_isPrize;

    public ActiveIntegralRankMgr()
    {

    }

    #region EntryPoint
    public void Show(CSQueryRankRes activeData)
    {
        m_activeData = activeData;
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        // IsGetPhase reads ActiveCoolSummerMgr's cached rank data, so GetMyRankList must have
        // answered before Show.
        m_isPrize = ActiveCoolSummerMgr.Instance.IsGetPhase();

        if (m_window != null)
        {
            m_window.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
            UIManager.Instance.LoadUI("UI/Prefab/ActiveIntegralRank", OnLoadRechargeInfo);
    }
    #endregion

    #region HELPER
    private void OnLoadRechargeInfo(UIBase obj)
    {
        m_window = obj as UIIntegralRankInfo;

        AddListener();

        RefreshUI(m_activeData);
    }


    private void AddListener()
    {
        // Uses the Close(GameObject) overload, which forwards to Close().
        UIEventListener.Get(m_window.m_btnClose).onClick += Close;
        UIEventListener.Get(m_window.m_btnAward).onClick += ResponseBtnParticipate;

        Net.HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }
    private void RemoveListener()
    {
        UIEventListener.Get(m_window.m_btnClose).onClick -= Close;
        UIEventListener.Get(m_window.m_btnAward).onClick -= ResponseBtnParticipate;

        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
    }
    /// <summary>
    /// 关闭页面
    /// </summary>
    public void Close()
    {
        if (m_window != null)
        {
            RemoveListener();
            m_window.Close(20);
            m_window = null;
            // 积分排行界面关闭后 清除Instance
            instance = null;
        }
    }

    /// <summary>
    /// 隐藏页面
    /// </summary>
    public void Hide()
    {
        // Unity's bool conversion of a UnityEngine.Object is also false for a destroyed window.
        if (m_window)
        {
            m_window.gameObject.SetActive(false);
            // The data is cleared only when a window exists.
            m_activeData = null;
        }
    }

    /// <summary>
    /// 刷新页面
    /// </summary>
    public void RefreshUI(CSQueryRankRes activeData)
    {
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        m_window.m_lblTime.text = UnGfx.ConvertIntDateTime(_activeInfo.start_timestamp).ToString("yyyy/MM/dd") + "-" +
            UnGfx.ConvertIntDateTime(_activeInfo.end_timestamp).ToString("yyyy/MM/dd");

        // 滚动列表
        m_window.m_loopScrollView.itemDatas.Clear();
        // The scroll list is cleared and refilled from query_rank_list on every refresh.
        for (int i = 0; i < activeData.query_rank_list.Count; i++)
        {
            m_window.m_loopScrollView.itemDatas.Add(activeData.query_rank_list[i]);
        }

        m_window.m_loopScrollView.RefreshLoopScrollView();

        // 自己的排行
        m_window.m_myitem.UpdateItem(activeData.my_rank.rank, activeData.my_rank.name, activeData.my_rank.score.ToString());

        // 活动说明
        m_window.m_text.Add(OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer).rule);

        // 是否显示领取按钮
        m_window.m_btnAward.gameObject.SetActive(m_isPrize);
    }


    private void Close(GameObject go)
    {
        Close();
    }

    /// <summary>
    /// 响应领取按钮点击事件
    /// </summary>
    /// <param name="go">Go.</param>
    private void ResponseBtnParticipate(GameObject go)
    {
        HairReward();
    }


    /// <summary>
    /// 领取奖励
    /// </summary>
    private void HairReward()
    {
        ActiveCoolSummerMgr.Instance.GetActiveReward(OnGetActiveReward);
    }

    /// <summary>
    /// 获得奖励网络回调
    /// </summary>
    private void OnGetActiveReward()
    {
        // If the local record already says received, the reward list is ignored and only the
        // button is hidden.
        if (!m_storageModel.IsReceive())
        {
            List<GoodsFactory.GoodsStandard> goodList = ActiveCoolSummerMgr.Instance.GetGoodsInfoList();
            if (goodList.Count > 0)
            {
                // Only the first entry's type decides the path; a physical item sends the player
                // to the phone and address form.
                if (goodList[0].GoodsType == GoodsFactory.Types.TFire_TrueItem)
                {
                    // Returns before SetReceive; for a physical item, marking received waits for a
                    // successful upload in OnUploadPhoneCallback.
                    UIActiveMgr.Instance.UploadPhone("领取奖励", OnClickCommit, null);
                    return;
                }
                else
                {
                    // Virtual goods are added locally and shown in the reward popup with no
                    // callback.
                    GoodsFactory.AddGoods(goodList);
                    UIRewardMgr.Instance.LoadUIByReward(goodList.ToArray(), (Action)null, true, "参赛奖励", UIRewardMgr.ShowState.Get);
                }
            }

            // Also marks received when the server returned an empty reward list.
            m_storageModel.SetReceive();
        }

        m_window.m_btnAward.gameObject.SetActive(false);
    }

    private void OnClickCommit(string phoneNumber, string address)
    {
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);

        List<GoodsFactory.GoodsStandard> goodList = ActiveCoolSummerMgr.Instance.GetGoodsInfoList();

        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
        CSUploadUserPhoneReq request = new CSUploadUserPhoneReq();
        request.phone_num = phoneNumber;
        request.address = address;
        request.active_type = _activeInfo.type;
        request.active_id = _activeInfo.id;
        // The reward text records only the first item's ID.
        request.reward_info = "清凉一夏排名奖励ID：" + goodList[0].GoodsID;
        HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_USER_PHONE_REQ, request, false);
        // The button is hidden while the upload is pending; a failed reply shows it again.
        m_window.m_btnAward.gameObject.SetActive(false);
    }

    private void OnUploadPhoneCallback(Message msg)
    {
        if (msg != null)
        {
            CSUploadUserPhoneRes response = msg.Body<CSUploadUserPhoneRes>();

            if (response != null)
            {
                if (response.RetCode == (int)EnmRetCode.EnmRetCode_SUCCEED)
                {
                    TipMgr.Instance.setTipInfo("上传成功");
                    m_storageModel.SetReceive();
                    m_window.m_btnAward.gameObject.SetActive(false);
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(response.RetCode);
                    m_window.m_btnAward.gameObject.SetActive(true);
                }
            }
        }

        // Removed after any reply so repeated commits do not stack handlers.
        HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
    }
    /// <summary>
    /// 随机昵称网络返回
    /// </summary>
    private void OnRandNameCallBack(Message msg)
    {
        // Handles random-name replies the same way as ActiveCoolSummerMode while this window is
        // open.
        if (msg != null)
        {
            CSRandNameRes res = msg.Body<CSRandNameRes>();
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
    #endregion
}
