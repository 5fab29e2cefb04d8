/*
 * Keeps the client's copy of the server's activity data and the activity progress saved on the
 * device. SetActiveCenter takes the full activity list with a server timestamp and keeps only the
 * activities running at that moment. The lookup methods read only that filtered list.
 * SetActiveInfo sends one activity's detail response, by type, to a save step: a progress record
 * in activeModel, the two check-in string stores, or the money totals in moneyModel. The
 * constructor sets the singleton Instance and subscribes to purchase callbacks; Dispose
 * unsubscribes, drops the stores and clears Instance.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class OperateCenter
{
    /// <summary>
    /// Set by the constructor and cleared by Dispose, so it refers to the most recently constructed
    /// instance.
    /// </summary>
    public static OperateCenter Instance
    {
        get;
        private set;
    }

    /// <summary>
    /// 活动页签角标，对应 ActiveInfo.label_type，0 为无角标
    /// </summary>
    public enum eActiveTagType
    {
        Hot = 1,
        New = 2,
        Limit = 3,
    }

    /// <summary>
    /// Server time given by the latest SetActiveCenter or SetActiveInfo call; SetActiveCenter
    /// compares it against each activity's start and end.
    /// </summary>
    public uint curTimeStamp
    {
        get;
        private set;
    }
    public rallario.CSGetActiveCenterRes activeCenterData
    {
        get;
        private set;
    }
    /// <summary>
    /// Stays 0 until InitChallengeActiveSaveData runs for a timed-challenge or kill activity.
    /// </summary>
    public int TimedChallengeActiveId
    {
        get
        {
            return timedChallengeActiveId;
        }
    }
    StorageModel CheckinGetCounts;
    StorageModel CheckinGetTimes;
    StorageModel TreasureActID;
    /// <summary>
    /// Id of the treasure activity whose item data was last kept. It is loaded from TreasureActID
    /// and compared in SetSpecialByActiveType.
    /// </summary>
    int lastID = 0;
    StorageLevelRewardActionModel activeModel;
    /// <summary>
    /// Save record of the activity handled most recently. Each SetSaveDataByActiveInfo call resets
    /// it to null, and AddChallengeSaveMissionComplate also overwrites it.
    /// </summary>
    StorageLevelRewardActionData activeData;
    StorageActiveMoneyModel moneyModel;
    List<rallario.CSGetActiveCenterRes.ActiveInfo> DuringActiveList = new List<rallario.CSGetActiveCenterRes.ActiveInfo>();
    List<ActiveCollectInfo> collectInfoList = new List<ActiveCollectInfo>();
    /// <summary>
    /// One shared empty list that GetCollectNetItem returns when nothing matches, so callers never
    /// get null. Every caller receives the same list object.
    /// </summary>
    List<rallario.CSGetActiveCenterRes.CollectElementInfo> collectNull = new List<rallario.CSGetActiveCenterRes.CollectElementInfo>(0);

    public rallario.CSGetActiveInfoRes ChallengeInfo;
    private int timedChallengeActiveId = 0;
    #region  lifecheck

    public OperateCenter()
    {
        Instance = this;
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>(GoodsFactory.Types.TFire_LevelRewardAction);
        TreasureActID = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_TreasureActID);
        // An empty or null stored value gives 0. Stored text that is not an integer makes
        // int.Parse throw a FormatException.
        lastID = !string.IsNullOrEmpty((string)TreasureActID.SaveValue) ? int.Parse((string)TreasureActID.SaveValue):0;

        CheckinGetCounts = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_CheckinGetCounts);
        CheckinGetTimes = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_CheckinGetTimes);
        moneyModel = LocalStorageMgr.Instance.GetLocalData<StorageActiveMoneyModel>(GoodsFactory.Types.TFire_ActiveCostMoney);

        // MoneyFly receives (goods id, success) for each purchase result.
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", MoneyFly);
    }

    public void Dispose()
    {
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", MoneyFly);

        moneyModel = null;
        CheckinGetCounts = null;
        CheckinGetTimes = null;
        activeData = null;
        activeModel = null;
        TreasureActID = null;
        lastID = 0;
        Instance = null;
    }

    /// <summary>
    /// Both lists are cleared first, so a repeated call replaces the previous result instead of
    /// adding to it. Both time bounds are strict: with start 100 and end 200, times 100 and 200 are
    /// excluded and 150 is included. A first-recharge activity is skipped when UserMgr reports a
    /// new user.
    /// </summary>
    public void SetActiveCenter(rallario.CSGetActiveCenterRes data, uint netTimestamp)
    {
        activeCenterData = data;
        curTimeStamp = netTimestamp;
     
        DuringActiveList.Clear();
        collectInfoList.Clear();

        for (int i = 0; i < activeCenterData.active_info_list.Count; ++i)
        {
            if (activeCenterData.active_info_list[i].start_timestamp < curTimeStamp &&
                activeCenterData.active_info_list[i].end_timestamp > curTimeStamp)
            {
                if (activeCenterData.active_info_list[i].type == (int)rallario.EnmActiveType.EnmActiveFirstRecharge &&
                    UserMgr.Instance.IsNewUser())
                    continue;
                DuringActiveList.Add(activeCenterData.active_info_list[i]);
                // Must follow the assignment of activeCenterData, because the collection case
                // reads element_info from it.
                SetSpecialByActiveType(activeCenterData.active_info_list[i]);
            }
        }
    }

    #endregion

    #region Active_Find
    public List<rallario.CSGetActiveCenterRes.ActiveInfo> GetDuringActives()
    {
        return DuringActiveList;
    }
    /// <summary>
    /// Returns the first running activity of the given type, or null when none is running.
    /// </summary>
    public rallario.CSGetActiveCenterRes.ActiveInfo GetDuringActive(rallario.EnmActiveType activeType)
    {
        for (int i = 0; i < DuringActiveList.Count; ++i)
        {
            if (DuringActiveList[i].type == (int)activeType)
            {
                return DuringActiveList[i];
            }
        }
        return null;
    }
    /// <summary>
    /// A collection activity records the center-level element_info list, so every collection entry
    /// shares one list. A treasure activity with an id other than lastID clears the item's local
    /// data and saves the new id, so the clearing happens once per new treasure activity, even
    /// across launches.
    /// </summary>
    void SetSpecialByActiveType(rallario.CSGetActiveCenterRes.ActiveInfo activeInfo)
    {
        switch (activeInfo.type)
        {
            case (int)rallario.EnmActiveType.EnmActiveCollection:
                {
                    ActiveCollectInfo info = new ActiveCollectInfo();
                    info.activeType = (rallario.EnmActiveType)activeInfo.type;
                    info.collectItem = activeCenterData.element_info;
                    collectInfoList.Add(info);
                    break;
                }
            case (int)rallario.EnmActiveType.EnmActiveLevelRank:
                break;
             case (int)rallario.EnmActiveType.EnmActiveTreasure:

                if (activeInfo.id != lastID)
                {
                    ItemMgr.Instance.ClearLocalData(2005);
                    lastID = activeInfo.id;
                    TreasureActID.SaveValue = activeInfo.id.ToString();
                    TreasureActID.Save();
                }
                break;

        }
    }
    /// <summary>
    /// Returns the element list of the first collection entry whose type matches, or the shared
    /// empty list.
    /// </summary>
    public List<rallario.CSGetActiveCenterRes.CollectElementInfo> GetCollectNetItem(rallario.EnmActiveType activeType)
    {
        if (collectInfoList != null && collectInfoList.Count > 0)
        {
            for (int i = collectInfoList.Count, j = 0; j < i; j++)
            {
                if (collectInfoList[j].activeType == activeType)
                {
                    return collectInfoList[j].collectItem;
                }
            }
        }
        return collectNull;
    }

    /// <summary>
    /// Returns false whenever SetActiveCenter has never run. Otherwise it checks only the filtered
    /// list of running activities.
    /// </summary>
    public bool ActiveIsDuring(rallario.EnmActiveType activeType)
    {
        if (activeCenterData != null)
        {
            for (int i = DuringActiveList.Count, j = 0; j < i; j++)
            {
                if (DuringActiveList[j].type == (int)activeType)
                {
                    return true;
                }
            }
        }
        return false;
    }

    public bool HaveDuringActive()
    {
        return DuringActiveList.Count > 0;
    }
    #endregion

    #region Active_SAVE
    /// <summary>
    /// Links a collection activity type to the element list taken from the center response.
    /// </summary>
    class ActiveCollectInfo
    {
        public rallario.EnmActiveType activeType;
        public List<rallario.CSGetActiveCenterRes.CollectElementInfo> collectItem;
    }
    public void SetActiveInfo(rallario.CSGetActiveInfoRes infoData, uint netTimeStamp)
    {
        curTimeStamp = netTimeStamp;
        SetSaveDataByActiveInfo(infoData);
    }
    /// <summary>
    /// Activity types without a case here leave activeData null. Recharge and consume activities
    /// call MoneyActiveModel with zero amounts, which records an entry under the running activity's
    /// id.
    /// </summary>
    public void SetSaveDataByActiveInfo(rallario.CSGetActiveInfoRes infoData)
    {
        activeData = null;
        switch (infoData.active_type)
        {
            case (int)rallario.EnmActiveType.EnmActiveCheckin:
                {
                    InitCheckinActiveSaveData(infoData);
                    break;
                }
            case (int)rallario.EnmActiveType.EnmActiveTypeRecharge:
               MoneyActiveModel((rallario.EnmActiveType)infoData.active_type);
                break;
            case (int)rallario.EnmActiveType.EnmActiveConsume:
                MoneyActiveModel((rallario.EnmActiveType)infoData.active_type);
                break;
            case (int)rallario.EnmActiveType.EnmActiveTimedChallenge:
                InitChallengeActiveSaveData(infoData);
                break;
            case (int)rallario.EnmActiveType.EnmActiveType_Kill:
                InitChallengeActiveSaveData(infoData);
                break;
            case (int)rallario.EnmActiveType.EnmActiveCollection:
                {
                    InitCollectActiveSaveData(infoData);
                    break;
                }
        }
    }
	
	 #region Active__Challenge
    /// <summary>
    /// Looks up the record for active_id. Only when none exists does it create one, with the
    /// challenge ids as its mission list; an existing record is left as it is. The whole response
    /// is kept in ChallengeInfo for AddChallengeSaveMissionComplate.
    /// </summary>
    void InitChallengeActiveSaveData(rallario.CSGetActiveInfoRes infoData)
    {
        activeData = activeModel.GetLocalData(infoData.timed_challenge_info.active_id);
        timedChallengeActiveId = infoData.timed_challenge_info.active_id;
        ChallengeInfo = infoData;
        if (activeData == null)
        {
            ObscuredInt[] serverState = new ObscuredInt[infoData.timed_challenge_info.timed_challenge_reward_list.Count];
            for (int j = 0; j < infoData.timed_challenge_info.timed_challenge_reward_list.Count; ++j)
            {
                serverState[j] = infoData.timed_challenge_info.timed_challenge_reward_list[j].challenge_id;
            }
            // infoData.state becomes the stored activity state of the new record.
            activeData = activeModel.AddLocalData(infoData.timed_challenge_info.active_id, infoData.state, serverState);
        }

    }
    #endregion

    #region  Active__Collect
    /// <summary>
    /// Creates the record, with the exchange ids as missions, only if none exists. On every call it
    /// then recomputes each exchange that is not yet Complate.
    /// </summary>
    void InitCollectActiveSaveData(rallario.CSGetActiveInfoRes infoData)
    {
        activeData = activeModel.GetLocalData(infoData.colle_active_info.active_id);
        if (activeData == null)
        {

            ObscuredInt[] serverState = new ObscuredInt[infoData.colle_active_info.exchange_info.Count];
            for (int i = 0; i < infoData.colle_active_info.exchange_info.Count; ++i)
            {
                serverState[i] = infoData.colle_active_info.exchange_info[i].id;
            }
            activeData = activeModel.AddLocalData(infoData.colle_active_info.active_id, infoData.state, serverState);
        }
        for (int i = 0; i < infoData.colle_active_info.exchange_info.Count; ++i)
        {
            ObscuredInt activeID = infoData.colle_active_info.active_id;
            ObscuredInt missionID = infoData.colle_active_info.exchange_info[i].id;
            ObscuredInt state = infoData.state;

            // Completed exchanges keep their state. Every other exchange becomes CanGet or NoGet
            // depending on whether the costs can be paid right now.
            if ((int)GetActiveInfoSaveMissionState(activeID, missionID) != (int)StorageLevelRewardActionModel.MissionState.Complate)
            {
                if (CollectCanExchange(infoData.colle_active_info.exchange_info[i].cost_element_list))
                {

                    SetActiveInfoSaveMissionState(activeID, state, missionID, StorageLevelRewardActionModel.MissionState.CanGet);
                }
                else
                {
                    SetActiveInfoSaveMissionState(activeID, state, missionID, StorageLevelRewardActionModel.MissionState.NoGet);
                }
            }
        }
    }
    /// <summary>
    /// True only when every cost item can be paid; one unaffordable item makes it false. The loop
    /// checks all items anyway. An empty list returns true.
    /// </summary>
    public bool CollectCanExchange(List<rallario.GoodsInfo> costElementList)
    {
        bool canExchange = true;
        for (int i = 0; i < costElementList.Count; ++i)
        {
            rallario.GoodsInfo info = costElementList[i];
            if (!GoodsFactory.CanCostGoods((GoodsFactory.Types)info.goods_type, info.goods_id, info.goods_num))
            {
                canExchange = false;
            }
        }
        return canExchange;
    }

    #endregion

    #region Active__CheckIn  
    /// <summary>
    /// The first time a check-in activity id is seen, a record is created with the day values as
    /// missions, and both check-in counters are reset to empty. A new check-in activity therefore
    /// starts with no count and no time. A known id keeps its counters.
    /// </summary>
    void InitCheckinActiveSaveData(rallario.CSGetActiveInfoRes infoData)
    {
        activeData = activeModel.GetLocalData(infoData.checkin_info.active_id);
        if (activeData == null)
        {
            ObscuredInt[] serverState = new ObscuredInt[infoData.checkin_info.checkin_goods_info_list.Count];
            for (int i = 0; i < infoData.checkin_info.checkin_goods_info_list.Count; ++i)
            {
                serverState[i] = infoData.checkin_info.checkin_goods_info_list[i].days;
            }
            activeData = activeModel.AddLocalData(infoData.checkin_info.active_id, infoData.state, serverState);
            CheckinGetCounts.SaveValue = string.Empty;
            CheckinGetCounts.Save();
            CheckinGetTimes.SaveValue = string.Empty;
            CheckinGetTimes.Save();
        }
    }
    /// <summary>
    /// Returns 0 when the stored text is empty or not an integer, because TryParse then leaves day
    /// at 0.
    /// </summary>
    public ObscuredInt GetCheckinActiveSaveCounts()
    {
        int day = 0;
        int.TryParse(CheckinGetCounts.SaveValue, out day);
        return day;
    }
    public void SetCheckinActiveSaveCounts(ObscuredInt day)
    {
        CheckinGetCounts.SaveValue = day.ToString();
        CheckinGetCounts.Save();
    }
    /// <summary>
    /// Returns the raw stored text, which is empty right after a new check-in activity resets it.
    /// </summary>
    public string GetCheckinActiveSaveTimes()
    {
        return CheckinGetTimes.SaveValue;
    }
    public void SetCheckinActiveSaveTimes(uint timeStamp)
    {
        CheckinGetTimes.SaveValue = timeStamp.ToString();
        CheckinGetTimes.Save();
    }
    #endregion

    #region Active__Localdata
    /// <summary>
    /// 存储了活动完成条件 -- 完成
    /// </summary>
    public ObscuredInt GetActiveInfoSaveMissionState(int activeID, int missionID)
    {
        return activeModel.GetLocalDataMissionState(activeID, missionID);
    }
    public void SetActiveInfoSaveMissionState(int activeID, int activeState, int missionID, StorageLevelRewardActionModel.MissionState missionState)
    {
        // The activity state is stored together with the mission state.
        activeModel.SetLocalData(activeID, activeState, missionID, (int)missionState);
    }

    /// <summary>
    /// 存储了活动完成条件 -- 进度
    /// </summary>
    public ObscuredInt GetActionInfoSaveMissionComplate(int activeID, int missionID)
    {
        return activeModel.GetLocalDataMissionComplate(activeID, missionID);
    }
    /// <summary>
    /// Adds the progress only when the stored State of the activity record equals Complate;
    /// otherwise the call has no effect.
    /// </summary>
    public void AddActiveInfoSaveMissionComplate(int active, int missionID, int complate)
    {
        if ((int)activeModel.GetLocalData(active).State == (int)StorageLevelRewardActionModel.MissionState.Complate)
        {
            activeModel.AddLocalComplateData(active, missionID, complate);
        }
    }
    #endregion

    #region Challenge--Active
    /// <summary>
    /// Adds complate to every challenge in the kept ChallengeInfo whose challenge_type matches
    /// type. It does nothing when no record exists for active or no challenge info has arrived. The
    /// challenge list comes from the latest challenge response, even if that response belongs to a
    /// different activity id.
    /// </summary>
    public void AddChallengeSaveMissionComplate(int active, int complate, rallario.EnmActiveType type)
    {
        activeData = activeModel.GetLocalData(active);
        if (activeData != null)
        {
            if (ChallengeInfo != null)
            {
                for (int i = 0; i < ChallengeInfo.timed_challenge_info.timed_challenge_reward_list.Count; i++)
                {
                    if (ChallengeInfo.timed_challenge_info.timed_challenge_reward_list[i].challenge_type == (int)type)
                        activeModel.AddLocalComplateData(active, ChallengeInfo.timed_challenge_info.timed_challenge_reward_list[i].challenge_id, complate);
                }
            }
        }
    }
    #endregion
    #region Active--CostMoney-FloatCount
    /// <summary>
    /// Passes the id of the running activity of the given type, along with the amount and join
    /// count, to moneyModel.
    /// </summary>
    public void MoneyActiveModel(rallario.EnmActiveType infoType, float addCount=0, int joinNum =0)
    {
        moneyModel.AddLocalData(GetDuringActive(infoType).id,addCount,joinNum);
    }
    /// <summary>
    /// Returns 0 when there is no money record for the activity.
    /// </summary>
    public float MoneyFlyCount(int activeID)
    {
        if (moneyModel.GetLocalData(activeID) != null)
            return moneyModel.GetLocalData(activeID).MoneyFly;
        return 0;
    }
    /// <summary>
    /// Returns 0 when there is no money record for the activity.
    /// </summary>
    public int JoinCount(int activeID)
    {
        if (moneyModel.GetLocalData(activeID) != null)
            return moneyModel.GetLocalData(activeID).JoinNum;
        else
            return 0;
    }
    /// <summary>
    /// Ignores failed purchases, and counts only goods whose pay unit is RMB. The price is recorded
    /// separately for each running investment or recharge activity. For example, with both running,
    /// a goods priced 6 passes 6 to the investment entry and 6 to the recharge entry.
    /// </summary>
    void MoneyFly(int goodID, bool result)
    {
        if (result)
        {
            if (ActiveIsDuring(rallario.EnmActiveType.EnmActiveInvestment)||ActiveIsDuring(rallario.EnmActiveType.EnmActiveTypeRecharge))
            {
                if (DataCenter.Instance.GoodsDB[goodID].unit == (int)rallario.EPayType.RMB)
                {
                    if (ActiveIsDuring(rallario.EnmActiveType.EnmActiveInvestment))
                    {
                        MoneyActiveModel(rallario.EnmActiveType.EnmActiveInvestment, DataCenter.Instance.GoodsDB[goodID].price, 0);
                    }
                    if( ActiveIsDuring(rallario.EnmActiveType.EnmActiveTypeRecharge))
                    {
                        MoneyActiveModel(rallario.EnmActiveType.EnmActiveTypeRecharge, DataCenter.Instance.GoodsDB[goodID].price, 0);
                    }
                }
            }
        }
    }
    #endregion

    #endregion

    #region Ali_Switch
    /// <summary>
    /// Public and starts empty, so any code holding the instance can replace or fill it.
    /// </summary>
    public List<rallario.ChargingPointInfo> ChargingPointInfoList = new List<rallario.ChargingPointInfo>();
    /// <summary>
    /// Returns the switch of the first entry whose id matches: true only when its state is 1. An
    /// unknown id or a null list returns false.
    /// </summary>
    public bool GetChargingPointSwitch(int Goodid)
    {
        if(ChargingPointInfoList == null)
        {
            return false;
        }
        for(int i = 0; i < ChargingPointInfoList.Count; i ++)
        {
            if(ChargingPointInfoList[i].id == Goodid)
            {
                return ChargingPointInfoList[i].state == 1;
            }
        }
        return false;
    }
    #endregion
}
