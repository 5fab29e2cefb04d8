/*
 * Controls the timed-challenge window. Show records the activity data and either reactivates
 * UILimitActive or loads the prefab, after which OnLoadLimitInfo caches OperateCenter, hooks
 * events, creates the row lists and refreshes. A refresh writes the remaining time and rebuilds
 * the reward rows sorted by saved mission state. For users who are not new it also reveals the
 * rank and reward panels, uploads the ActiveLimitMag score after half a second, and half a second
 * after a successful upload queries ranks 1 to 100. Rank and reward rows are pooled, and claiming
 * a goods-type-10 reward goes through a phone and address upload before the goods are granted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using rallario;
using Net;
using LuaInterface;
using System.Text;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class ActiveLimitMode : IActiveMode
{
    #region 使用变量

    CSGetActiveInfoRes activeData = null;
    /// <summary>
    /// Snapshot of activeData taken when the phone upload is sent, so GetOver can still mark the
    /// mission and save even after Hide has cleared activeData.
    /// </summary>
    CSGetActiveInfoRes uploadActiveData = null;
    UILimitActive limitWin = null;
    OperateCenter operateCenter = null;

    List<UILimitRankItem> allRankItems = null;
    List<UILimitRewardItem> allRewardItems = null;
    UILimitRewardItem curRewardItem = null;
    /// <summary>
    /// Reward chosen by GetReward; UploadPhone and GetOver both read it.
    /// </summary>
    TimedChallengeRewardInfo curRewardInfo = null;

    bool isUid = false;
    int resNum = 0;
    int totalNum = 0;

    string strPhoneNumber;
    string strAddress;
    /// <summary>
    /// Goods granted once the phone upload is accepted; GetOver empties it afterwards.
    /// </summary>
    GoodsFactory.GoodsStandard[] addGoodsArray;


    #endregion

    #region 接口函数
    /// <summary>
    /// The lists are null until the window has loaded, since they are created in InitDataList.
    /// </summary>
    public void Close()
    {
        if (allRankItems != null) allRankItems.Clear(); allRankItems = null;
        if (allRewardItems != null) allRewardItems.Clear(); allRewardItems = null;
        operateCenter = null;
        if (limitWin != null)
        {
            RemoveEvent();
            limitWin.Close();
            limitWin = null;
        }
    }

    /// <summary>
    /// Because activeData is cleared, GetOver skips its refresh while the window is hidden.
    /// </summary>
    public void Hide()
    {
        limitWin.gameObject.SetActive(false);
        activeData = null;
    }
    public void Show(rallario.CSGetActiveInfoRes activeData)
    {
        this.activeData = activeData;

        isUid = !UserMgr.Instance.IsNewUser();
        if (limitWin != null)
        {
            limitWin.gameObject.SetActive(true);
            RefreshUI(this.activeData);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/LimitChallengeInfo", OnLoadLimitInfo);
        }
    }

    /// <summary>
    /// Needs a loaded window and the lists from InitDataList, because RefreshRewardItem reads
    /// allRewardItems without a null check.
    /// </summary>
    public void RefreshUI(rallario.CSGetActiveInfoRes activeData)
    {
        RefreshRemainTime((rallario.EnmActiveType)activeData.active_type);
        RefreshRewardItem(activeData.timed_challenge_info.timed_challenge_reward_list);
        // Does nothing unless the window is active in the hierarchy.
        ResponseBtnParticipate();
    }

    #endregion

    #region 私有函数

    void OnLoadLimitInfo(UIBase obj)
    {
        limitWin = obj as UILimitActive;
        operateCenter = OperateCenter.Instance;
        AddEvent();
        // The lists must exist before RefreshUI.
        InitDataList();
        RefreshUI(activeData);
    }

    /// <summary> 刷新名称和时间 </summary>
    void RefreshRemainTime(rallario.EnmActiveType type)
    {
        var info = OperateCenter.Instance.GetDuringActive(type);
        if (info != null)
        {
            StringBuilder str = LuaInterface.StringBuilderCache.Acquire();
            str
                .Append("活动剩余时间: ")
                .Append((UnGfx.ConvertToDay(info.end_timestamp - OperateCenter.Instance.curTimeStamp)).ToString("D2"))
                .Append("天")
                .Append(UnGfx.ConvertToHours(info.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2"))
                .Append("时");
            limitWin.lblTime.text = LuaInterface.StringBuilderCache.GetStringAndRelease(str);
        }
        else
            limitWin.lblTime.text = string.Empty;
    }
    void RefreshRankItem()
    {
        // The listener is registered before sending, and OnQueryRankRes removes it after one reply
        // of any outcome.
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
        rallario.CSQueryRankReq req = new rallario.CSQueryRankReq();
        req.rank_type = 5;
        req.start = 1;
        req.end = 100;
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_QUERY_RANK_REQ, req);
    }

    void OnQueryRankRes(Message msg)
    {
        if (msg != null)
        {
            rallario.CSQueryRankRes res = msg.Body<rallario.CSQueryRankRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    switch (res.rank_type)
                    {
                        // Only rank_type 5 replies are applied, and only while a window exists.
                        case 5:
                            if (limitWin != null)
                            {
                                SetRankItem(res);
                                limitWin.SetMyRank(res);
                            }
                            break;
                    }
                }
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }

    /// <summary>
    /// Example: 7 results with 10 pooled rows creates none, hides rows 9 down to 7 and fills rows 0
    /// to 6; 12 results with 10 rows creates 2 more first.
    /// </summary>
    void SetRankItem(rallario.CSQueryRankRes res)
    {
        int resCount = res.query_rank_list.Count;   // 获得的数量
        if (allRankItems == null)
        {
            allRankItems = new List<UILimitRankItem>();
        }
        int itemCount = allRankItems.Count;        // 列表中的个数
        int num = resCount - itemCount <= 0 ? 0 : resCount - itemCount;    // 需要创建的个数
        for (int i = 0; i < num; i++)
        {
            UILimitRankItem item = limitWin.CreateRankItem();
            if (item != null)
            {
                allRankItems.Add(item);
            }
        }
        // 多余的隐藏
        for (int i = (allRankItems.Count - 1); i >= resCount; i--)
        {
            allRankItems[i].gameObject.SetActive(false);
        }
        // The template row is hidden so it never shows as an entry.
        limitWin.rankItemPrefab.gameObject.SetActive(false);
        // 显示
        for (int i = 0; i < resCount; i++)
        {
            allRankItems[i].gameObject.SetActive(true);
            allRankItems[i].RefreshUI(res.query_rank_list[i]);
        }
        limitWin.rankInfoView.ResetPosition();
        // Hidden rows are left out of the grid layout.
        limitWin.rankGrid.hideInactive = true;
        limitWin.rankGrid.Reposition();
    }

    /// <summary>
    /// Uses the same pooling as SetRankItem on the filtered, sorted list. A saved state of -1 is
    /// treated as Doing, and Doing is then recomputed from the current progress by GetMissionState;
    /// any other saved state is shown as stored.
    /// </summary>
    void RefreshRewardItem(List<TimedChallengeRewardInfo> limitGoodsInfoList)
    {
        List<TimedChallengeRewardInfo> datas = Sort(limitGoodsInfoList);
        // 1.数据层面
        int resCount = datas.Count;   // 获得的数量
        int itemCount = allRewardItems.Count;       // 列表中的个数
        int num = resCount - itemCount <= 0 ? 0 : resCount - itemCount;    // 需要创建的个数
        for (int i = 0; i < num; i++)
        {
            UILimitRewardItem item = limitWin.CreateRewardItem();
            if (item != null)
            {
                allRewardItems.Add(item);
            }
        }
        // 多余的隐藏
        for (int i = (allRewardItems.Count - 1); i >= resCount; i--)
        {
            allRewardItems[i].gameObject.SetActive(false);
        }
        limitWin.rewardItemPrefab.gameObject.SetActive(false);
        // 显示
        for (int i = 0; i < resCount; i++)
        {
            int activeID = activeData.timed_challenge_info.active_id;
            int challengeID = datas[i].challenge_id;
            int missionState = (int)operateCenter.GetActiveInfoSaveMissionState(activeID, challengeID);
            if (missionState == -1)
            {
                missionState = (int)StorageLevelRewardActionModel.MissionState.Doing;
            }
            if (missionState == (int)StorageLevelRewardActionModel.MissionState.Doing)
            {
                int target = datas[i].number;
                int nowNumber = (int)operateCenter.GetActionInfoSaveMissionComplate(activeID, challengeID);
                missionState = GetMissionState(target, nowNumber, datas[i]);
            }
            allRewardItems[i].gameObject.SetActive(true);
            allRewardItems[i].RefreshUI(activeID, datas[i], missionState);
            // Each shown row gets GetReward as its claim callback, replacing any earlier one.
            allRewardItems[i].GetReward = GetReward;
        }
        limitWin.rewardView.ResetPosition();
        limitWin.rewardGrid.Reposition();
    }

    void GetReward(System.Object data)
    {
        // The callback argument is the clicked row, whose data holds the reward info.
        curRewardItem = (data as UILimitRewardItem);
        if (curRewardItem != null)
        {
            curRewardInfo = curRewardItem.data as TimedChallengeRewardInfo;
            if (curRewardInfo != null)
            {
                var isTrue = CheckGoodsInfoHaveTrueItem(curRewardInfo.goods_type);
                if (isTrue)
                {
                    UIActiveMgr.Instance.UploadPhone("领取奖励", UploadPhone, null);
                }
                else
                {
                    // Direct path: grant locally, mark the mission Got with the current activity
                    // state, then rebuild the reward rows.
                    GoodsFactory.AddGoods(new GoodsFactory.GoodsStandard() { GoodsID = curRewardInfo.goods_id, GoodsType = (GoodsFactory.Types)curRewardInfo.goods_type, Number = curRewardInfo.goods_num });
                    TipMgr.Instance.setTipInfo("领取成功");
                    operateCenter.SetActiveInfoSaveMissionState(activeData.timed_challenge_info.active_id, activeData.state, curRewardInfo.challenge_id, StorageLevelRewardActionModel.MissionState.Got);
                    RefreshRewardItem(activeData.timed_challenge_info.timed_challenge_reward_list);
                }
            }
        }
    }

    /// <summary>
    /// reward_type 1 is met at or above the target, reward_type 0 at or below it; any other type
    /// stays Doing. Example with target 10 and a count of 8: type 0 gives Get, type 1 gives Doing.
    /// </summary>
    int GetMissionState(int target, int curNum, rallario.TimedChallengeRewardInfo info)
    {
        if (curNum >= target && info.reward_type == 1)
        {
            return (int)StorageLevelRewardActionModel.MissionState.Get;
        }

        if (curNum <= target && info.reward_type == 0)
        {
            return (int)StorageLevelRewardActionModel.MissionState.Get;
        }

        return (int)StorageLevelRewardActionModel.MissionState.Doing;
    }

    void ShowRole(GameObject GO)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive((rallario.EnmActiveType)activeData.active_type).rule);
    }

    void Participation(GameObject GO)
    {
        // Sends a random name request with Sex 1; its reply goes to OnRandNameCallBack, and the
        // MSG_CREATE_ROLE_SUCCEED message later reruns ResponseBtnParticipate.
        HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1});
    }

    void ResponseBtnParticipate()
    {
        if (limitWin != null && limitWin.gameObject.activeInHierarchy)
        {
            // Reread each time, so the role-creation message can switch the panels on.
            isUid = !UserMgr.Instance.IsNewUser();
            if (isUid)
            {
                limitWin.rankInfoView.gameObject.SetActive(true);
                limitWin.rewardInfo.SetActive(true);
                limitWin.btnParticipation.gameObject.SetActive(false);
                // Two single-shot 0.5 s timers chain upload and query. The rank query runs only if
                // the upload reply has RetCode 0.
                Timer.Instance.Add(0.5f, 1, () =>
                {
                    ActiveLimitMag.Instance.UploadIntegral(() => {
                        Timer.Instance.Add(0.5f, 1, () =>
                        {
                            RefreshRankItem();
                        });
                    });
                });
            }
            else
            {
                limitWin.rankInfoView.gameObject.SetActive(false);
                limitWin.rewardInfo.SetActive(false);
                limitWin.btnParticipation.gameObject.SetActive(true);
            }
        }
    }

    void OnRandNameCallBack(Message msg)
    {
    }
    /// <summary>
    /// Called only after a window load; Close sets both lists to null again.
    /// </summary>
    void InitDataList()
    {
        allRankItems = new List<UILimitRankItem>();
        allRewardItems = new List<UILimitRewardItem>();
    }

    /// <summary>
    /// 物品排序
    /// </summary>
    List<TimedChallengeRewardInfo> Sort(List<TimedChallengeRewardInfo> limitGoodsInfoList)
    {
        int activeID = activeData.timed_challenge_info.active_id;
        var newList = new List<TimedChallengeRewardInfo>();
        foreach (var one in limitGoodsInfoList)
        {
            if (one.challenge_type == activeData.active_type)
            {
                newList.Add(one);
            }
        }
        newList.Sort((l, r) =>
        {
            int num = 0;
            var state = (int)operateCenter.GetActiveInfoSaveMissionState(activeID, l.challenge_id);
            num = ((int)operateCenter.GetActiveInfoSaveMissionState(activeID, r.challenge_id)).CompareTo(state);
            if (num == 0)
            {
                if (l.challenge_id > r.challenge_id)
                {
                    num = 1;
                }
                else
                {
                    num = -1;
                }
            }
            return num;
        });
        return newList;
    }

    enum ChallengeType
    {
        Rank = 0,
        Kill = 1,
    }

    /// <summary>
    /// Returns true only for goods type 10, which routes the claim through the phone upload.
    /// </summary>
    bool CheckGoodsInfoHaveTrueItem(int goodType)
    {
        var isTrue = false;
        if (!isTrue)
        {
            isTrue = goodType == 10;
        }
        return isTrue;
    }

    /// <summary>
    /// Sends the contact details with the activity type and id, the total RMB spent as text, and
    /// the reward text as name, "*", count, "_": a count of 3 gives name*3_. The goods are staged
    /// in addGoodsArray, not granted yet.
    /// </summary>
    void UploadPhone(string phoneNumber, string addr)
    {
        strPhoneNumber = phoneNumber;
        strAddress = addr;
        uploadActiveData = activeData;
        HttpHelper.HH.AddListener(rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
        var req = new rallario.CSUploadUserPhoneReq();
        req.phone_num = strPhoneNumber;
        req.address = strAddress;
        req.active_type = activeData.active_type;
        req.active_id = activeData.timed_challenge_info.active_id;
        req.consumer_info = CurrencyMgr.Instance.TotalCostRMB.ToString();
        var sb = new System.Text.StringBuilder();
        GoodsFactory.GoodsStandard tempS = new GoodsFactory.GoodsStandard();
        tempS.GoodsID = curRewardInfo.goods_id;
        tempS.GoodsType = (GoodsFactory.Types)curRewardInfo.goods_type;
        tempS.Number = curRewardInfo.goods_num;
        addGoodsArray = new GoodsFactory.GoodsStandard[1];
        addGoodsArray[0] = tempS;
        sb.Append(GoodsFactory.GetGoodsName(tempS));
        sb.Append("*");
        sb.Append((int)tempS.Number);
        sb.Append("_");
        req.reward_info = sb.ToString();
        HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req);
    }

    void OnUploadPhoneCallback(Message msg)
    {
        if (msg != null)
        {
            var temp = msg.Body<rallario.CSUploadUserPhoneRes>();
            if (temp != null)
            {
                if (temp.RetCode == 0)
                {
                    GetOver();
                }
                else
                {
                    // On failure nothing is granted and the reward stays claimable.
                    TipMgr.Instance.SetNetTipInfo(temp.RetCode);
                }
            }
        }
        // Removed after one reply of any outcome.
        HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
    }

    void GetOver()
    {
        // Grants the staged goods and marks Got using the snapshot's activity id and state, so a
        // later Hide does not affect it.
        GoodsFactory.AddGoods(addGoodsArray);

        operateCenter.SetActiveInfoSaveMissionState(uploadActiveData.timed_challenge_info.active_id, uploadActiveData.state, curRewardInfo.challenge_id, StorageLevelRewardActionModel.MissionState.Got);
        addGoodsArray = new GoodsFactory.GoodsStandard[0];
        TipMgr.Instance.setTipInfo("领取成功");
        operateCenter.SetSaveDataByActiveInfo(uploadActiveData);
        //refresh
        if (activeData != null)
        {
            RefreshUI(activeData);
            RefreshRewardItem(activeData.timed_challenge_info.timed_challenge_reward_list);
        }
    }

    void AddEvent()
    {
        UIEventListener.Get(limitWin.btnRule).onClick += ShowRole;
        UIEventListener.Get(limitWin.btnParticipation).onClick += Participation;
        HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        // Messenger message with no arguments, matching ResponseBtnParticipate.
        Messenger.AddListener("MSG_CREATE_ROLE_SUCCEED", ResponseBtnParticipate);
    }

    void RemoveEvent()
    {
        UIEventListener.Get(limitWin.btnRule).onClick -= ShowRole;
        UIEventListener.Get(limitWin.btnParticipation).onClick -= Participation;
        HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        Messenger.RemoveListener("MSG_CREATE_ROLE_SUCCEED", ResponseBtnParticipate);
    }

    #endregion

}
