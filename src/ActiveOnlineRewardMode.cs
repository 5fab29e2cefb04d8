/*
 * Drives the online-reward activity panel: it loads or re-shows the window, registers the
 * activity's reward IDs with local storage once, and builds one task row per reward slot with its
 * claim time range, its reward goods and a state worked out from the server clock and stored
 * progress. A row's claim callback sends an exchange request, and the response handler grants the
 * goods, records the claimed state locally and redraws. Show must run first, because activeModel
 * is fetched only when the window first loads, and RefreshUI, SetOnlineRewrd and ExchangeAward all
 * read it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using rallario;
using Net;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 在线奖励模式
/// </summary>
public class ActiveOnlineRewardMode : IActiveMode
{
    /// <summary>
    /// Null until the prefab load callback runs, and set back to null by Close; Show uses it to
    /// choose between re-showing and loading.
    /// </summary>
    UIOnlineRewardInfo m_window = null;

    /// <summary>
    /// Last response passed to Show; OnLoadRechargeInfo and ExchangeAward redraw from it, and Hide
    /// clears it.
    /// </summary>
    CSGetActiveInfoRes m_activeData;

    /// <summary>
    /// Storage model holding per-task claim states; fetched only in OnLoadRechargeInfo and kept
    /// after Close.
    /// </summary>
    StorageLevelRewardActionModel activeModel;
    /// <summary>
    /// Once set it is never cleared here, so the reward IDs are registered only on the first
    /// RefreshUI of this instance.
    /// </summary>
    StorageLevelRewardActionData activeData;
    /// <summary>
    /// Current online-reward activity, reread on every RefreshUI; its id keys every stored state.
    /// </summary>
    CSGetActiveCenterRes.ActiveInfo selectSimpleActive;
    /// <summary>
    /// Never assigned in this class, so every state write passes 0 for this argument.
    /// </summary>
    int selectState = 0;
    List<UIActiveTaskItem> activeTaskItemList = new List<UIActiveTaskItem>();
    /// <summary>
    /// Row whose claim request is in flight; ExchangeAward reads its IDs and cost fields when the
    /// reply arrives.
    /// </summary>
    public UIActiveTaskItem selectActiveTaskItem;


    public void Show(CSGetActiveInfoRes activeData)
    {
        m_activeData = activeData;

        // After Hide the window still exists, so it is re-activated and Init rereads its child
        // references before redrawing; otherwise drawing waits for the load callback.
        if (m_window != null)
        {
            m_window.gameObject.SetActive(true);
            m_window.Init();
            RefreshUI(activeData);
        }
        else {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveOnlineRewardInfo", OnLoadRechargeInfo);
        }
    }

    /// <summary>
    /// Order matters: Init fills the window fields that AddListener uses, and RefreshUI needs
    /// activeModel, fetched just before it.
    /// </summary>
    void OnLoadRechargeInfo(UIBase obj)
    {
        this.m_window = obj as UIOnlineRewardInfo;
        m_window.Init();
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
        AddListener();
        RefreshUI(m_activeData);
    }

    void AddListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick += ResponseBtnRule;
    }

    void RemoveListener()
    {
        UIEventListener.Get(m_window.m_btnRuleB.gameObject).onClick -= ResponseBtnRule;
    }


    public void Close()
    {
        // The rows are children of this window, so the list is emptied and CreateTaskItem clones
        // fresh rows after the next load.
        if (m_window != null)
        {
            RemoveListener();
            m_window.Close(20f);
            m_window = null;
            activeTaskItemList.Clear();
        }
    }

    /// <summary>
    /// Keeps m_window, so the next Show takes the re-show branch.
    /// </summary>
    public void Hide() {
        m_window.gameObject.SetActive(false);
        m_activeData = null;
    }

    /// <summary>
    /// 刷新界面
    /// </summary>
    public void RefreshUI(CSGetActiveInfoRes activeInfo)
    {
        selectSimpleActive = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmOnlineReward);
        // Registers every reward id in server order, e.g. ids 11, 12, 13 give listIndex [11, 12,
        // 13].
        if (activeData == null)
        {
            ObscuredInt[] listIndex = new ObscuredInt[activeInfo.online_reward_info.reward_info_list.Count];
            for (int i = 0; i < activeInfo.online_reward_info.reward_info_list.Count; i++)
            {
                listIndex[i] = activeInfo.online_reward_info.reward_info_list[i].id;
            }
            activeData = activeModel.AddLocalData((ObscuredInt)selectSimpleActive.id, (ObscuredInt)activeInfo.state, listIndex);
        }
        SetOnlineRewrd(activeInfo.online_reward_info);
    }


    void ResponseBtnRule(GameObject go)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmOnlineReward).rule);
    }
    void SetOnlineRewrd(OnlineRewardActiveInfo rewardActiveInfo)
    {
        m_window.m_lblTimeT.text = string.Format("活动时间:{0} - {1}", UnGfx.ConvertIntDateTime(selectSimpleActive.start_timestamp).ToString("yyyy/MM/dd"), UnGfx.ConvertIntDateTime(selectSimpleActive.end_timestamp).ToString("yyyy/MM/dd"));
        m_window.m_lblDesT.text = selectSimpleActive.rule;
        // Rows are matched to the server count, but ordering can return fewer entries, so trailing
        // rows may stay unfilled.
        CreateTaskItem(rewardActiveInfo.reward_info_list.Count);
        // Ordering reads stored states before the loop below promotes any task, so a task that
        // becomes claimable in this pass keeps its state-0 position until the next redraw.
        List<OnlineRewardActiveInfo.RewardInfo> activeList = OrderActiveItems(rewardActiveInfo.reward_info_list);
        for (int i = 0; i < activeList.Count; i++)
        {
            UIActiveTaskItem activeTaskItem = activeTaskItemList[i];
            activeTaskItem.activeID = selectSimpleActive.id;
            activeTaskItem.activeType = selectSimpleActive.type;
            activeTaskItem.taskID = activeList[i].id;
            activeTaskItem.gameObject.SetActive(true);
            #region 刷新活动数据
            //领取时间
            activeTaskItem.lblTitle.text = string.Format("领取时间:{0} - {1}", UnGfx.ConvertIntDateTime(activeList[i].start_timestamp).ToString("yyyy/MM/dd HH:mm"), UnGfx.ConvertIntDateTime(activeList[i].end_timestamp).ToString("yyyy/MM/dd HH:mm"));
            //接取活动数量
            int curNum = ((long)(ulong)OperateCenter.Instance.curTimeStamp > activeList[i].start_timestamp && (long)(ulong)OperateCenter.Instance.curTimeStamp < activeList[i].end_timestamp ? 1 : 0);
            //完成活动数量
            int neelNum = 1;
            //蛋糕数量
            int toltalCakeNum = 0;
            //免费机会次数
            int freeNum = 0;

            // Above, curNum is 1 only while the server time lies strictly between the slot's start
            // and end, and neelNum is 1, so an open slot counts as done; e.g. start 1000 and end
            // 2000 give 1 at time 1500 and 0 at time 2000.
            int taskState = (int)activeModel.GetLocalDataMissionState((ObscuredInt)selectSimpleActive.id, (ObscuredInt)activeList[i].id);

            

            // An open slot still at stored state 0 becomes CanGet locally and Complate for the
            // phone state, and the row shows state 1 without rereading storage.
            if (curNum >= neelNum && taskState == 0)
            {
                activeModel.SetLocalData((ObscuredInt)selectSimpleActive.id, (ObscuredInt)selectState, (ObscuredInt)activeList[i].id, (ObscuredInt)GetRewardState.CanGet);
                //活动数据及时刷新
                activeModel.SetLocalDataByPhone((ObscuredInt)selectSimpleActive.id, (ObscuredInt)selectState, (ObscuredInt)activeList[i].id, (ObscuredInt)GetRewardState.Complate);
                taskState = 1;
            }

            // Uses the device clock, not the server timestamp used above; past the slot end the
            // row shows state 3 whatever its stored state, overriding a promotion just made.
            if (System.DateTime.Compare(System.DateTime.Now, UnGfx.ConvertIntDateTime(activeList[i].end_timestamp)) > 0)
            {
                taskState = 3;
            }

            activeTaskItem.UpdateItem(curNum, neelNum, toltalCakeNum, freeNum, taskState);

            // This mode fills only the title and reward list, so the row's counter, condition and
            // icon fields are blanked.
            activeTaskItem.lblNum.text = string.Empty;
            activeTaskItem.lblTotalNum.text = string.Empty;
            activeTaskItem.lblCondition.text = string.Empty;
            activeTaskItem.txtIcon.mainTexture = null;

            // The not-yet-open marker shows only before the slot start, by server clock.
            activeTaskItem.btnNoGet.SetActive(((long)(ulong)OperateCenter.Instance.curTimeStamp < activeList[i].start_timestamp));
            activeTaskItem.ResetListIndex();

            #region 奖励
            // One award item per reward goods entry; the claim callback set after this loop
            // receives the row, which already carries the activity and task IDs.
            for (int j = 0; j < activeList[i].reward_list.Count; j++)
            {
                UIAwardItem awardItem = activeTaskItem.GetAwadItem();

                GoodsFactory.GoodsStandard awardInfo = new GoodsFactory.GoodsStandard();
                awardInfo.GoodsID = activeList[i].reward_list[j].goods_id;
                awardInfo.GoodsType = (GoodsFactory.Types)activeList[i].reward_list[j].goods_type;
                awardInfo.Number = activeList[i].reward_list[j].goods_num;
                awardItem.UpdateItem(awardInfo, 128, 64);
            }
            //设置领取回调
            activeTaskItem.GetCallBack = CheckOnlineRewardGet;
            #endregion
            #endregion

            activeTaskItem.grid.repositionNow = true;
        }

        //隐藏任务预设
        m_window.m_activeTaskItemPrefab.gameObject.SetActive(false);
        m_window.m_grid.repositionNow = true;
        m_window.m_rightScrollView.ResetPosition();
    }


    #region 领取奖励

    /// <summary>
    /// The reply handler gets only the message, so the row is remembered here for its IDs and cost
    /// fields.
    /// </summary>
    void CheckOnlineRewardGet(UIActiveTaskItem item)
    {
        selectActiveTaskItem = item;

        CSExchangeAwardReq req = new CSExchangeAwardReq();
        req.active_type = item.activeType;
        req.active_id = item.activeID;
        req.reward_id = item.taskID;

        HttpHelper.HH.SendMsg(CSCmdType.CS_EXCHANGE_AWARD_REQ, req, ExchangeAward, false, 5f);
    }
    #endregion

    /// <summary>
    /// 创建任务栏
    /// </summary>
    /// <param name="totalCount"></param>
    void CreateTaskItem(int totalCount)
    {
        // Grows the pool by cloning the template under the grid, or hides the surplus, e.g. 5 rows
        // and totalCount 3 hide rows 3 and 4; existing rows are not re-activated here,
        // SetOnlineRewrd activates each row it fills.
        if (activeTaskItemList.Count < totalCount)
        {
            int newCount = totalCount - activeTaskItemList.Count;
            for (int i = 0; i < newCount; i++)
            {
                GameObject item = NGUITools.AddChild(m_window.m_grid.gameObject, m_window.m_activeTaskItemPrefab.gameObject);
                UIActiveTaskItem logic = item.GetComponent<UIActiveTaskItem>();
                activeTaskItemList.Add(logic);
            }

        }
        else
        {
            int hideCount = activeTaskItemList.Count - totalCount;
            for (int i = activeTaskItemList.Count - hideCount; i < activeTaskItemList.Count; i++)
            {
                activeTaskItemList[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// 按领取状态排序
    /// </summary>
    /// <param name="activeList"></param>
    /// <returns></returns>
    List<OnlineRewardActiveInfo.RewardInfo> OrderActiveItems(List<OnlineRewardActiveInfo.RewardInfo> activeList)
    {
        // Three passes give state 1 first, then 0, then 2, each in server order; tasks with any
        // other stored state are left out. E.g. A(2), B(1), C(0) give B, C, A.
        List<OnlineRewardActiveInfo.RewardInfo> newActiveList = new List<OnlineRewardActiveInfo.RewardInfo>();
        for (int i = 0; i < activeList.Count; i++)
        {
            if ((int)activeModel.GetLocalDataMissionState((ObscuredInt)selectSimpleActive.id, (ObscuredInt)activeList[i].id) == 1)
            {
                newActiveList.Add(activeList[i]);
            }
        }
        for (int i = 0; i < activeList.Count; i++)
        {
            if ((int)activeModel.GetLocalDataMissionState((ObscuredInt)selectSimpleActive.id, (ObscuredInt)activeList[i].id) == 0)
            {
                newActiveList.Add(activeList[i]);
            }
        }
        for (int i = 0; i < activeList.Count; i++)
        {
            if ((int)activeModel.GetLocalDataMissionState((ObscuredInt)selectSimpleActive.id, (ObscuredInt)activeList[i].id) == 2)
            {
                newActiveList.Add(activeList[i]);
            }
        }
        return newActiveList;
    }




    void ExchangeAward(Message msg)
    {
        // A null message or body does nothing; a nonzero RetCode shows the network tip for that
        // code.
        if (msg != null)
        {
            CSExchangeAwardRes res = msg.Body<CSExchangeAwardRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    // Becomes true if any granted goods has type TFire_TrueItem, which sends the
                    // claim through the phone-upload flow.
                    bool needShow = false;
                    GoodsFactory.GoodsStandard[] list = new GoodsFactory.GoodsStandard[res.exchange_goods_list.Count];
                    for (int i = 0; i < res.exchange_goods_list.Count; i++)
                    {
                        list[i] = new GoodsFactory.GoodsStandard();
                        list[i].GoodsID = res.exchange_goods_list[i].goods_id;
                        list[i].GoodsType = (GoodsFactory.Types)res.exchange_goods_list[i].goods_type;
                        if (!needShow)
                        {
                            needShow = list[i].GoodsType == GoodsFactory.Types.TFire_TrueItem;
                        }
                        list[i].Number = res.exchange_goods_list[i].goods_num;
                    }
                    if (needShow)
                    {
                        GoodsFactory.AddGoods(list);
                        GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Item, selectActiveTaskItem.collectItemID, selectActiveTaskItem.curNeedNum);
                        // Copied before RefreshUI because the redraw re-sorts and rewrites taskID
                        // on every row, so the selected row may then hold another task; activeID
                        // is the same on every row.
                        var claimedTaskID = selectActiveTaskItem.taskID;
                        activeModel.SetLocalData((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)selectActiveTaskItem.taskID, (ObscuredInt)GetRewardState.AlreadyGet);
                        RefreshUI(m_activeData);
                        // The phone state stays NotUpload until the upload window runs the action,
                        // which marks it Complate and shows the tip; this.Close is also handed to
                        // that window.
                        activeModel.SetLocalDataByPhone((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)claimedTaskID, (ObscuredInt)GetRewardState.NotUpload);

                        Action action = () =>
                        {
                            activeModel.SetLocalDataByPhone((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)claimedTaskID, (ObscuredInt)GetRewardState.Complate);
                            TipMgr.Instance.setTipInfo("领取成功");
                        };
                        LevelRewardActionMgr.Instance.LoadUIUploadPhone("领取奖励", selectSimpleActive.type, selectSimpleActive.id, res.exchange_goods_list, action, this.Close);
                    }
                    else
                    {
                        // Plain goods are recorded as claimed and phone-complete at once, before
                        // the redraw and tip.
                        GoodsFactory.AddGoods(list);
                        activeModel.SetLocalData((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)selectActiveTaskItem.taskID, (ObscuredInt)GetRewardState.AlreadyGet);
                        activeModel.SetLocalDataByPhone((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)selectActiveTaskItem.taskID, (ObscuredInt)GetRewardState.Complate);
                        GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Item, selectActiveTaskItem.collectItemID, selectActiveTaskItem.curNeedNum);
                        RefreshUI(m_activeData);
                        TipMgr.Instance.setTipInfo("领取成功");
                    }
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
    }

    void GetOver()
    {
        activeModel.SetLocalDataByPhone((ObscuredInt)selectActiveTaskItem.activeID, (ObscuredInt)selectState, (ObscuredInt)selectActiveTaskItem.taskID, (ObscuredInt)GetRewardState.Complate);
        TipMgr.Instance.setTipInfo("领取成功");
    }
}
