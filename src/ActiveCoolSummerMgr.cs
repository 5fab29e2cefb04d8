/*
 * A lazily created singleton that drives the summer event's server calls and its local score
 * record. AddIntegral copies the current count of item 2035 into the local record. When the event
 * is running and the user is not new, it then uploads that count as the rank score. GetActiveInfo,
 * GetServerTime, GetMyRankList and GetActiveReward each store the caller's callback in the one
 * shared CallBack field and send a request. On success their handlers cache the response in
 * m_ActiveInfo, m_curTime, m_rankingInfo or m_GoodsInfoList, then invoke the callback. IsGetPhase
 * reads m_ActiveInfo, m_curTime and m_rankingInfo, so the matching requests must have answered
 * first. Close drops the instance, so the next Instance access starts with empty caches.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;
using Net;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

/// <summary>
/// 清凉一夏模式类
/// </summary>
public class ActiveCoolSummerMgr
{
    private static ActiveCoolSummerMgr instance;
    /// <summary>
    /// Builds the manager on first access. After Close sets the field to null, the next access
    /// builds a new one.
    /// </summary>
    public static ActiveCoolSummerMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new ActiveCoolSummerMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// Each method that uses this reloads it from LocalStorageMgr rather than trusting an earlier
    /// copy.
    /// </summary>
    private StorageCoolSummerRecordModel m_storageModel;

    public CSQueryRankRes m_rankingInfo;
    public CSGetActiveInfoRes m_ActiveInfo;
    public DateTime m_curTime;

    public List<GoodsInfo> m_GoodsInfoList;
    /// <summary>
    /// Each request method sets this and the matching response handler invokes it. A later request
    /// replaces the callback of a request that is still waiting.
    /// </summary>
    private Action CallBack;

    public ActiveCoolSummerMgr() { }
    /// <summary>
    /// 关闭模式
    /// </summary>
    public void Close()
    {
        // Dropping the static reference discards every cached response along with the instance.
        instance = null;
    }

    public void AddIntegral(Action _CallBack = null)
    {
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        m_storageModel.Load(GoodsFactory.Types.TFire_ActiveCoolSummer.ToString());
        // The stored value is read, but the next step overwrites it with the item count, so the
        // record ends up holding that count rather than a running sum.
        ObscuredInt _value = m_storageModel.GetValue();

        // 获取积分
        _value = (int)ItemMgr.Instance.GetItemNum(2035);
        // Saved as a string; UploadIntegral parses it back with int.Parse.
        m_storageModel.SaveValue = _value.ToString();
        m_storageModel.Save();

        // 上传排名 开启状态 
        if (IsOpen() && !UserMgr.Instance.IsNewUser())
        {
            // The record is saved either way. _CallBack only runs after a successful upload, so
            // when the event is closed or the user is new the caller gets no callback.
            UploadIntegral(() =>
            {
                // 回调
                if (_CallBack != null)
                    _CallBack.Invoke();
            });
        }

    }

    /// <summary>
    /// 获取排行是否开启
    /// </summary>
    /// <returns></returns>
    public bool IsOpen()
    {
        // True whenever OperateCenter returns a running cool summer entry; no time window is
        // checked here.
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        if (_activeInfo != null)
        {
            return true;
        }
        return false;
    }

    public GoodsFactory.GoodsStandard GetDrop()
    {
        // Reads the five type/id/num slot groups of drop entry 130000 into a five-element array.
        DropConfig _dropConfig = DataCenter.Instance.DropConfigDB[130000];

        GoodsFactory.GoodsStandard[] _goods = new GoodsFactory.GoodsStandard[5];

        for (int i = 0; i < 5; i++)
        {
            if (i == 0)
            {
                _goods[i].GoodsType = (GoodsFactory.Types)_dropConfig.type1;
                _goods[i].GoodsID = _dropConfig.id1;
                _goods[i].Number = _dropConfig.num1;
            }
            else if (i == 1)
            {
                _goods[i].GoodsType = (GoodsFactory.Types)_dropConfig.type2;
                _goods[i].GoodsID = _dropConfig.id2;
                _goods[i].Number = _dropConfig.num2;
            }
            else if (i == 2)
            {
                _goods[i].GoodsType = (GoodsFactory.Types)_dropConfig.type3;
                _goods[i].GoodsID = _dropConfig.id3;
                _goods[i].Number = _dropConfig.num3;
            }
            else if (i == 3)
            {
                _goods[i].GoodsType = (GoodsFactory.Types)_dropConfig.type4;
                _goods[i].GoodsID = _dropConfig.id4;
                _goods[i].Number = _dropConfig.num4;
            }
            else if (i == 4)
            {
                _goods[i].GoodsType = (GoodsFactory.Types)_dropConfig.type5;
                _goods[i].GoodsID = _dropConfig.id5;
                _goods[i].Number = _dropConfig.num5;
            }
        }
        // Unity's integer Random.Range excludes its upper bound, so the index is 0 to 4. Each slot
        // is equally likely whatever its Number; a slot with num 0 is still chosen one time in
        // five.
        GoodsFactory.GoodsStandard result = _goods[UnityEngine.Random.Range(0, 5)];

        return result;
    }

    public List<GoodsFactory.GoodsStandard> GetGoodsInfoList()
    {
        List<GoodsFactory.GoodsStandard> result = new List<GoodsFactory.GoodsStandard>();
        // Returns an empty list until a reward response has been cached by OnGetActiveReward.
        if (m_GoodsInfoList != null)
        {
            GoodsFactory.GoodsStandard _goodstandard = new GoodsFactory.GoodsStandard();
            for (int i = 0; i < m_GoodsInfoList.Count; i++)
            {
                _goodstandard = new GoodsFactory.GoodsStandard();
                _goodstandard.GoodsID = m_GoodsInfoList[i].goods_id;
                _goodstandard.GoodsType = (GoodsFactory.Types)m_GoodsInfoList[i].goods_type;
                _goodstandard.Number = m_GoodsInfoList[i].goods_num;
                result.Add(_goodstandard);
            }
            return result;
        }
        return new List<GoodsFactory.GoodsStandard>();
    }
    /// <summary>
    /// 是否开启领取
    /// </summary>
    /// <returns></returns>
    public bool IsGetPhase()
    {
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        CSGetActiveInfoRes _activeInfoData = Instance.m_ActiveInfo;
        // False until the event is running and GetActiveInfo has cached its response.
        if (_activeInfo == null || _activeInfoData == null)
            return false;
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        // Requires m_rankingInfo from GetMyRankList; the rank is read before any time checks.
        int _rank = Instance.m_rankingInfo.my_rank.rank;
        // 只有排行排行榜时间结束后才可领取
        bool _value = false;
        DateTime _endTime = UnGfx.ConvertIntDateTime(_activeInfoData.pvp_rank_info.end_time_stamp);
        DateTime _activeEndTime = UnGfx.ConvertIntDateTime(_activeInfo.end_timestamp);

        // Claiming is open only after the ranking period ends and before the event ends, for ranks
        // 1 to 999, and while the local record is not marked received. Example: the ranking closed
        // two days ago and the event ends in three; rank 37 qualifies, rank 1000 does not. If
        // server time was never fetched, m_curTime is DateTime.MinValue and the first comparison
        // fails.
        if (DateTime.Compare(Instance.m_curTime, _endTime) > 0 &&
            DateTime.Compare(Instance.m_curTime, _activeEndTime) < 0 && _rank > 0 && _rank < 1000 && !m_storageModel.IsReceive())
        {
            _value = true;
        }
        else
        {
            _value = false;
        }

        return _value;
    }

    /// <summary>
    /// 获取活动信息
    /// </summary>
    public void GetActiveInfo(Action _CallBack)
    {
        CallBack = _CallBack;
        CSGetActiveInfoReq req = new CSGetActiveInfoReq();
        req.active_type = (int)EnmActiveType.EnmActiveTypeCoolSummer;
        // Unlike the other requests, the handler is passed straight to SendMsg instead of being
        // registered as a listener.
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, req, ReceiveActiveInfo, false, 5f);
    }

    private void ReceiveActiveInfo(Net.Message msg)
    {
        if (msg != null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            // On any failure nothing is cached, no tip is shown and the callback is not run.
            if (res != null && res.RetCode == (int)EnmRetCode.EnmRetCode_SUCCEED)
            {
                m_ActiveInfo = res;
                CallBack.Invoke();
            }
        }
    }
    /// <summary>
    /// 获取服务器时间
    /// </summary>
    public void GetServerTime(Action _CallBack)
    {
        CallBack = _CallBack;
        // The listener is registered before sending. OnGetSeverTime removes it after any response,
        // successful or not.
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetSeverTime);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq(), false);
    }
    /// <summary>
    /// 获得服务器时间回調
    /// </summary>
    /// <param name="msg"></param>
    public void OnGetSeverTime(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null && res.RetCode == (int)EnmRetCode.EnmRetCode_SUCCEED)
            {
                // Cached for IsGetPhase and for the countdown in ActiveCoolSummerMode.OnTime.
                m_curTime = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);
                CallBack.Invoke();
            }
            else if (res != null)
            {
                // A failure shows the server's return code as a tip; the callback is skipped.
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetSeverTime);
    }
    /// <summary>
    /// 获取排名相关信息
    /// </summary>
    public void GetMyRankList(Action _CallBack)
    {
        CallBack = _CallBack;
        CSQueryRankReq _req = new CSQueryRankReq();
        _req.rank_type = (byte)EnmRankType.EnmRankTypeActive;
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        // With no running event this returns before any listener or request, so the callback never
        // fires even though CallBack was already replaced.
        if (_activeInfo == null)
            return;
        _req.rank_id = _activeInfo.id;
        // Asks for positions 1 through 50 of the active-type ranking; the response also carries
        // the caller's own rank.
        _req.start = 1;
        _req.end = 50;
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_RANK_RES, OnGetMyRankList);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_RANK_REQ, _req, false);
    }
    public void OnGetMyRankList(Message msg)
    {
        if (msg != null)
        {
            CSQueryRankRes res = msg.Body<CSQueryRankRes>();
            // Any parsed response is cached and the callback invoked; RetCode is not checked here.
            if (res != null)
            {
                m_rankingInfo = res;
                CallBack.Invoke();
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_RANK_RES, OnGetMyRankList);
    }
    /// <summary>
    /// 上传积分
    /// </summary>
    private void UploadIntegral(Action _CallBack)
    {
        // Private; reached only from AddIntegral, after it has saved the score.
        CallBack = _CallBack;
        CSUploadScoreReq _req = new CSUploadScoreReq();
        _req.rank_type = (byte)EnmRankType.EnmRankTypeActive;
        m_storageModel = LocalStorageMgr.Instance.GetLocalData<StorageCoolSummerRecordModel>(GoodsFactory.Types.TFire_ActiveCoolSummer);
        m_storageModel.Load(GoodsFactory.Types.TFire_ActiveCoolSummer.ToString());
        // int.Parse needs the saved string to be a number; AddIntegral always writes an int's
        // string form.
        _req.score = int.Parse(m_storageModel.SaveValue);
        HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
        HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_SCORE_REQ, _req, false);
    }
    public void OnUploadIntegral(Message msg)
    {
        if (msg != null)
        {
            CSUploadScoreRes res = msg.Body<CSUploadScoreRes>();
            if (res != null && res.RetCode == (int)EnmRetCode.EnmRetCode_SUCCEED)
            {
                // On failure the callback is silently dropped and no tip is shown.
                CallBack.Invoke();
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_SCORE_RES, OnUploadIntegral);
    }
    /// <summary>
    /// 获取活动奖励
    /// </summary>
    public void GetActiveReward(Action _CallBack)
    {
        CallBack = _CallBack;
        CSGetActiveRewardReq _req = new CSGetActiveRewardReq();
        _req.active_type = (byte)EnmActiveType.EnmActiveTypeCoolSummer;
        CSGetActiveCenterRes.ActiveInfo _activeInfo = OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveTypeCoolSummer);
        // Same early return as GetMyRankList: no running event means no request and no callback.
        if (_activeInfo == null)
            return;
        _req.active_id = _activeInfo.id;
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetActiveReward);
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_REWARD_REQ, _req, false);
    }

    public void OnGetActiveReward(Message _msg)
    {
        if (_msg != null)
        {
            CSGetActiveRewardRes res = _msg.Body<CSGetActiveRewardRes>();
            if (res != null && res.RetCode == (int)EnmRetCode.EnmRetCode_SUCCEED)
            {
                // Kept for GetGoodsInfoList, which ActiveIntegralRankMgr reads in its reward
                // callback.
                m_GoodsInfoList = res.reward_list;
                CallBack.Invoke();
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetActiveReward);
    }
}
