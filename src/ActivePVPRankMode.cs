/*
 * Drives the PVP ranking activity panel. Show stores the server's activity data, then either
 * reuses the window or loads the prefab. The load callback wires the button and network listeners,
 * fetches two local storage models and calls RefreshUI. RefreshUI writes the remaining time, then
 * the season rules, dates and reward tiers; once the season has ended while the activity is still
 * running, it asks the server for the player's final rank and later shows the result and, for
 * prize ranks, a phone upload button. The jump button starts a request chain that ends by opening
 * the PVP screen, and Close undoes the listeners while Hide only deactivates the window.
 */
using UnityEngine;

public class ActivePVPRankMode : IActiveMode
{
    /// <summary>
    /// Last data passed to Show; OnLoadPVPInfo reads it once the prefab has loaded, and
    /// OnClickCommit takes active_type from it.
    /// </summary>
    private rallario.CSGetActiveInfoRes activeData;
    private UIPVPActiveInfo pvpWindow;
    /// <summary>
    /// Season being shown, taken from activeData.pvp_rank_info in Show; supplies the rules, season
    /// dates, reward tiers and the rank_id used for the local participation lookup.
    /// </summary>
    private rallario.PvpRankActiveInfo curPVPInfo;

    private StorageLevelRewardActionModel activeModel; // 领取游戏内活动奖励记录
    /// <summary>
    /// Local store keyed by activity id and a sub-key; this class only uses sub-key 0, where State
    /// 2 marks that a phone number was uploaded.
    /// </summary>
    private StorageActiveRewardModel phoneState;
    /// <summary>
    /// Record at (current PVP activity id, 0), created with state 0 in RefreshUIContent before the
    /// reward request, so that OnGetLastActiveReward can read its State.
    /// </summary>
    private StorageActiveRewardData phoneData;
    /// <summary>
    /// Final rank from the last successful reward response; reused in the result labels and in the
    /// text sent with the phone upload.
    /// </summary>
    private int rankNum;

    /// <summary>
    /// Does nothing unless the window was loaded; listeners are removed before the window is closed
    /// because RemoveListener reaches the buttons through pvpWindow.
    /// </summary>
    public void Close()
    {
        if (pvpWindow != null)
        {
            phoneState = null;
            phoneData = null;
            activeModel = null;
            RemoveListener();
            pvpWindow.Close();
            pvpWindow = null;
        }
    }

    /// <summary>
    /// Keeps the window, listeners and storage models so a later Show only reactivates and
    /// refreshes; it expects the window to exist already.
    /// </summary>
    public void Hide()
    {
        pvpWindow.gameObject.SetActive(false);
        activeData = null;
    }

    /// <summary>
    /// Remaining time is the activity end minus the current server timestamp; days and hours are
    /// each padded with D2, so 3 days and 7 hours become 03天07时. With no running PVP rank activity
    /// the label is blanked. The activeData argument is not read here.
    /// </summary>
    public void RefreshUI(rallario.CSGetActiveInfoRes activeData)
    {
        var destTime = OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank );
        if (destTime != null)
        {
            var sb = LuaInterface.StringBuilderCache.Acquire(256);
            sb.Append("活动剩余时间: ").Append(UnGfx.ConvertToDay(destTime.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2")).Append("天")
                .Append(UnGfx.ConvertToHours(destTime.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2")).Append("时");
            pvpWindow.lblTime.text = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        }
        else
        {
            pvpWindow.lblTime.text = string.Empty;
        }

        RefreshUIContent();
    }

    /// <summary>
    /// Rebuilds the rule text and the season view. The season block shows only when HallSys holds
    /// PVP activity info; otherwise the tip is shown and the reward list hidden.
    /// </summary>
    void RefreshUIContent()
    {
        pvpWindow.txtList.Clear();
        pvpWindow.txtList.Add(curPVPInfo.rule);

        if (HallSys.Instance.pvpActiveInfo != null)
        {
            var sb = LuaInterface.StringBuilderCache.Acquire(256);
            // Season bounds are server timestamps converted to dates, formatted yyyy/MM/dd and
            // joined by a dash.
            sb.Append(UnGfx.ConvertIntDateTime(curPVPInfo.start_time_stamp).ToString("yyyy/MM/dd"));
            sb.Append("-");
            sb.Append(UnGfx.ConvertIntDateTime(curPVPInfo.end_time_stamp).ToString("yyyy/MM/dd"));
            sb.Append("赛季");

            pvpWindow.lblActiveTime.text = sb.ToString();

            pvpWindow.lblTip.SetActive(false);
            pvpWindow.scrollView.gameObject.SetActive(true);
            pvpWindow.RefreshUI(curPVPInfo.reward_info);

            var pvpRankActive = OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank );
            // Result mode: the season has ended (now at or past its end) but the PVP rank activity
            // itself is still running (now at or before its end). Example: season ends at 1000 and
            // activity at 2000, so now 1500 enters this branch while 900 or 2100 does not.
            if (OperateCenter.Instance.curTimeStamp >= curPVPInfo.end_time_stamp && pvpRankActive != null && OperateCenter.Instance.curTimeStamp <= pvpRankActive.end_timestamp)
            {
                pvpWindow.btnTurn.SetActive(false);
                pvpWindow.lblRank.gameObject.SetActive(true);
                // No local record for this season's rank_id means the player never took part, so
                // no server request is made.
                var getData = activeModel.GetLocalData( curPVPInfo.rank_id );
                if (getData == null)
                {
                    pvpWindow.lblRank.text = "参与活动的赛季并没有您的参赛纪录，下个活动赛季请积极参与！";
                }
                else
                {
                    // Ensures the phone-upload record exists with state 0 before the reward
                    // request, so the response handler finds phoneData to read.
                    phoneData = phoneState.GetLocalData( OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank ).id, 0 );
                    if (phoneData == null)
                    {
                        phoneState.SetLocalData( OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank ).id, 0, 0 );
                        phoneData = phoneState.GetLocalData( OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank ).id, 0 );
                    }
                    // The answer arrives in OnGetLastActiveReward through the listener added in
                    // AddListener; active_id comes from the stored participation record, not from
                    // the season.
                    var req = new rallario.CSGetActiveRewardReq();
                    req.active_type = 2;
                    req.active_id = (int)getData.ID;
                    Net.HttpHelper.HH.SendMsg( rallario.CSCmdType.CS_GET_ACTIVE_REWARD_REQ, req );
                }
            }
        }
        else
        {
            pvpWindow.lblActiveTime.text = string.Empty;
            pvpWindow.lblTip.SetActive(true);
            pvpWindow.scrollView.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// curPVPInfo is set before either branch so both the immediate refresh and the deferred load
    /// callback see this season.
    /// </summary>
    public void Show(rallario.CSGetActiveInfoRes activeData)
    {
        this.activeData = activeData;
        curPVPInfo = activeData.pvp_rank_info;
        if (pvpWindow != null)
        {
            pvpWindow.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/ActivePVPInfo", OnLoadPVPInfo);
        }
    }

    /// <summary>
    /// Runs after the asynchronous prefab load; listeners and storage models are set up here, once
    /// per loaded window, before the first refresh.
    /// </summary>
    private void OnLoadPVPInfo(UIBase obj)
    {
        pvpWindow = obj as UIPVPActiveInfo;
        AddListener();
        activeModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel>( GoodsFactory.Types.TFire_LevelRewardAction );
        phoneState = LocalStorageMgr.Instance.GetLocalData<StorageActiveRewardModel>( GoodsFactory.Types.TFire_ActiveRewardState );
        RefreshUI(activeData);
    }

    /// <summary>
    /// Buttons and four network responses stay bound for the window's lifetime and RemoveListener
    /// unbinds the same set; rank-board and phone-upload responses are bound per request elsewhere.
    /// </summary>
    private void AddListener()
    {
        UIEventListener.Get(pvpWindow.btnTurn).onClick += TurnPVP;
        UIEventListener.Get(pvpWindow.btnPhone).onClick += UpLoadPhone;
        Net.HttpHelper.HH.AddListener( rallario.CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack );
        //获取活动
        Net.HttpHelper.HH.AddListener( rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive );
        Net.HttpHelper.HH.AddListener( rallario.CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes );
        Net.HttpHelper.HH.AddListener( rallario.CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetLastActiveReward );
    }

    private void RemoveListener()
    {
        UIEventListener.Get(pvpWindow.btnTurn).onClick -= TurnPVP;
        UIEventListener.Get(pvpWindow.btnPhone).onClick -= UpLoadPhone;
        Net.HttpHelper.HH.RemoveListener( rallario.CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack );
        //获取活动
        Net.HttpHelper.HH.RemoveListener( rallario.CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive );
        Net.HttpHelper.HH.RemoveListener( rallario.CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes );
        Net.HttpHelper.HH.RemoveListener( rallario.CSCmdType.CS_GET_ACTIVE_REWARD_RES, OnGetLastActiveReward );
    }

    /// <summary>
    /// Ignores replies while the window is inactive. The highest prize rank is the end_num of the
    /// last reward tier, so reward_info needs at least one tier. Ranks 1 to that value win a prize
    /// and show either the uploaded message or the upload button depending on phoneData.State; rank
    /// 0 means no record; any other value gets the try-again message. Example: tiers ending at 10
    /// make rank 3 a prize and rank 25 a try-again. Failures go to the network tip.
    /// </summary>
    void OnGetLastActiveReward(Net.Message msg)
    {
        if (msg == null || !pvpWindow.gameObject.activeInHierarchy) return;

        var res = msg.Body<rallario.CSGetActiveRewardRes>();
        if (res != null)
        {
            if (res.RetCode == (int)rallario.EnmStatusCode.SUCCESS)
            {
                rankNum = res.rank_num;
                var maxNum = curPVPInfo.reward_info[curPVPInfo.reward_info.Count - 1].end_num;

                if (res.rank_num <= maxNum && res.rank_num > 0)
                {
                    if (phoneData.State == 2)
                    {
                        pvpWindow.lblRank.text = string.Format("恭喜您获得最终排名第{0}名，手机号码已成功上传！", rankNum);
                        pvpWindow.btnPhone.SetActive( false );
                    }
                    else
                    {
                        pvpWindow.lblRank.text = string.Format("恭喜您获得最终排名第{0}名，请您填写领奖的手机号码！", rankNum);
                        pvpWindow.btnPhone.SetActive( true );
                    }
                }
                else if (res.rank_num == 0)
                {
                    pvpWindow.lblRank.text = "参与活动的赛季并没有您的参赛纪录，下个活动赛季请积极参与！";
                }
                else
                {
                    pvpWindow.lblRank.text = string.Format("恭喜您获得最终排名第{0}名，请下次比赛再接再厉！", rankNum);
                }
            }
            else
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    /// <summary>
    /// 跳转进入PVP
    /// </summary>
    /// <param name="go"></param>
    private void TurnPVP(GameObject go)
    {
        //检测是否解锁
        if (LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type))
        {
            // When unlocked, a new user first gets a random-name request whose reply opens the
            // rename window; other users start the chain of activity info, my rank and the rank
            // board that ends by opening the PVP screen.
            if (UserMgr.Instance.IsNewUser())
            {
                Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_RAND_NAME_REQ,new rallario.CSRandNameReq{Sex = 1});
            }
            else
            {
                rallario.CSGetActiveInfoReq req = new rallario.CSGetActiveInfoReq();
                req.active_type = (int)rallario.EnmActiveType.EnmActiveTypePvpRank; // pvp活动状态
                Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_GET_ACTIVEINFO_REQ, req);
            }
        }
        else
        {
            TipMgr.Instance.setTipInfo("PVP模式尚未解锁");
        }
    }

    /// <summary>
    /// 随机昵称返回
    /// </summary>
    /// <param name="msg"></param>
    private void OnRandNameCallBack(Net.Message msg)
    {
        // Only a successful reply opens the change-name popup, prefilled with the server's
        // suggested name; failures are silent.
        if (msg != null)
        {
            var response = msg.Body<rallario.CSRandNameRes>();
            if (response != null && response.RetCode == (int)rallario.EnmStatusCode.SUCCESS)
            {
                POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, response.Name);
            }
        }
    }

    //获取pvp活动
    void ReceivePVPActive(Net.Message msg)
    {
        if (msg != null)
        {
            var res = msg.Body<rallario.CSGetActiveInfoRes>();
            if (res != null && res.RetCode == (int)rallario.EnmStatusCode.SUCCESS)
            {
                // Only the PVP rank type continues the chain: the season is stored in HallSys,
                // which RefreshUIContent checks, and the player's rank is queried for both the PVP
                // and W3 ranking types.
                switch (res.active_type)
                {
                    case (int)rallario.EnmActiveType.EnmActiveTypePvpRank:
                        HallSys.Instance.SetPVPActiveInfo(res.pvp_rank_info);
                        var req = new rallario.CSQueryMyRankReq();
                        req.rank_type.Add((int) rallario.RankType.RandPvp);
                        req.rank_type.Add((int)rallario.RankType.RandW3);
                        Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_QUERY_MYRANK_REQ,req);
                        break;
                }
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }

    //获取我的排名
    private void OnQueryMyRankRes(Net.Message msg)
    {
        if (msg != null)
        {
            var res = msg.Body<rallario.CSQueryMyRankRes>();
            if (res != null && res.RetCode == (int)rallario.EnmStatusCode.SUCCESS)
            {
                MatchDataMgr.Instance.SetNetData(res.my_rank_info);

                // The rank-board listener is added per reply here and removed by OnQueryRankRes
                // itself after any reply, so it lives for one response.
                Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);

                var req = new rallario.CSQueryRankReq();
                req.rank_type = (int) rallario.RankType.RandPvp;
                // Requests positions 1 to 100 of the PVP board.
                req.start = 1;
                req.end = 100;
                Net.HttpHelper.HH.SendMsg(rallario.CSCmdType.CS_QUERY_RANK_REQ,req);
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
    }
    //获取
    private void OnQueryRankRes(Net.Message msg)
    {
        if (msg != null)
        {
            var res = msg.Body<rallario.CSQueryRankRes>();
            // Replies for another rank type, or failed ones, are dropped without a tip, but the
            // listener is still removed below.
            if (res != null && res.RetCode == (int)rallario.EnmStatusCode.SUCCESS && res.rank_type == (int) rallario.RankType.RandPvp)
            {
                MatchDataMgr.Instance.ServerTime = msg.Head.timestamp;
                MatchDataMgr.Instance.SetNetBoard(res);
                MatchDataMgr.Instance.SetMatchType(MatchDataMgr.MatchType.PVP);
                // Opens the PVP screen, passing the active window's CloseSelf as the callback.
                UIPVPMgr.Instance.LoadUI(UIActiveMgr.Instance.CloseSelf, UIPVPMgr.UIPVPType.PVP);
            }
        }
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_QUERY_RANK_RES, OnQueryRankRes);
    }

    /// <summary>
    /// 领取奖励
    /// </summary>
    private void UpLoadPhone(GameObject go)
    {
        // Opens the phone and address form; OnClickCommit receives the entered values.
        UIActiveMgr.Instance.UploadPhone( "领取奖励", OnClickCommit, null );
    }

    private void OnClickCommit(string phoneNumber, string address)
    {
        // The listener is added per submission and removed in OnUploadPhoneCallback after any
        // reply.
        Net.HttpHelper.HH.AddListener( rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback );

        var req = new rallario.CSUploadUserPhoneReq();
        req.phone_num = phoneNumber;
        req.address = address;
        req.active_type = activeData.active_type;
        req.active_id = OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank ).id;
        // The reward text carries the rank stored by OnGetLastActiveReward.
        req.reward_info = "PVP排名：" + rankNum;

        Net.HttpHelper.HH.SendMsg( rallario.CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req );
    }

    private void OnUploadPhoneCallback(Net.Message msg)
    {
        if (msg != null)
        {
            var res = msg.Body<rallario.CSUploadUserPhoneRes>();
            if (res != null)
            {
                if (res.RetCode == (int)rallario.EnmStatusCode.SUCCESS)
                {
                    TipMgr.Instance.setTipInfo("上传成功");
                    // State 2 at sub-key 0 is what OnGetLastActiveReward checks, so later openings
                    // show the uploaded message and hide the button.
                    phoneState.SetLocalData( OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypePvpRank ).id, 0, 2);
                    pvpWindow.lblRank.text = string.Format("恭喜您获得最终排名第{0}名，手机号码已成功上传！", rankNum);
                    pvpWindow.btnPhone.SetActive( false );
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        // Runs on every reply, including null or failed ones.
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
    }
}
