/*
 * Drives a daily check-in reward panel for one activity. Show stores the server's activity
 * response and either reactivates the loaded window or loads the prefab, whose callback caches the
 * window and then runs RefreshUI. RefreshUI writes the remaining time and fills one pooled item
 * view per reward day. It picks each day's button state from the saved claim count, the last claim
 * time and the per-day mission state kept in OperateCenter. A claim first asks the server for the
 * time, and only a reply inside the activity window updates the saved data, grants the goods and
 * redraws.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using Net;
using ProtoBuf;
using rallario;
using UnityEngine;

public class ActiveCheckinMode : IActiveMode
{
    UICheckinInfo checkinWindow;
    /// <summary>
    /// Pool of item views; index 0 is the template already inside the window, so it serves as the
    /// first day instead of being cloned.
    /// </summary>
    List<UICheckinItem> allCheckinItems;
    OperateCenter operateCenter;

    /// <summary>
    /// Response from the latest Show; OnLoadCheckinInfo and OnGetServerTime read it later, so Show
    /// must set it before the window finishes loading.
    /// </summary>
    CSGetActiveInfoRes activeData;
    /// <summary>
    /// Set by GetAward and read when the server time reply arrives in OnGetServerTime.
    /// </summary>
    UICheckinItem curSelectCheckinItem;
    CheckinGoodsInfo curSelectCheckinData;

    public ActiveCheckinMode()
    {
    }

    /// <summary>
    /// After this, checkinWindow is null, so the next Show reloads the prefab and OnLoadCheckinInfo
    /// rebuilds the pool and the OperateCenter reference.
    /// </summary>
    public void Close()
    {
        if (allCheckinItems != null) allCheckinItems.Clear();
        allCheckinItems = null;
        operateCenter = null;

        if (checkinWindow != null)
        {
            checkinWindow.Close(20);
            checkinWindow = null;
        }   
    }

    /// <summary>
    /// Expects the window to be loaded already; it keeps the window object but drops the response
    /// and selection, so Show must run again before any refresh.
    /// </summary>
    public void Hide()
    {
        checkinWindow.gameObject.SetActive(false);

        activeData = null;
        curSelectCheckinItem = null;
        curSelectCheckinData = null;
    }
    
    public void Show(CSGetActiveInfoRes activeData)
    {
        this.activeData = activeData;

        if (checkinWindow != null)
        {
            checkinWindow.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
        {
            // Loading completes through a callback, so RefreshUI runs later from OnLoadCheckinInfo
            // with the stored activeData.
            UIManager.Instance.LoadUI("UI/Prefab/ActiveCheckinInfo", OnLoadCheckinInfo);
        }
    }

    void OnLoadCheckinInfo(UIBase obj)
    {
        checkinWindow = obj as UICheckinInfo;
        allCheckinItems = new List<UICheckinItem>();
        allCheckinItems.Add(checkinWindow.checkinItemPrefab);

        operateCenter = OperateCenter.Instance;

        RefreshUI(activeData);
    }

    public void RefreshUI(CSGetActiveInfoRes res)
    {
        // Clamped at zero once the end has passed, which avoids unsigned wrap-around: end 1000 and
        // now 400 give 600, now 1200 gives 0.
        uint endTimeStamp = res.checkin_info.end_time_stamp > operateCenter.curTimeStamp
            ? res.checkin_info.end_time_stamp - operateCenter.curTimeStamp : 0;
        checkinWindow.lblTime.text = "活动剩余时间: " + string.Format("{0:D2}天{1:D2}时", UnGfx.ConvertToDay(endTimeStamp), UnGfx.ConvertToHours(endTimeStamp));
        ShowCheckinItem(res.checkin_info.checkin_goods_info_list);      
    }

    void ShowCheckinItem(List<CheckinGoodsInfo> checkinGoodsInfoList)
    {
        int count = checkinGoodsInfoList.Count;
        int allCount = allCheckinItems.Count;
        // Views to add: 7 days with 3 pooled views adds 4; with 9 pooled views it adds none.
        int max1 = count - allCount <= 0 ? 0 : count - allCount;
        for (int i = 0; i < max1; i++)
        {
            GameObject newItem = NGUITools.AddChild(checkinWindow.dayGrid.gameObject, checkinWindow.checkinItemPrefab.cacheGo);
            UICheckinItem itemScript = newItem.GetComponent<UICheckinItem>();
            if (itemScript != null)
            {
                allCheckinItems.Add(itemScript);
            }
        }

        // Views beyond this response's day count are hidden, not destroyed, so a longer list later
        // can reuse them.
        for (int i = allCheckinItems.Count - 1; i >= count; i--)
        {
            allCheckinItems[i].cacheGo.SetActive(false);
        }

        for (int i = 0; i < count; i++)
        {
            allCheckinItems[i].cacheGo.SetActive(true);
            int activeId = activeData.checkin_info.active_id;
            int days = checkinGoodsInfoList[i].days;
            // States 0, 1 and 2 map to the not-yet, claimable and claimed buttons in
            // UICheckinItem.RefreshUI.
            int saveState = (int)operateCenter.GetActiveInfoSaveMissionState(activeId, days);
            string lastTimeStamp = operateCenter.GetCheckinActiveSaveTimes();
            // With no saved claim time, only the day right after the saved claim count (day 1 when
            // the count is 0) is raised from 0 to claimable.
            if (string.IsNullOrEmpty(lastTimeStamp))
            {
                if ((int) operateCenter.GetCheckinActiveSaveCounts() + 1 == days)
                {
                    //设置下一个签到领取完可领取
                    if (saveState == 0)
                    {
                        operateCenter.SetActiveInfoSaveMissionState(activeId, activeData.active_type, days,
                            StorageLevelRewardActionModel.MissionState.CanGet);
                        saveState = 1;
                    }
                }
            }
            else
            {
                uint lastTime = uint.Parse(lastTimeStamp);
                DateTime dateTime = UnGfx.ConvertIntDateTime(lastTime);
                // Both times become yyyyMMdd integers so the comparison is by calendar day: the
                // next day opens on any later date, e.g. just after midnight, not 24 hours after
                // the claim.
                int lastDateNum = int.Parse(dateTime.ToString("yyyyMMdd"));
                int curDateNum =
                    int.Parse(UnGfx.ConvertIntDateTime(operateCenter.curTimeStamp).ToString("yyyyMMdd"));
                if ((int) operateCenter.GetCheckinActiveSaveCounts() + 1 == days 
                    && saveState == 0 && curDateNum > lastDateNum)
                {
                    operateCenter.SetActiveInfoSaveMissionState(activeId, activeData.active_type, days,
                        StorageLevelRewardActionModel.MissionState.CanGet);
                    saveState = 1;
                }
            }
           
            allCheckinItems[i].RefreshUI(checkinGoodsInfoList[i], saveState);
            // Reassigned on every refresh; the item passes itself back as the argument.
            allCheckinItems[i].onClickBtnCanGet = GetAward;
        }

        checkinWindow.dayGrid.Reposition();
    }

    void GetAward(object data)
    {
        curSelectCheckinItem = data as UICheckinItem;
        curSelectCheckinData = curSelectCheckinItem.mData as CheckinGoodsInfo;
        // Added per claim and removed at the end of OnGetServerTime on every path.
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTime);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq(), true);
    }

    void OnGetServerTime(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null)
            {
                //获取成功
                if (res.RetCode == 0)
                {
                    // Uses the server's header timestamp, not the local clock, and both bounds are
                    // exclusive.
                    if (msg.Head.timestamp > activeData.checkin_info.start_time_stamp &&
                        msg.Head.timestamp < activeData.checkin_info.end_time_stamp)
                    {
                        operateCenter.SetCheckinActiveSaveTimes(msg.Head.timestamp);
                        // The count becomes the claimed day number, so days + 1 is the next day
                        // that can become claimable.
                        operateCenter.SetCheckinActiveSaveCounts(curSelectCheckinData.days);
                        operateCenter.SetActiveInfoSaveMissionState(activeData.checkin_info.active_id,activeData.active_type, 
                            curSelectCheckinData.days, StorageLevelRewardActionModel.MissionState.Got);

                        // Every goods entry of the day is granted, one GoodsStandard per entry.
                        GoodsFactory.GoodsStandard[] reward = new GoodsFactory.GoodsStandard[curSelectCheckinData.goods_info_list.Count];
                        for (int i = 0; i < curSelectCheckinData.goods_info_list.Count; i++)
                        {
                            reward[i] = new GoodsFactory.GoodsStandard();
                            reward[i].GoodsID = curSelectCheckinData.goods_info_list[i].goods_id;
                            reward[i].GoodsType = (GoodsFactory.Types) curSelectCheckinData.goods_info_list[i].goods_type;
                            reward[i].Number = curSelectCheckinData.goods_info_list[i].goods_num;
                        }
                        GoodsFactory.AddGoods(reward);
                        // The redraw shows the claimed day as state 2 from the saved mission
                        // state, and because a claim time now exists the next day waits for a
                        // later date.
                        RefreshUI(activeData);
                        TipMgr.Instance.setTipInfo("领取成功");
                    }
                    else
                    {
                        TipMgr.Instance.setTipInfo("活动已经结束!");
                    }               
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // Runs whether the reply was missing, failed or succeeded.
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetServerTime);
    }
}
