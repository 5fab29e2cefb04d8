/*
 * Drives the activity center window. SetSimpleActiveMessage filters a server list of activities
 * down to those running at the message's server timestamp, and LoadUI later builds a left-hand
 * list from that filtered list and requests details for the selected activity. Each detail
 * response arrives in ReceiveActiveInfo, which seeds stored per-reward states the first time an
 * activity is seen and then fills the right-hand rows for one of three activity kinds:
 * collect-and-exchange, online reward, or treasure. Claim buttons send exchange or package
 * requests, and their responses grant goods, mark the reward claimed and redraw by replaying the
 * stored detail message. Listeners are added on load and removed in CloseSelf.
 */
using UnityEngine;
using System.Collections.Generic;
using Net;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
using System;

public class UIActivityMgr
{
    /// <summary>
    /// Created lazily by Instance on first access.
    /// </summary>
    private static UIActivityMgr instance = null;
    /// <summary>
    /// Set when the prefab finishes loading and cleared in CloseSelf; most UI methods here
    /// dereference it without a check, so they need the window to be open.
    /// </summary>
    private UIActivity ui;

    /// <summary>
    /// True from LoadUI until CloseSelf, so repeated LoadUI calls are ignored while a load or
    /// window is in progress.
    /// </summary>
    private bool isExist = false;

    /// <summary>
    /// Last accepted activity-center response; only its body and header timestamp are read, inside
    /// SetSimpleActiveMessage.
    /// </summary>
    private Net.Message simpleActiveMessage;
    /// <summary>
    /// Last successful detail response; ExchangeAward replays it through ReceiveActiveInfo to
    /// redraw, and SetOnlineRewrd uses its header timestamp as the current server time.
    /// </summary>
    private Net.Message detailActiveMessage;

    /// <summary>
    /// Activities running at the timestamp of the latest center message; null until
    /// SetSimpleActiveMessage first receives a message.
    /// </summary>
    private List<CSGetActiveCenterRes.ActiveInfo> simpleActiveInfoList;
    /// <summary>
    /// Element info from the center response, kept only while a free-collect activity is running;
    /// when null, GetCollectNetItem returns null.
    /// </summary>
    private List<CSGetActiveCenterRes.CollectElementInfo> collectItemList; 

    /// <summary>
    /// Local store of per-reward mission states and a separate phone flag, both keyed by activity
    /// id and reward id.
    /// </summary>
    private StorageLevelRewardActionModel activeModel;
    /// <summary>
    /// Stored record for the activity being shown, fetched in ReceiveActiveInfo and created there
    /// on first sight.
    /// </summary>
    private StorageLevelRewardActionData activeData;

    /// <summary>
    /// Local store of treasure package entries; OpenThePackage looks them up by package id and
    /// TreasurePhoneRefresh clears one.
    /// </summary>
    private GoodStandardModel TreasureModel;
    /// <summary>
    /// Entry matched in OpenThePackage and passed to the phone UI.
    /// </summary>
    private GoodStandardData TreasureData;

    /// <summary>
    /// Persisted id of the last treasure activity seen, stored as a string.
    /// </summary>
    private StorageModel TreasureActID;
    /// <summary>
    /// Parsed from TreasureActID at construction, 0 when nothing is saved.
    /// </summary>
    private int lastID;

    /// <summary>
    /// Activity whose details are shown or requested; cleared on each window load so InitUI can
    /// pick a default.
    /// </summary>
    private CSGetActiveCenterRes.ActiveInfo selectSimpleActive;
    /// <summary>
    /// State from the last detail response, written with every mission-state update made here.
    /// </summary>
    private int selectState;

    /// <summary>
    /// Row whose claim button was pressed last; ExchangeAward and TreasurePhoneRefresh read it when
    /// their response arrives, so a second press before that changes which row they update.
    /// </summary>
    public UIActiveTaskItem selectActiveTaskItem;
    /// <summary>
    /// Pool of right-hand rows reused across detail responses; it grows on demand and the list is
    /// cleared on each window load.
    /// </summary>
    private List<UIActiveTaskItem> activeTaskItemList = new List<UIActiveTaskItem>();


    /// <summary>
    /// Reads the three stored models once; int.Parse throws if the saved id string is not a number.
    /// </summary>
    public UIActivityMgr()
    {
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
        TreasureModel = LocalStorageMgr.Instance.GetLocalData<GoodStandardModel>(GoodsFactory.Types.TFire_Treasure);
        TreasureActID = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TreasureActID);
        lastID = !string.IsNullOrEmpty(TreasureActID.SaveValue) ? int.Parse(TreasureActID.SaveValue) : 0;
    }


    /// <summary>
    /// The first access runs the constructor and its storage reads.
    /// </summary>
    public static UIActivityMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIActivityMgr();
            }
            return instance;
        }
    }


    /// <summary>
    /// Rebuilds simpleActiveInfoList from the body, keeping only activities whose start is strictly
    /// before and whose end is strictly after the header timestamp. For example, with start 100 and
    /// end 200, timestamp 150 is kept and timestamp 200 is dropped. A null msg leaves all state
    /// unchanged.
    /// </summary>
    public void SetSimpleActiveMessage(Message msg)
    {
        if (msg != null)
        {
            simpleActiveMessage = msg;
            simpleActiveInfoList = new List<CSGetActiveCenterRes.ActiveInfo>();
            CSGetActiveCenterRes getCenterRes = simpleActiveMessage.Body<CSGetActiveCenterRes>();
            for (int i = 0; i < getCenterRes.active_info_list.Count; i++)
            {
                if (getCenterRes.active_info_list[i].start_timestamp < simpleActiveMessage.Head.timestamp && getCenterRes.active_info_list[i].end_timestamp > simpleActiveMessage.Head.timestamp)
                {
                    simpleActiveInfoList.Add(getCenterRes.active_info_list[i]);
                    // A running free-collect activity exposes its element info to
                    // GetCollectNetItem.
                    if (getCenterRes.active_info_list[i].type == (int)EnmActiveType.TFreeCollectActive)
                    {
                        collectItemList = getCenterRes.element_info;
                    }
                    else if (getCenterRes.active_info_list[i].type == (int)EnmActiveType.TFireTreasureActive)
                    {
                        // Example: with lastID 7 and a running treasure activity with id 9, the
                        // local data for item 2005 is cleared and 9 is saved, so a later message
                        // with id 9 clears nothing.
                        if (getCenterRes.active_info_list[i].id != lastID)
                        {
                            ItemMgr.Instance.ClearLocalData(2005);
                            lastID = getCenterRes.active_info_list[i].id;
                            TreasureActID.SaveValue = getCenterRes.active_info_list[i].id.ToString();
                            TreasureActID.Save();
                        }
                    }
                }
                else
                {
                    //兑换活动结束--收集界面判断是否显示--红点判断
                    if(getCenterRes.active_info_list[i].type == (int)EnmActiveType.TFreeCollectActive)
                    {
                        // An ended free-collect entry drops the element info; if the list holds
                        // both a running and an ended entry of that type, whichever comes later in
                        // the list decides.
                        collectItemList = null;
                    } 
                }
            }
        }
    }


    /// <summary>
    /// Linear search for the first element whose drop type matches; returns null when no collect
    /// activity is running or nothing matches.
    /// </summary>
    public CSGetActiveCenterRes.CollectElementInfo GetCollectNetItem(int activeColletType)
    {
        if(collectItemList != null)
        {
            for (int i = 0, max = collectItemList.Count; i < max; i++)
            {
                if (collectItemList[i].level_drop_type == activeColletType)
                {
                    return collectItemList[i];
                }
            }
        }
        return null;
    }


    /// <summary>
    /// True when any running activity has the given type; false before the first center message.
    /// </summary>
    public bool IsHaveActive(EnmActiveType activeType)
    {
        if (simpleActiveInfoList != null)
        {
            int max = simpleActiveInfoList.Count;
            if (max > 0)
            {
                for (int i = 0; i < max; i++)
                {
                    if (simpleActiveInfoList[i].type == (int)activeType)
                    {
                        return true;
                    }
                }
            }
        }
        return false;
    }


    /// <summary>
    /// Number of running activities, or 0 before any center message.
    /// </summary>
    public int GetSimpleAactiveCount()
    {
        if (simpleActiveInfoList != null)
        {
            return simpleActiveInfoList.Count;
        }
        return 0;
    }


    //----------------------------自身操作--------------------------
    public void LoadUI()
    {
        // isExist is set before the UIManager load call, so a second call made while loading also
        // returns here.
        if (isExist)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Activity", OnLoadActivity);
    }


    //--------------------------打开活动界面--------------------------
    private void Reset()
    {
        selectSimpleActive = null;
    }


    /// <summary>
    /// Load callback: stores the window, hides the detail panel until a response arrives, and wires
    /// listeners before InitUI sends the first detail request, so that response is handled.
    /// </summary>
    private void OnLoadActivity(UIBase obj)
    {
        GuideMgr.Instance.FinishInstruction();
        ui = obj as UIActivity;
        ui.rightContent.SetActive(false);
        Reset();
        AddEvent();
        InitUI();
    }


    /// <summary>
    /// Needs simpleActiveInfoList to be non-null, so SetSimpleActiveMessage must run before LoadUI;
    /// the left-hand entries are added as new children on every load.
    /// </summary>
    private void InitUI()
    {
        activeTaskItemList.Clear();
        for (int i = simpleActiveInfoList.Count, j = 0; j < i; j++)
        {
            GameObject go = NGUITools.AddChild(ui.leftGrid.gameObject, ui.activeItemPrefab.gameObject);
            UIActiveItem item = go.GetComponent<UIActiveItem>();
            item.UpdateItem(simpleActiveInfoList[j].type, simpleActiveInfoList[j].id, simpleActiveInfoList[j].name, simpleActiveInfoList[j].label_type);
            item.SelectActiveCall = new UIActiveItem.SelectActiveDelegate(RequestDetailActive);

            // An entry with pos 1 becomes the selection and overrides the default. Otherwise the
            // first entry is chosen when the loop is at index 0. Trace: with pos 1 at index 2,
            // index 0 selects entry 0 and index 2 then switches to entry 2.
            if (simpleActiveInfoList[j].pos == 1)
            {
                selectSimpleActive = simpleActiveInfoList[j];
                item.tglSelf.Set(true, true);
            }
            else if(selectSimpleActive == null)
            {
                selectSimpleActive = simpleActiveInfoList[0];
                item.tglSelf.Set(true, true);
            }
        }
        ui.leftGrid.repositionNow = true;
        // Hides the template so it does not appear as an extra entry.
        ui.activeItemPrefab.gameObject.SetActive(false);

        // With no running activities nothing is requested and the right panel stays hidden.
        if(selectSimpleActive != null)
        {
            CSGetActiveInfoReq req = new CSGetActiveInfoReq();
            req.active_type = selectSimpleActive.type;
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
        }
    }


    /// <summary>
    /// Callback from a left-hand entry: selects the entry matching both type and id, then requests
    /// details by type only, and the response is applied to whatever selectSimpleActive is when it
    /// arrives.
    /// </summary>
    private void RequestDetailActive(int type, int id)
    {
        int max, i;
       for( max = simpleActiveInfoList.Count, i = 0; i < max; i++)
        {
            if(simpleActiveInfoList[i].type == type && simpleActiveInfoList[i].id == id)
            {
                selectSimpleActive = simpleActiveInfoList[i];
            }
        }

        ui.rightContent.SetActive(false);
        CSGetActiveInfoReq req = new CSGetActiveInfoReq();
        req.active_type = type;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
    }


    //----------------------------事件处理函数-------------------------
    private void AddEvent()
    {
        // Each subscription here is undone in RemoveEvent, which runs from CloseSelf only while ui
        // is set.
        UIEventListener.Get(ui.btnClose).onClick += CloseUI;
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceiveActiveInfo);
        HttpHelper.HH.AddListener(CSCmdType.CS_EXCHANGE_AWARD_RES, ExchangeAward);
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_SEVER_PACKAGE_RES, GetTreasureInfoRes);
        // TreasurePhoneRefresh then runs on each award success raised by LevelRewardActionMgr
        // while the window is open.
        LevelRewardActionMgr.GetAwardSuc += TreasurePhoneRefresh;
    }


    private void RemoveEvent()
    {
        UIEventListener.Get(ui.btnClose).onClick -= CloseUI;
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceiveActiveInfo);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_EXCHANGE_AWARD_RES, ExchangeAward);
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_SEVER_PACKAGE_RES, GetTreasureInfoRes);
        LevelRewardActionMgr.GetAwardSuc -= TreasurePhoneRefresh;
    }


    //----------------------------充值/兑换--------------------------
    private void ReceiveActiveInfo(Message msg)
    {
        // Handles detail responses from the server and the replays from ExchangeAward.
        if(msg != null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            if( res != null && res.RetCode == 0)
            {
                
                // For an ended activity only a tip is shown; the panel keeps its visibility and
                // detailActiveMessage keeps the previous message.
                if(res.state == (int)EnmActiveState.TIsEnd)
                {
                    TipMgr.Instance.setTipInfo("活动已结束");
                    return;
                }
                detailActiveMessage = msg;
                ui.rightContent.SetActive(true);
                selectState = res.state;
                // The stored record is keyed by the selected activity's id, not by any id in the
                // response.
                activeData = activeModel.GetLocalData(selectSimpleActive.id);
                // A response type outside these three cases leaves the panel visible with its
                // previous rows.
                switch (res.active_type)
                {
                    //兑换类型
                    case (int)EnmActiveType.TFreeCollectActive:
                        // On first sight, seeds a stored record with one id per exchange entry so
                        // later state reads find entries.
                        if(activeData == null)
                        {
                            ObscuredInt[] ids = new ObscuredInt[res.colle_active_info.exchange_info.Count];
                            for (int i = 0; i < res.colle_active_info.exchange_info.Count; i++)
                            {
                                ids[i] = res.colle_active_info.exchange_info[i].id;
                            }
                            activeData = activeModel.AddLocalData(selectSimpleActive.id, res.state, ids);
                        }
                        SetCollectActive(res.colle_active_info);
                        break;
    
                        //在线奖励
                    case (int)EnmActiveType.TOnlineRewardsActive:
                        // Same seeding, with one id per online reward.
                        if (activeData == null)
                        {
                            ObscuredInt[] ids = new ObscuredInt[res.online_reward_info.reward_info_list.Count];
                            for (int i = 0; i < res.online_reward_info.reward_info_list.Count; i++)
                            {
                                ids[i] = res.online_reward_info.reward_info_list[i].id;
                            }
                            activeData = activeModel.AddLocalData(selectSimpleActive.id, res.state, ids);
                        }
                        SetOnlineRewrd(res.online_reward_info);
                        break;

                    //一番寻宝
                    case (int)EnmActiveType.TFireTreasureActive:
                        // Treasure entries are keyed by reward_id, not package_id, matching the
                        // taskID that SetTreasureReward gives each row.
                        if (activeData == null)
                        {
                            ObscuredInt[] ids = new ObscuredInt[res.treasure_info.package_info_list.Count];
                            for (int i = 0; i < res.treasure_info.package_info_list.Count; i++)
                            {
                                ids[i] = res.treasure_info.package_info_list[i].reward_id;
                            }
                            activeData = activeModel.AddLocalData(selectSimpleActive.id, res.state, ids);
                        }
                        SetTreasureReward(res.treasure_info);
                        break;
                }
            }
            else
            {
                // A null body only hides the panel; a nonzero code also shows the network tip.
                if(res != null)
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                ui.rightContent.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Ensures at least totalCount pooled rows exist and hides the rows beyond it. Example: with 5
    /// pooled rows and totalCount 3, differ is 2 and rows 3 and 4 are hidden; with 2 pooled rows
    /// and totalCount 5, three rows are added. Rows below totalCount are not activated here, so
    /// callers activate each row they fill.
    /// </summary>
    private void CreateTaskItem(int totalCount)
    {
        if (activeTaskItemList.Count < totalCount)
        {
            for (int i = totalCount - activeTaskItemList.Count, j = 0; j < i; j++)
            {
                GameObject go = NGUITools.AddChild(ui.rightGrid.gameObject, ui.activeTaskItemPrefab.gameObject);
                UIActiveTaskItem item = go.GetComponent<UIActiveTaskItem>();
                activeTaskItemList.Add(item);
            }
        }
        else
        {
            int differ = activeTaskItemList.Count - totalCount;
            for (int i = activeTaskItemList.Count - differ; i < activeTaskItemList.Count; i++)
            {
                activeTaskItemList[i].gameObject.SetActive(false);
            }
        }
    }


    /// <summary>
    /// Display order by stored state: claimable first, then not yet reached, then claimed. Each
    /// group is walked from the end, so entries appear in reverse input order within a group.
    /// Entries in any other state are left out. Example: ids [1,2,3] with 2 claimable and 1 and 3
    /// not reached give [2,3,1].
    /// </summary>
    List<OnlineRewardActiveInfo.RewardInfo> OrderActiveItems(List<OnlineRewardActiveInfo.RewardInfo> activeList)
    {
        List<OnlineRewardActiveInfo.RewardInfo> orderList = new List<OnlineRewardActiveInfo.RewardInfo>();
        //先将可以领取的
        for (int i = activeList.Count - 1; i >= 0; i--)
        {
            if ((EnmActiveMissionState)(int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, activeList[i].id) == EnmActiveMissionState.TActive)
            {
                orderList.Add(activeList[i]);
            }
        }
        //再将不可领取
        for (int i = activeList.Count - 1; i >= 0; i--)
        {
            if ((EnmActiveMissionState)(int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, activeList[i].id) == EnmActiveMissionState.TNoActive)
            {
                orderList.Add(activeList[i]);
            }
        }
        //最后后台已领取
        for (int i = activeList.Count - 1; i >= 0; i--)
        {
            if ((EnmActiveMissionState)(int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, activeList[i].id) == EnmActiveMissionState.TIsGet)
            {
                orderList.Add(activeList[i]);
            }
        }
        return orderList;
    }


    /// <summary>
    /// Fills the rows for an online-reward activity in the order given by OrderActiveItems.
    /// </summary>
    private void SetOnlineRewrd(OnlineRewardActiveInfo rewardActiveInfo)
    {
        ui.lblTitle.text = selectSimpleActive.name;
        ui.lblTime.text = UnGfx.ConvertIntDateTime(selectSimpleActive.start_timestamp).ToString("yyyy/MM/dd") + "-" + UnGfx.ConvertIntDateTime(selectSimpleActive.end_timestamp).ToString("yyyy/MM/dd");
        ui.lblDes.text = selectSimpleActive.rule;

        CreateTaskItem(rewardActiveInfo.reward_info_list.Count);
        List<OnlineRewardActiveInfo.RewardInfo> newInfoList = OrderActiveItems(rewardActiveInfo.reward_info_list);

        for (int i = 0; i < newInfoList.Count; ++i)
        {
            UIActiveTaskItem item = activeTaskItemList[i];
            item.activeID = selectSimpleActive.id;
            item.activeType = selectSimpleActive.type;
            item.taskID = newInfoList[i].id;
            item.gameObject.SetActive(true);
            item.lblTitle.text = UnGfx.ConvertIntDateTime(newInfoList[i].start_timestamp).ToString("yyyy/MM/dd HH:mm") + "-" + UnGfx.ConvertIntDateTime(newInfoList[i].end_timestamp).ToString("yyyy/MM/dd HH:mm");

            // Example: with a window from 100 to 200, timestamp 150 gives 1, while 100 or 200
            // gives 0.
            int status = detailActiveMessage.Head.timestamp > newInfoList[i].start_timestamp && detailActiveMessage.Head.timestamp < newInfoList[i].end_timestamp ? 1 : 0;       //是否在领取时间内
            int curCanReceive = 1;         //能否领取个数
            int curReceive = 0;            //已领取个数
            int curTotalNum = 0;
            int isGet = (int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, newInfoList[i].id);

            // A reward inside its window whose state is not yet reached becomes claimable, and its
            // phone flag is cleared.
            if (status >= curCanReceive && isGet == 0)
            {
                activeModel.SetLocalData(selectSimpleActive.id, selectState, newInfoList[i].id, 1);
                activeModel.SetLocalDataByPhone(selectSimpleActive.id, selectState, newInfoList[i].id, 0);//uiphone是会话完成，可能闪退时还没领取，所以还是要弹出ui
                isGet = 1;
            }

            // A phone flag of 1 reopens the phone upload UI for this reward, and the last* fields
            // record it so OnLastCommitCallBack can clear the flag; with several flagged rows, the
            // last one drawn overwrites these fields.
            bool showPhone = (int)activeModel.GetLocalDataMissionPhone(selectSimpleActive.id, newInfoList[i].id) == 1;
            if (showPhone)
            {
                lastActiveID = selectSimpleActive.id;
                lastActiveState = selectState;
                lastPackageID = newInfoList[i].id;
                LevelRewardActionMgr.Instance.LoadUIUploadPhone("领取奖励", selectSimpleActive.type, selectSimpleActive.id, newInfoList[i].reward_list, OnLastCommitCallBack, CloseSelf);
            }

            // The counters passed here are fixed (1 claimable, 0 taken, 0 total), so the window
            // status and the stored state drive the row.
            item.UpdateItem(status, curCanReceive, curReceive, curTotalNum, isGet);
            item.lblNum.text = string.Empty;
            item.lblTotalNum.text = string.Empty;
            item.lblCondition.text = string.Empty;
            item.txtIcon.mainTexture = null;

            // Rewards whose window has not started show the not-yet button.
            if (detailActiveMessage.Head.timestamp < newInfoList[i].start_timestamp)
            {
                item.btnNoGet.SetActive(true);
            }
            else
            {
                item.btnNoGet.SetActive(false);
            }

            // Reuses award slots from the start before this reward's goods are added.
            item.ResetListIndex();
            for (int j = 0; j < newInfoList[i].reward_list.Count; j++)
            {
                UIAwardItem awardItem = item.GetAwadItem();
                GoodsFactory.GoodsStandard awardGood = new GoodsFactory.GoodsStandard();
                awardGood.GoodsID = newInfoList[i].reward_list[j].goods_id;
                awardGood.GoodsType = (GoodsFactory.Types)newInfoList[i].reward_list[j].goods_type;
                awardGood.Number = newInfoList[i].reward_list[j].goods_num;
                awardItem.UpdateItem(awardGood, 128, 64);
            }
            item.GetCallBack = CheckOnlineRewardGet;
            item.grid.repositionNow = true;
        }
        // Hides the template so only filled rows show.
        ui.activeTaskItemPrefab.gameObject.SetActive(false);
        ui.rightGrid.repositionNow = true;
        ui.rightScrollView.ResetPosition();
    }


    /// <summary>
    /// Claim for an online reward: sends the activity type, activity id and reward id, and the
    /// result arrives in ExchangeAward.
    /// </summary>
    private void CheckOnlineRewardGet(UIActiveTaskItem item)
    {
        selectActiveTaskItem = item;
        CSExchangeAwardReq req = new CSExchangeAwardReq();
        req.active_type = item.activeType;
        req.active_id = item.activeID;
        req.reward_id = item.taskID;
        HttpHelper.HH.SendMsg(CSCmdType.CS_EXCHANGE_AWARD_REQ, req);
    }


    /// <summary>
    /// Fills the rows for a free-collect activity in server order, showing owned, cost, remaining
    /// and total stock counts.
    /// </summary>
    private void SetCollectActive(CollectActiveInfo collectActiveInfo)
    {
        ui.lblTitle.text = selectSimpleActive.name;
        ui.lblTime.text = UnGfx.ConvertIntDateTime(selectSimpleActive.start_timestamp).ToString("yyyy/MM/dd") + "-" + UnGfx.ConvertIntDateTime(selectSimpleActive.end_timestamp).ToString("yyyy/MM/dd");
        ui.lblDes.text = selectSimpleActive.rule;

        CreateTaskItem(collectActiveInfo.exchange_info.Count);

        for (int i = 0; i < collectActiveInfo.exchange_info.Count; i++)
        {
            UIActiveTaskItem item = activeTaskItemList[i];
            item.gameObject.SetActive(true);
            item.activeID = selectSimpleActive.id;
            item.activeType = selectSimpleActive.type;
            item.taskID = collectActiveInfo.exchange_info[i].id;
            // Only the first cost element is used; an empty cost list throws here.
            item.collectItemID = collectActiveInfo.exchange_info[i].cost_element_list[0].goods_id;
            item.lblTitle.text = "全服库存:";
            item.lblCondition.text = "兑换条件";

            

            int curCanReceive = ItemMgr.Instance.GetItemNum(item.collectItemID);    //拥有个数
            int curReceive = collectActiveInfo.exchange_info[i].cost_element_list[0].goods_num;      //消耗个数
            int curTotalNum = collectActiveInfo.exchange_info[i].rest_exchange_num;              //剩余可兑换个数
            int maxTotalNum = collectActiveInfo.exchange_info[i].total_exchange_num;
            string texturePath = DataCenter.Instance.ItemsDB[item.collectItemID].pic;

            UIHelper.SetTexture(item.txtIcon, texturePath);

            int isGet = (int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, collectActiveInfo.exchange_info[i].id);

            // Owning at least the cost makes a not-yet-reached entry claimable. Example: owning 12
            // with a cost of 10 makes it claimable; owning 8 keeps the stored state.
            if (curCanReceive >= curReceive && isGet == 0)
            {
                activeModel.SetLocalData(selectSimpleActive.id, selectState, collectActiveInfo.exchange_info[i].id, 1);
                activeModel.SetLocalDataByPhone(selectSimpleActive.id, selectState, collectActiveInfo.exchange_info[i].id, 0);
                isGet = 1;
            }

            // Same phone-flag reopening as the online rows, using this entry's goods list.
            bool showPhone = (int)activeModel.GetLocalDataMissionPhone(selectSimpleActive.id, collectActiveInfo.exchange_info[i].id) == 1;
            if (showPhone)
            {
                lastActiveID = selectSimpleActive.id;
                lastActiveState = selectState;
                lastPackageID = collectActiveInfo.exchange_info[i].id;
                LevelRewardActionMgr.Instance.LoadUIUploadPhone("领取奖励", selectSimpleActive.type, selectSimpleActive.id, collectActiveInfo.exchange_info[i].goods_list, OnLastCommitCallBack, CloseSelf);
            }

            item.UpdateItem(curCanReceive, curReceive, curTotalNum, maxTotalNum, isGet);

            item.ResetListIndex();
            for (int j = 0; j < collectActiveInfo.exchange_info[i].goods_list.Count; j++)
            {
                UIAwardItem awardItem = item.GetAwadItem();
                GoodsFactory.GoodsStandard awardGood = new GoodsFactory.GoodsStandard();
                awardGood.GoodsID = collectActiveInfo.exchange_info[i].goods_list[j].goods_id;
                awardGood.GoodsType = (GoodsFactory.Types)collectActiveInfo.exchange_info[i].goods_list[j].goods_type;
                awardGood.Number = collectActiveInfo.exchange_info[i].goods_list[j].goods_num;
                awardItem.UpdateItem(awardGood, 128, 64);
            }
            item.GetCallBack = CheckColletCanGet;
            item.grid.repositionNow = true;
        }
        ui.activeTaskItemPrefab.gameObject.SetActive(false);
        ui.rightGrid.repositionNow = true;
        ui.rightScrollView.ResetPosition();
    }


    /// <summary>
    /// Checks locally that curNeedNum of the collect item can be paid before sending; the request
    /// reports the full owned count, not the cost.
    /// </summary>
    private void CheckColletCanGet(UIActiveTaskItem taskItem)
    {
        selectActiveTaskItem = taskItem;

        if (GoodsFactory.CanCostGoods(GoodsFactory.Types.TFire_Item, taskItem.collectItemID, taskItem.curNeedNum))
        {
            CSExchangeAwardReq req = new CSExchangeAwardReq();
            req.active_type = taskItem.activeType;
            req.active_id = taskItem.activeID;
            req.reward_id = taskItem.taskID;
            
            GoodsInfo item = new GoodsInfo();
            item.goods_id = taskItem.collectItemID;
            item.goods_type = (int)GoodsFactory.Types.TFire_Item;
            item.goods_num = ItemMgr.Instance.GetItemNum(taskItem.collectItemID);
            
            req.owned_goods_list.Add(item);
            HttpHelper.HH.SendMsg(CSCmdType.CS_EXCHANGE_AWARD_REQ, req);
        }
        else
        {
            TipMgr.Instance.setTipInfo("数量不足");
        }
    }


    /// <summary>
    /// On success, grants the returned goods, spends the pressed row's cost, marks the reward
    /// claimed and redraws by replaying the stored detail message.
    /// </summary>
    private void ExchangeAward(Message msg)
    {
        if(msg != null)
        {
            CSExchangeAwardRes res = msg.Body<CSExchangeAwardRes>();
            if (res != null && res.RetCode == 0)
            {
                bool addToBag = false;

                GoodsFactory.GoodsStandard[] good = new GoodsFactory.GoodsStandard[res.exchange_goods_list.Count];
                for (int i = 0; i < res.exchange_goods_list.Count; i++)
                {
                    good[i] = new GoodsFactory.GoodsStandard();
                    good[i].GoodsID = res.exchange_goods_list[i].goods_id;
                    good[i].GoodsType = (GoodsFactory.Types)res.exchange_goods_list[i].goods_type;
                    // Once any returned good is a TFire_TrueItem, addToBag stays true for the rest
                    // of the loop.
                    if(!addToBag)
                        addToBag = good[i].GoodsType == GoodsFactory.Types.TFire_TrueItem;
                    good[i].Number = res.exchange_goods_list[i].goods_num;
                }

                if(addToBag)
                {
                    GoodsFactory.AddGoods(good);
                    GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Item, selectActiveTaskItem.collectItemID, selectActiveTaskItem.curNeedNum);

                    // Ids are copied into locals so the callback clears the flag for this row even
                    // if another row is pressed before it runs.
                    var claimedActiveID = selectActiveTaskItem.activeID;
                    var claimedTaskID = selectActiveTaskItem.taskID;
                    activeModel.SetLocalData(claimedActiveID, selectState, claimedTaskID, 2);

                    ReceiveActiveInfo(detailActiveMessage);
                    // The flag is set to 1 after the redraw, so that redraw does not reopen the
                    // phone UI for this row; if the callback never runs, the next draw reopens it.
                    activeModel.SetLocalDataByPhone(claimedActiveID, selectState, claimedTaskID, 1);
                    System.Action priseCallBack = () =>
                    {
                        activeModel.SetLocalDataByPhone(claimedActiveID, selectState, claimedTaskID, 0);
                        TipMgr.Instance.setTipInfo("领取成功");
                    };

                    LevelRewardActionMgr.Instance.LoadUIUploadPhone("领取奖励", selectSimpleActive.type, selectSimpleActive.id, res.exchange_goods_list, priseCallBack, CloseSelf);
                }
                else
                {
                    // Without a true item, goods and state are applied and the phone flag is
                    // cleared at once.
                    GoodsFactory.AddGoods(good);
                    activeModel.SetLocalData(selectActiveTaskItem.activeID, selectState, selectActiveTaskItem.taskID, 2);
                    activeModel.SetLocalDataByPhone(selectActiveTaskItem.activeID, selectState, selectActiveTaskItem.taskID, 0);
                    GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Item, selectActiveTaskItem.collectItemID, selectActiveTaskItem.curNeedNum);
                    ReceiveActiveInfo(detailActiveMessage);
                    TipMgr.Instance.setTipInfo("领取成功");
                }
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }


    /// <summary>
    /// Fills the rows for a treasure activity; each row compares the local count of item 2005 with
    /// its cost_box_num target.
    /// </summary>
    private void SetTreasureReward(TreasureActiveInfo treasure_info)
    {
        ui.lblTitle.text = selectSimpleActive.name;
        ui.lblTime.text = UnGfx.ConvertIntDateTime(selectSimpleActive.start_timestamp).ToString("yyyy/MM/dd") + "-" + UnGfx.ConvertIntDateTime(selectSimpleActive.end_timestamp).ToString("yyyy/MM/dd");
        ui.lblDes.text = selectSimpleActive.rule;

        CreateTaskItem(treasure_info.package_info_list.Count);

        for (int i = 0; i < treasure_info.package_info_list.Count; i++)
        {
            UIActiveTaskItem item = activeTaskItemList[i];
            item.activeID = selectSimpleActive.id;
            item.activeType = selectSimpleActive.type;
            item.taskID = treasure_info.package_info_list[i].reward_id;
            item.packageID = treasure_info.package_info_list[i].package_id;
            item.packageType = treasure_info.package_info_list[i].package_type;
            item.gameObject.SetActive(true);

            int boxID = 2005;
            int haveNum = ItemMgr.Instance.GetItemNum(boxID);//防止因为提交失败而使箱子数改变

            item.curTotalNum = treasure_info.package_info_list[i].cost_box_num;
            item.lblTitle.text = "累计获得" + item.curTotalNum + "个补给箱：" + haveNum + "/" + item.curTotalNum;

            int isGet = (int)activeModel.GetLocalDataMissionState(selectSimpleActive.id, treasure_info.package_info_list[i].reward_id);
            if (isGet == (int)EnmActiveMissionState.TNoActive && haveNum >= item.curTotalNum)//这里是在打开活动时箱子数充足没秘密得改成最新的
            {
                activeModel.SetLocalData(item.activeID, selectState, item.taskID, (int)EnmActiveMissionState.TActive);
                isGet = (int)EnmActiveMissionState.TActive;
            }

            // Buttons follow the stored state; any other value leaves the buttons as they were
            // from the row's earlier use.
            if (isGet == (int)EnmActiveMissionState.TNoActive)
            {
                item.btnCanGet.SetActive(false);
                item.btnFinish.SetActive(false);
                item.btnNoGet.SetActive(true);
            }
            else if(isGet == (int)EnmActiveMissionState.TActive)
            {
                item.btnCanGet.SetActive(true);
                item.btnFinish.SetActive(false);
                item.btnNoGet.SetActive(false);
            }
            else if(isGet == (int)EnmActiveMissionState.TIsGet)
            {
                item.btnCanGet.SetActive(false);
                item.btnFinish.SetActive(true);
                item.btnNoGet.SetActive(false);
            }


            item.lblTotalNum.text = string.Empty;
            item.lblNum.text = string.Empty;
            item.lblCondition.text = string.Empty;
            item.txtIcon.mainTexture = null;

            item.ResetListIndex();
            UIAwardItem awardItem = item.GetAwadItem();
            // Shows the package picture and name from ItemsDB, looked up by package_id.
            awardItem.UpdateItem(DataCenter.Instance.ItemsDB[treasure_info.package_info_list[i].package_id].pic, DataCenter.Instance.ItemsDB[treasure_info.package_info_list[i].package_id].name);
            item.GetCallBack = OpenThePackage;
        }

        ui.activeTaskItemPrefab.gameObject.SetActive(false);
        ui.rightScrollView.ResetPosition();
    }
    /// <summary>
    /// If a stored treasure entry exists for the row's package, opens the phone UI with its goods;
    /// otherwise asks the server for the package contents, which arrive in GetTreasureInfoRes.
    /// </summary>
    private void OpenThePackage(UIActiveTaskItem item)
    {
        selectActiveTaskItem = item;

        bool isReady = false;
        for (int i = 0; i < TreasureModel.Datas.Count; i++)
        {
            if (TreasureModel.Datas[i].ActiveType == (int)GoodsFactory.Types.TFire_Treasure && TreasureModel.Datas[i].PackageId == item.packageID)
            {
                isReady = true;
                TreasureData = TreasureModel.Datas[i];
                break;
            }
        }

        if (isReady)
        {
            LevelRewardActionMgr.Instance.LoadPhoneUI(TreasureModel.GetGoodStandardData(TreasureData.GoodsID, (int)GoodsFactory.Types.TFire_Treasure), (int)GoodsFactory.Types.TFire_Treasure, this.selectSimpleActive.id, "寻宝活动");
        }
        else
        {
            CSGetSeverPackageReq req = new CSGetSeverPackageReq();
            req.package_id = item.packageID;
            req.package_type = item.packageType;
            HttpHelper.HH.SendMsg(CSCmdType.CS_GET_SEVER_PACKAGE_REQ, req);
        }
    }
    /// <summary>
    /// Shows the package contents through UIPackageMgr, or a network tip for an error code.
    /// </summary>
    private void GetTreasureInfoRes(Message msg)
    {
        if (msg != null)
        {
            CSGetSeverPackageRes res = msg.Body<CSGetSeverPackageRes>();
            if (res != null && res.RetCode == 0)
            {
                UIPackageMgr.Instance.LoadUI(res.name, res.desc, res.goods_list, (int)GoodsFactory.Types.TFire_Treasure);
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }
    /// <summary>
    /// After an award succeeds: drops the stored treasure entry for the pressed row's package,
    /// marks that row claimed, refreshes the count text on visible rows, switches the pressed row
    /// to finished and closes the phone UI. Needs selectActiveTaskItem to be set.
    /// </summary>
    public void TreasurePhoneRefresh()
    {
        for (int i = 0; i < TreasureModel.Datas.Count; i++)
        {
            if (TreasureModel.Datas[i].ActiveType == (int)GoodsFactory.Types.TFire_Treasure && TreasureModel.Datas[i].PackageId == this.selectActiveTaskItem.packageID)
            {
                TreasureModel.ClearOne(TreasureModel.Datas[i]);
                break;
            }
        }
        
        activeModel.SetLocalData(this.selectActiveTaskItem.activeID, selectState, this.selectActiveTaskItem.taskID, 2);

        int haveNum = ItemMgr.Instance.GetItemNum(2005);
        //保险起见，刷新一下其它元素
        for (int i = 0; i < activeTaskItemList.Count; i++)
        {
            if (activeTaskItemList[i].gameObject.activeSelf)
            {
                activeTaskItemList[i].lblTitle.text = "累计获得" + activeTaskItemList[i].curTotalNum + "个补给箱：" + haveNum + "/" + activeTaskItemList[i].curTotalNum;
            }
        }

        this.selectActiveTaskItem.btnCanGet.SetActive(false);
        this.selectActiveTaskItem.btnFinish.SetActive(true);
        this.selectActiveTaskItem.btnNoGet.SetActive(false);
        LevelRewardActionMgr.Instance.ClosePhone();
    }


    private void CloseUI(GameObject go)
    {
        CloseSelf();
    }

    /// <summary>
    /// The guide instruction runs on every call; listeners are removed and the window closed only
    /// when it is open, and isExist is reset either way so LoadUI can run again.
    /// </summary>
    public void CloseSelf()
    {
        GuideMgr.Instance.DoInstruction();
        if (ui != null)
        {
            RemoveEvent();
            ui.Close(20);
            ui = null;
        }
        isExist = false;
    }

    /// <summary>
    /// Row recorded by the last draw that reopened the phone UI; OnLastCommitCallBack clears that
    /// row's phone flag.
    /// </summary>
    private int lastActiveID = 0;
    private int lastActiveState = 0;
    private int lastPackageID = 0;
    private void OnLastCommitCallBack()
    {
        activeModel.SetLocalDataByPhone(lastActiveID, lastActiveState, lastPackageID, 0);
    }
}
