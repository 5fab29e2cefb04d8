/*
 * Runs a level-reward activity and two phone-number upload boxes from one lazily created
 * singleton. Server activity info arrives in OnQueryActionReBack, which rebuilds a single
 * LevelRewardEntry grouped by action type in Alist. Normal-level victories then push the cleared
 * level ID into those entries, and each entry persists its own state through the storage model.
 * Opening the activity panel registers the HTTP handlers for the draw and phone-upload responses,
 * and CloseSelf unregisters them, so the two calls must stay paired. The upload boxes share
 * context fields that are set when a box opens and read later, when its request is sent.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Text.RegularExpressions;
using System.Text;


public class LevelRewardActionMgr
{
    public static LevelRewardActionMgr _Instance;
    /// <summary>
    /// Keyed by package ID; OnQueryActionReBack clears it and adds at most one entry, and no other
    /// code here reads it.
    /// </summary>
    private Dictionary<int, LevelRewardEntry> datas = new Dictionary<int, LevelRewardEntry> ();
    public static UILevelRewardAction uiLevelRewardAction = null;
    /// <summary>
    /// True from LoadUI until CloseSelf; while it is set, further LoadUI calls skip loading a
    /// second panel.
    /// </summary>
    private bool isExist = false;
    private StorageLevelRewardActionModel storageLevelRewardActionModel;
    /// <summary>
    /// Outer key is the entry's action type as an int, inner key is the entry ID; entries are built
    /// with action type 1, which is the mission type On_Battle_Victory passes.
    /// </summary>
    private Dictionary<int, Dictionary<int, LevelRewardEntry>> Alist = new Dictionary<int, Dictionary<int, LevelRewardEntry>> ();
    /// <summary>
    /// The storage model is loaded here because every LevelRewardEntry built later reads and writes
    /// its state through it.
    /// </summary>
    public LevelRewardActionMgr ()
    {
        AddListEner ();
        storageLevelRewardActionModel = LocalStorageMgr.Instance.GetLocalData<StorageLevelRewardActionModel> (GoodsFactory.Types.TFire_LevelRewardAction);
    }

    public static LevelRewardActionMgr Instance {
        get {
            if (_Instance == null) {
                _Instance = new LevelRewardActionMgr ();
            }
            return _Instance;
        }
    }

    public void Init ()
    {
    }

    public void Dispose ()
    {
        RemoveListener ();
    }

    public void AddListEner ()
    {
        Messenger.AddListener<LevelType, int> ("MSG_BATTLE_VICTORY", On_Battle_Victory);
    }
    /// <summary>
    /// Registered in LoadUIFinish and removed in CloseSelf; the upload boxes below also listen for
    /// CS_UPLOAD_USER_PHONE_RES with their own handlers.
    /// </summary>
    public void AddHttpListener ()
    {
        Net.HttpHelper.HH.AddListener (rallario.CSCmdType.CS_PACKAGE_LUCK_DRAW_RES, OnQueryExchangeRes);
        Net.HttpHelper.HH.AddListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnQueryGetRewardRes);
    }
    public void RemoveHttpListener ()
    {
        Net.HttpHelper.HH.RemoveListener (rallario.CSCmdType.CS_PACKAGE_LUCK_DRAW_RES, OnQueryExchangeRes);
        Net.HttpHelper.HH.RemoveListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnQueryGetRewardRes);
    }
    public void RemoveListener ()
    {
        Messenger.RemoveListener<LevelType, int> ("MSG_BATTLE_VICTORY", On_Battle_Victory);
    }
    /// <summary>
    /// Only normal levels count; mission type 1 matches the action type given to entries in
    /// OnQueryActionReBack.
    /// </summary>
    public void On_Battle_Victory (LevelType type, int curLevelID)
    {
        if (type == LevelType.Level_Normal_Type) {
            SetMissionTypeDate (1, curLevelID);
        }
    }
    /// <summary>
    /// An unknown mission type is ignored; otherwise every entry of that type gets the value and
    /// decides for itself whether it is now finished.
    /// </summary>
    public void SetMissionTypeDate (int MissionType, int value)
    {
        if (Alist.ContainsKey (MissionType)) {
            Dictionary<int, LevelRewardEntry> list = Alist [MissionType];
            if (list != null) {
                Dictionary<int, LevelRewardEntry>.Enumerator ek = list.GetEnumerator ();
                while (ek.MoveNext ()) {
                    ek.Current.Value.SetActionCompeleteValue (value);
                }
            }
        }
    }
    /// <summary>
    /// Returns the state of the last entry enumerated, or Close when the type has no entries; with
    /// the single entry OnQueryActionReBack builds, that is its state, re-read from storage and
    /// possibly persisted as Finish.
    /// </summary>
    public ActionState getActionTypeState (ActionType type)
    {
        ActionState state = ActionState.Close;
        if (Alist.ContainsKey ((int)type)) {
            Dictionary<int,LevelRewardEntry> list = Alist [(int)type];
            for (Dictionary<int, LevelRewardEntry>.Enumerator it = list.GetEnumerator (); it.MoveNext ();) {
                state = it.Current.Value.GetActionState ();
            }
        }

        return state;
    }
    /// <summary>
    /// Applies the state to every entry of the type; SetActionState runs before SetRewardID, so the
    /// last stored record carries both the new state and the reward. A RewardID of 0 skips the
    /// reward write.
    /// </summary>
    public void SetActionTypeState (ActionType type, ActionState state, int RewardID = 0, GoodsFactory.Types goodType = GoodsFactory.Types.TFire_TrueItem)
    {
        if (Alist.ContainsKey ((int)type)) {
            Dictionary<int,LevelRewardEntry> list = Alist [(int)type];
            Dictionary<int, LevelRewardEntry>.Enumerator it = list.GetEnumerator ();
            while (it.MoveNext ()) {
                it.Current.Value.SetActionState (state);
                if (RewardID != 0) {
                    it.Current.Value.SetRewardID (RewardID, goodType);
                }
            }
        }
    }
    /// <summary>
    /// Returns null for an absent type, so callers must handle that.
    /// </summary>
    public Dictionary<int, LevelRewardEntry> GetActionTypyEntry (ActionType type)
    {
        if (Alist != null && Alist.ContainsKey ((int)type)) {
            return Alist [(int)type];
        }
        return null;
    }
    public ActionType actionType;
    /// <summary>
    /// actionType is updated even when the panel is already open, so handlers running later see the
    /// latest type.
    /// </summary>
    public void LoadUI (ActionType type)
    {
        actionType = type;
        if (isExist == true) {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI ("UI/Prefab/LevelAction", LoadUIFinish);
    }

    /// <summary>
    /// The HTTP handlers are registered here, once the panel exists, because their callbacks call
    /// methods on uiLevelRewardAction.
    /// </summary>
    public void LoadUIFinish (UIBase uiBase)
    {
        uiLevelRewardAction = uiBase as UILevelRewardAction;
        AddHttpListener ();
        // Any other action type opens the panel straight at the GetReward step.
        if (actionType == ActionType.LevelAction) {
            ActionState state = getActionTypeState (ActionType.LevelAction);
            uiLevelRewardAction.InitUI (state);
        } else {
            uiLevelRewardAction.InitUI (ActionState.GetReward);
        }


        UIEventListener.Get (uiLevelRewardAction.LuckyDrawClose).onClick = this.ReturnMain;
        UIEventListener.Get (uiLevelRewardAction.GetRewardClose).onClick = this.ReturnMain;
        UIEventListener.Get (uiLevelRewardAction.ExchangeClose).onClick = this.ReturnMain;

        uiLevelRewardAction.SetClickLuckyDrawAction (ClickLuckyDraw);
        uiLevelRewardAction.SetClickGetRewardAction (ClickGetReward);
        uiLevelRewardAction.SetClickExchangeAction (ClickExchange);

        GuideMgr.Instance.FinishInstruction ();
    }
    public void ClickLuckyDraw ()
    {
        OnQueryExchange ();
    }
    /// <summary>
    /// goodInfor is only set by OnQueryExchangeRes, so before a draw this does nothing.
    /// </summary>
    public void ClickGetReward ()
    {
        if (goodInfor != null) {
            // goods_type 10 goes to the commit step in the panel; any other type is granted
            // locally, the menu entry is hidden, and the activity is closed with the reward
            // stored.
            if (goodInfor.goods_type == 10) {
                uiLevelRewardAction.SetConmmit ();
            } else {
                GoodsFactory.GoodsStandard standard = new GoodsFactory.GoodsStandard {
                    GoodsID = goodInfor.goods_id,
                    GoodsType = (GoodsFactory.Types)goodInfor.goods_type,
                    Number = goodInfor.goods_num
                };
                GoodsFactory.AddGoods (standard);
                UIMainMenu mainMenu = HallSys.Instance.GetUIMainMenu ();
                if (mainMenu != null) {
                    mainMenu.HidelevelAction ();
                }
                SetActionTypeState (ActionType.LevelAction, ActionState.Close, goodInfor.goods_id, (GoodsFactory.Types)goodInfor.goods_type);
                CloseSelf ();
            }
        }
    }

    /// <summary>
    /// Only the length is checked here, exactly 11 characters with no digit test. One upload is
    /// sent per LevelAction entry, using active type 3, total spend as consumer info and the stored
    /// reward ID; OnQueryGetRewardRes handles the reply.
    /// </summary>
    public void ClickExchange ()
    {
        string phone = uiLevelRewardAction.Input.value;
        if (phone.Length != 11) {
            TipMgr.Instance.setTipInfo ("请输入合法的手机号!");
            return;
        }
        if (actionType == ActionType.LevelAction) {
            Dictionary<int,LevelRewardEntry> list = GetActionTypyEntry (ActionType.LevelAction);
            Dictionary<int, LevelRewardEntry>.Enumerator it = list.GetEnumerator ();
            while (it.MoveNext ()) {
                OnQueryGetReward (phone, 3, it.Current.Value.id, CurrencyMgr.Instance.TotalCostRMB.ToString (), it.Current.Value.RewardID.ToString ());

            }
        }
    }

    /// <summary>
    /// Resetting isExist lets LoadUI open the panel again; the HTTP handlers are removed first so
    /// replies arriving after close are not handled.
    /// </summary>
    private void CloseSelf ()
    {
        RemoveHttpListener ();
        if (uiLevelRewardAction!=null) {
            uiLevelRewardAction.Close ();
            uiLevelRewardAction = null;
        }
        isExist = false;
        GuideMgr.Instance.DoInstruction ();
    }

    #region 1.玩法主逻辑
    public void ReturnMain (GameObject go)
    {
        CloseSelf ();
        HallSys.Instance.ShowMainUI (true);
    }
    #endregion

    #region 2.玩法数据初始化及更新
    public bool isConnect = false;
    public rallario.PackgeActiveInfo infor;
    /// <summary>
    /// Only infor.state 2 is accepted. Both maps are cleared first, so a repeated reply replaces
    /// the entry instead of failing on a duplicate key. If the new entry is already Close, the maps
    /// stay empty and isConnect keeps its old value.
    /// </summary>
    public void OnQueryActionReBack (Net.Message msg)
    {
        if (msg != null) {
            var rsp = msg.Body<rallario.CSGetActiveInfoRes> ();
            infor = rsp.packge_active;
            if (infor != null && infor.state == 2) {
                datas.Clear ();
                Alist.Clear ();
                LevelRewardEntry entry = new LevelRewardEntry (infor.packge_id, infor, 1, storageLevelRewardActionModel);
                if (entry.state == ActionState.Close) {
                    return;
                }
                isConnect = true;
                datas.Add (infor.packge_id, entry);
                int key = (int)entry.actionType;
                if (Alist.ContainsKey (key)) {
                    Dictionary<int, LevelRewardEntry> list = Alist [key];
                    list.Add (entry.id, entry);
                } else {
                    Dictionary<int, LevelRewardEntry> list = new Dictionary<int, LevelRewardEntry> ();
                    list.Add (entry.id, entry);
                    Alist.Add (key, list);
                }
            }
        }
    }
    public rallario.PackgeActiveInfo GetPackageActiveInfor ()
    {
        return infor;
    }
    #endregion
    #region 3.玩法领奖逻辑
    public rallario.GoodsInfo goodInfor;
    private void OnQueryExchange ()
    {
        rallario.CSPackageLuckDrawReq req = new rallario.CSPackageLuckDrawReq ();
        Net.HttpHelper.HH.SendMsg (rallario.CSCmdType.CS_PACKAGE_LUCK_DRAW_REQ, req);
    }
    /// <summary>
    /// Only the first reward decides the branch. For goods_type 10 the reward is stored with
    /// GetReward state and the panel stays open for the phone step. Otherwise every listed reward
    /// is granted, the panel closes, and the reward popup shows the same list.
    /// </summary>
    private void OnQueryExchangeRes (Net.Message msg)
    {
        if (msg != null) {
            rallario.CSPackageLuckDrawRes rsp = msg.Body<rallario.CSPackageLuckDrawRes> ();
            List<rallario.GoodsInfo> goodList = rsp.reward_list;
            goodInfor = goodList [0];
            if (goodInfor.goods_type == 10) {
                SetActionTypeState (ActionType.LevelAction, ActionState.GetReward, goodList [0].goods_id, (GoodsFactory.Types)goodList [0].goods_type);
                uiLevelRewardAction.SetAfterGetReward ();
            } else {
                isConnect = false;

                GoodsFactory.GoodsStandard[] standardList = new GoodsFactory.GoodsStandard[goodList.Count];
                for (int i = 0; i < goodList.Count; i++) {
                    GoodsFactory.GoodsStandard standard = new GoodsFactory.GoodsStandard {
                        GoodsID = goodList [i].goods_id,
                        GoodsType = (GoodsFactory.Types)goodList [i].goods_type,
                        Number = goodList [i].goods_num
                    };
                    standardList [i] = standard;
                    GoodsFactory.AddGoods (standard);

                }
                UIMainMenu mainMenu = HallSys.Instance.GetUIMainMenu ();
                if (mainMenu != null) {
                    mainMenu.HidelevelAction ();
                }
                SetActionTypeState (ActionType.LevelAction, ActionState.Close, goodInfor.goods_id, (GoodsFactory.Types)goodInfor.goods_type);
                CloseSelf ();
                UIRewardMgr.Instance.LoadUIByReward (standardList, null, false, string.Empty, UIRewardMgr.ShowState.Get);
            }
        } 
    }
    #endregion
    #region 4.提交奖励逻辑
    /// <summary>
    /// Requires at least 11 characters; ClickExchange already demands exactly 11 before calling
    /// this.
    /// </summary>
    private void OnQueryGetReward (string phone, int activeType, int ActiveId, string infor, string rewardIndfor)
    {
        if (phone.Length >= 11) {
            rallario.CSUploadUserPhoneReq req = new rallario.CSUploadUserPhoneReq ();
            req.phone_num = phone;
            req.active_type = activeType;
            req.active_id = ActiveId;
            req.consumer_info = infor;
            req.reward_info = rewardIndfor;
            Net.HttpHelper.HH.SendMsg (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req);
        } else {
            TipMgr.Instance.setTipInfo ("请输入正确的手机号码");
        }
    }
    /// <summary>
    /// Acts only while actionType is LevelAction. The state is set to Close with RewardID 0, so
    /// SetRewardID is skipped and the entries' stored reward is left as it was.
    /// </summary>
    private void OnQueryGetRewardRes (Net.Message msg)
    {
        if (msg != null) {
            if (actionType == ActionType.LevelAction) {
                UIMainMenu mainMenu = HallSys.Instance.GetUIMainMenu ();
                if (mainMenu != null) {
                    mainMenu.HidelevelAction ();
                }
                isConnect = false;
                SetActionTypeState (ActionType.LevelAction, ActionState.Close);
                TipMgr.Instance.setTipInfo ("提交成功!");
				// The statistics label uses curActiveType, which only the upload boxes below set.
				DataStatistics.StatisticsActivityButton(curActiveType + "_提交");
                CloseSelf ();
            }
        }
    }
    #endregion
    public rallario.GoodsInfo GetRewardGoodInfor ()
    {
        return goodInfor;
    }

    #region 上传信息通用框
    /// <summary>
    /// The fields below are shared by both upload boxes: uiUploadPhone, activeTitle, curActiveType
    /// and curActiveID are written by whichever box opened last.
    /// </summary>
    public delegate void GetSignAward ();

    public static event GetSignAward GetAwardSuc;
    private UIUploadPhone uiUploadPhone;
    private bool phoneExist = false;
    GoodsFactory.GoodsStandard curStandard = new GoodsFactory.GoodsStandard ();
    private int curActiveType;
    private int curActiveID;
    private string activeTitle;
    /// <summary>
    /// The context is stored before the guard, so a call while the box is open changes what the
    /// next commit sends without reloading the UI.
    /// </summary>
    public void LoadPhoneUI (GoodsFactory.GoodsStandard standard, int activeType, int activeId, string title)
    {
        curStandard = standard;
        curActiveType = activeType;
        curActiveID = activeId;
        activeTitle = title;
        if (phoneExist == true) {
            return;
        }
        phoneExist = true;
        UIManager.Instance.LoadUI ("UI/Prefab/UploadPhone", OnLoadSuccess);
    }
    /// <summary>
    /// The response listener added here is removed by either ClosePhone overload.
    /// </summary>
    private void OnLoadSuccess (UIBase obj)
    {
        uiUploadPhone = obj as UIUploadPhone;
        uiUploadPhone.lblTitle.text = activeTitle;
        UIHelper.AddClickCallbackSelf (uiUploadPhone.btnCommit.transform, UploadServer);
        UIHelper.AddClickCallbackSelf (uiUploadPhone.btnClose.transform, ClosePhone);
        Net.HttpHelper.HH.AddListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, UploadPhoneNumber);
    }

    private void ClosePhone (GameObject go)
    {
        if (uiUploadPhone != null) {
			uiUploadPhone.Close();
            uiUploadPhone = null;
        }

        phoneExist = false;
        Net.HttpHelper.HH.RemoveListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, UploadPhoneNumber);
    }
    /// <summary>
    /// Same cleanup as the click handler, for closing the box from code.
    /// </summary>
    public void ClosePhone(){
        if (uiUploadPhone != null) {
            uiUploadPhone.Close();
            uiUploadPhone = null;
        }

        phoneExist = false;
        Net.HttpHelper.HH.RemoveListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, UploadPhoneNumber);
    }

    private void UploadServer (GameObject go)
    {
        // Matches exactly 11 digits starting with 1: a 1 followed by ten digits passes, while ten
        // digits or a leading 2 fails.
        string pattern = @"^1\d{10}$";
        Regex regex = new Regex (pattern);
        bool isPhone = regex.IsMatch (uiUploadPhone.iptPhone.value);
        if (isPhone) {
            TipMgr.Instance.setTipInfo ("我们的系统会核验您提供的号码游戏记录，无记录号码将不能获得奖励，\n请确认号码的准确性。您的号码：" + uiUploadPhone.iptPhone.value, 18);
            // The request is built inside the Timer callback, so the phone and address are read
            // when it runs, not at click time. active_id is left unset when curActiveID is 0.
            Timer.Instance.Add (2.0f, 1, ()=>{
                rallario.CSUploadUserPhoneReq req = new rallario.CSUploadUserPhoneReq ();
                req.phone_num = uiUploadPhone.iptPhone.value;
                req.address = uiUploadPhone.iptAddress.value;
                req.active_type = curActiveType;
                if (curActiveID != 0) {
                    req.active_id = curActiveID;
                }
                req.reward_info = GoodsFactory.GetGoodsName (curStandard);
                Net.HttpHelper.HH.SendMsg (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req);
            });
            
        } else {
            TipMgr.Instance.setTipInfo ("电话号码格式错误");
        }
    }
    /// <summary>
    /// Success raises the static GetAwardSuc event if it has subscribers but leaves the box open; a
    /// non-zero RetCode is passed to SetNetTipInfo.
    /// </summary>
    private void UploadPhoneNumber (Net.Message msg)
    {
        if (msg != null) {
            rallario.CSUploadUserPhoneRes rsp = msg.Body<rallario.CSUploadUserPhoneRes> ();
            if (rsp != null && rsp.RetCode == 0) {
                if (null != GetAwardSuc) {
                    GetAwardSuc ();
                }
                TipMgr.Instance.setTipInfo ("上传成功");
				DataStatistics.StatisticsActivityButton(curActiveType + "_提交");
            } else if (rsp != null) {
                TipMgr.Instance.SetNetTipInfo (rsp.RetCode);
            }
        }
    }
    #endregion

    #region 上传电话通用框

    /// <summary>
    /// Supplied by LoadUIUploadPhone, read by CommitPhone to build reward_info, and cleared by
    /// CloseUploadSelf.
    /// </summary>
    List<rallario.GoodsInfo> curNetGoodsList;
    public System.Action UploadedCall;
    public System.Action UploadCloseCall;
    private bool isUploadExit = false;
    /// <summary>
    /// Unlike LoadPhoneUI, the guard comes first, so a call while this box is open is ignored
    /// entirely, including its callbacks.
    /// </summary>
    public void LoadUIUploadPhone (string title, int activeType, int ActiveId, List<rallario.GoodsInfo> netGoodsList, System.Action Callback, System.Action closeCall = null)
    {
        if (isUploadExit == true) {
            return;
        }
        activeTitle = title;
        curActiveType = activeType;
        curActiveID = ActiveId;
        curNetGoodsList = netGoodsList;
        UploadedCall = Callback;
        UploadCloseCall = closeCall;
        isUploadExit = true;
        UIManager.Instance.LoadUI ("UI/Prefab/UploadPhone", OnLoadUploadPhone);
    }
    private void OnLoadUploadPhone (UIBase obj)
    {
        uiUploadPhone = obj as UIUploadPhone;
        uiUploadPhone.lblTitle.text = activeTitle;
        // Handlers are added with +=, so the matching -= in CloseUploadSelf is needed; without it
        // a reopened box would fire CommitPhone twice.
        UIEventListener.Get (uiUploadPhone.btnCommit).onClick += CommitPhone;
        UIEventListener.Get (uiUploadPhone.btnClose).onClick += CloseUIUploadPhone;
        Net.HttpHelper.HH.AddListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadUserPhone);
    }

    /// <summary>
    /// Clears the callbacks and resets isUploadExit so LoadUIUploadPhone can open the box again.
    /// </summary>
    private void CloseUploadSelf ()
    {
        curNetGoodsList = null;
        UIEventListener.Get (uiUploadPhone.btnCommit).onClick -= CommitPhone;
        UIEventListener.Get (uiUploadPhone.btnClose).onClick -= CloseUIUploadPhone;
        Net.HttpHelper.HH.RemoveListener (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadUserPhone);
        if (uiUploadPhone != null) {
            uiUploadPhone.Close ();
            uiUploadPhone = null;
        }
        if (UploadedCall != null) {
            UploadedCall = null;
        }
        if (UploadCloseCall != null) {
            UploadCloseCall = null;
        }
        isUploadExit = false;
    }

    /// <summary>
    /// The reply is read as UploadRoleRes. UploadedCall runs before CloseUploadSelf because that
    /// method nulls it; a non-zero RetCode leaves the box open with no message.
    /// </summary>
    private void OnUploadUserPhone (Net.Message msg)
    {
        if (msg != null) {
            rallario.UploadRoleRes rsp = msg.Body<rallario.UploadRoleRes> ();
            if (rsp != null && rsp.RetCode == 0) {
				DataStatistics.StatisticsActivityButton(curActiveType + "_提交");
                if (UploadedCall != null) {
                    UploadedCall ();
                }
                CloseUploadSelf ();
            } 
        }
    }

    /// <summary>
    /// Closing does not close at once; it asks for confirmation and hands the confirm click to
    /// NoAwardGotoBattle.
    /// </summary>
    private void CloseUIUploadPhone (GameObject go)
    {
        UIBuyConfirmMgr.Instance.OnClickCall = NoAwardGotoBattle;
        UIBuyConfirmMgr.Instance.LoadUI ("你确定要放弃奖励吗?");
    }
    /// <summary>
    /// UploadCloseCall is invoked before CloseUploadSelf, which nulls it.
    /// </summary>
    private void NoAwardGotoBattle(GameObject go){
        UIBuyConfirmMgr.Instance.CloseSelf();
        if (UploadCloseCall != null) {
            UploadCloseCall ();
        }
        CloseUploadSelf();
    }
    /// <summary>
    /// Only the length is checked here, exactly 11 characters, unlike the regex used by
    /// UploadServer.
    /// </summary>
    private void CommitPhone (GameObject go)
    {
        if (uiUploadPhone.iptPhone.value.Length==11) {
            TipMgr.Instance.setTipInfo ("我们的系统会核验您提供的号码游戏记录，无记录号码将不能获得奖励，\n请确认号码的准确性。您的号码：" + uiUploadPhone.iptPhone.value, 18);
            Timer.Instance.Add (2.0f, 1, ()=>{
                rallario.CSUploadUserPhoneReq req = new rallario.CSUploadUserPhoneReq ();
                req.phone_num = uiUploadPhone.iptPhone.value;
                req.active_type = curActiveType;
                req.active_id = curActiveID;
                req.consumer_info = CurrencyMgr.Instance.TotalCostRMB.ToString ();
                // Each goods item is appended as name, "*", whole count, "_"; for example, items
                // A×5 and B×1 give "A*5_B*1_", with a trailing underscore.
                StringBuilder _strBuilder = new StringBuilder();
                for (int i = 0; i < curNetGoodsList.Count; i++) {
                    GoodsFactory.GoodsStandard standard = new GoodsFactory.GoodsStandard {
                        GoodsID = curNetGoodsList [i].goods_id,
                        GoodsType = (GoodsFactory.Types)curNetGoodsList [i].goods_type,
                        Number = curNetGoodsList [i].goods_num
                    };
                    _strBuilder.Append(GoodsFactory.GetGoodsName(standard));
                    _strBuilder.Append ("*");
                    _strBuilder.Append((int)standard.Number);
                    _strBuilder.Append ("_");
                }
                req.reward_info = _strBuilder.ToString ();
                Net.HttpHelper.HH.SendMsg (rallario.CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req);
            });
            
        } else {
            TipMgr.Instance.setTipInfo ("请输入正确的手机号码");
        }
    }
    #endregion
}
