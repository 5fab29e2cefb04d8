/*
 * Runs the activity center screen as a lazily created singleton. LoadUI loads the window once, and
 * its load callback builds a tag per running activity of a supported type, picks a default and
 * requests that activity's details. ReceiveActiveInfo passes the reply to a per-type IActiveMode
 * cached in activeModeDict. A separate flow opens a phone-upload window and keeps its commit and
 * cancel callbacks until the window closes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using rallario;
using ProtoBuf;
using Net;

public class UIActiveMgr {
	/// <summary>
	/// CloseSelf clears this once a window existed, so the next Instance access builds a fresh
	/// manager with every flag reset.
	/// </summary>
	static private UIActiveMgr instance;
	public delegate void onCommitCallBack(string phoneNumber, string address);
	UIActive windowActive;
	/// <summary>
	/// Set by the first LoadUI and cleared only by replacing the instance in CloseSelf, so repeat
	/// LoadUI calls skip loading.
	/// </summary>
	bool isExist = false;
	private Action OnLoadFinish;
	private CSGetActiveCenterRes.ActiveInfo selectCenterActive;
	private CSGetActiveInfoRes curActiveInfo;
	private IActiveMode curActiveMode;
	private Dictionary<int, IActiveMode> activeModeDict;
	private UIActiveTagItem defaultSelectItem;
	private onCommitCallBack onCommit;
	private Action onCancel;
	private string strTitle;
	private UIUploadPhone phoneWindow;
	private bool phoneExit = false;
	public static UIActiveMgr Instance {
		get {
			if (instance == null) {
				instance = new UIActiveMgr ();
			}
			return instance;
		}
	}

	public void LoadUI (Action finish) {
		// Stored before the guard, so a second call while the prefab is still loading replaces the
		// callback OnLoadActive will run; once the window has loaded, later callbacks never run.
		this.OnLoadFinish = finish;
		if (isExist) {
			return;
		}
		
		isExist = true;
		UIManager.Instance.LoadUI ("UI/Prefab/Active", OnLoadActive);
	}

	void OnLoadActive (UIBase obj) {
		if (OnLoadFinish != null)
			OnLoadFinish ();
		windowActive = obj as UIActive;
		windowActive.windowTop.Awake ();
		windowActive.windowTop.SetReturn ( ReturnMain);
		// The dictionary is created only here, so CloseSelf expects this callback to have run.
		activeModeDict = new Dictionary<int, IActiveMode> ();
		InitUI ();
	}

	private void ReturnMain () {
		CloseSelf ();
		HallSys.Instance.ShowMainUI (true);
	}

	public void CloseSelf () {
		// Every mode ever shown stays cached, so each one is closed, not just the current one.
		var e = activeModeDict.GetEnumerator ();
		while (e.MoveNext ()) {
			e.Current.Value.Close ();
		}
		e.Dispose ();
		if (windowActive != null) {
			windowActive.Close ();
			windowActive = null;
			instance = null;
		}
	}

	private void InitUI () {
		// With no running activity, the tag list is hidden and the empty-state object is shown.
		if (!OperateCenter.Instance.HaveDuringActive ()) {
			windowActive.tagScorllView.gameObject.SetActive (false);
			windowActive.noActive.SetActive (true);
			return;
		}
		List<CSGetActiveCenterRes.ActiveInfo> list = OperateCenter.Instance.GetDuringActives ();
		list.Sort (delegate (CSGetActiveCenterRes.ActiveInfo x, CSGetActiveCenterRes.ActiveInfo y) {
			return x.pos.CompareTo (y.pos);
		});
		for (int i = 0; i < list.Count; i++) {
			// Only these types get a tag, and they are the same types GetActiveMode can build; any
			// other type is skipped.
			if (!(list[i].type == (int) eActiveType.eat_Collect || list[i].type == (int) eActiveType.eat_Checkin || list[i].type == (int) eActiveType.eat_PVPRank
			 || list[i].type == (int) eActiveType.eat_Invest || list[i].type == (int) eActiveType.eat_Recharge || list[i].type == (int) eActiveType.eat_CoolsummerShare
			  || list[i].type == (int) eActiveType.eat_Limmitplay3 || list[i].type == (int) eActiveType.eat_Limmitplay5 || list[i].type == (int) eActiveType.eat_OnlineReward))
			continue;
			
			// The clone copies the template's active state, so the template is hidden only after
			// the loop.
			GameObject obj = NGUITools.AddChild (windowActive.tagGrid.gameObject, windowActive.tagPrefab.cacheGo);
			UIActiveTagItem item = obj.GetComponent<UIActiveTagItem> ();
			if (item != null) {
				item.SetIcon (list[i].label_type);
				item.SetTitle (list[i].name);
				item.EnableRed (false);
				item.mData = list[i];
				SetTagItem (list[i], item);
				UIEventListener.Get (item.cacheGo).onClick += OnClickTagItem;
			} 
			// The first created tag is the default until a tag with pos 1 appears; that tag takes
			// over and is toggled on. With sorted pos 0, 1, 2, the pos 1 tag ends up selected.
			if (defaultSelectItem == null) {
				defaultSelectItem = item;
			}
			if (list[i].pos == 1) {
				defaultSelectItem = item;
				defaultSelectItem.tglSelf.Set (true, true);
			}
			
		}
		windowActive.tagPrefab.cacheGo.SetActive (false);
		windowActive.tagGrid.repositionNow = true;
		// If every activity was filtered out, no details are requested.
		if (defaultSelectItem != null) {
			selectCenterActive = defaultSelectItem.mData as CSGetActiveCenterRes.ActiveInfo;
			CSGetActiveInfoReq req = new CSGetActiveInfoReq ();
			req.active_type = selectCenterActive.type;
			HttpHelper.HH.SendMsg (CSCmdType.CS_GET_ACTIVEINFO_REQ, req, ReceiveActiveInfo, false, 5f);
		}
	}

	private void SetTagItem (CSGetActiveCenterRes.ActiveInfo activeinfo, UIActiveTagItem tagItem) {
		// Only check-in tags can get a red dot here; every other type keeps the dot cleared in
		// InitUI.
		switch ((eActiveType)activeinfo.type) {
			case eActiveType.eat_Checkin:
			{
				string str = OperateCenter.Instance.GetCheckinActiveSaveTimes();
				uint timstamp = 0;
				// A missing or unparseable saved value leaves the timestamp at 0.
				uint.TryParse(str, out timstamp);
				var beforetime = UnGfx.ConvertIntDateTime(timstamp);
				// Both times become yyyyMMdd integers, so the comparison is by calendar day and
				// ignores time of day; a save on any earlier day shows the dot.
				var strSaveTime = int.Parse(beforetime.ToString("yyyyMMdd"));
				var strCurTime =  int.Parse(UnGfx.ConvertIntDateTime(OperateCenter.Instance.curTimeStamp).ToString("yyyyMMdd"));
				if(strSaveTime<strCurTime)
				{
					tagItem.EnableRed(true);
				}
			}
			break;
		}
	}

	private void OnClickTagItem (GameObject go) {
		var tagItem = go.GetComponent<UIActiveTagItem> ();
		if (tagItem != null) {
			if (defaultSelectItem != null) {
				// Restores the previous tag's plain label from its chosen-state label, which
				// SetTitle filled with the same name.
				defaultSelectItem.lblTitle.text = defaultSelectItem.lblChoseTitle.text;
				defaultSelectItem = tagItem;
				defaultSelectItem.tglSelf.Set (true, true);
			}
			// Clicking clears the red dot and requests details again, even for the tag that is
			// already selected.
			tagItem.EnableRed (false);
			selectCenterActive = tagItem.mData as CSGetActiveCenterRes.ActiveInfo;
			CSGetActiveInfoReq req = new CSGetActiveInfoReq ();
			req.active_type = selectCenterActive.type;
			HttpHelper.HH.SendMsg (CSCmdType.CS_GET_ACTIVEINFO_REQ, req, ReceiveActiveInfo, false, 5f);
		}
	}

	void ReceiveActiveInfo (Net.Message msg) {
		if (msg != null) {
			CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes> ();
			if (res != null) {
				if (res.RetCode == 0) {
					// State 3 only shows a tip, so the current mode stays on screen and the
					// response is not stored.
					if (res.state == 3) {
						TipMgr.Instance.setTipInfo ("活动已结束");
						return;
					}
					OperateCenter.Instance.SetActiveInfo (res, msg.Head.timestamp);
					LoadActiveInfoUI (res);
				} else {
					TipMgr.Instance.SetNetTipInfo(res.RetCode);
				}
			}
		}
	}

	private void LoadActiveInfoUI (CSGetActiveInfoRes res) {
		curActiveInfo = res;
		// The previous mode is hidden rather than closed, so the cache can show it again.
		if (curActiveMode != null) {
			curActiveMode.Hide ();
		}
		curActiveMode = GetActiveMode (res.active_type);
		curActiveMode.Show (curActiveInfo);
	}

	private IActiveMode GetActiveMode (int key) {
		IActiveMode mode = null;
		// Modes are built once per type and reused. Limmitplay3 and Limmitplay5 share a class but
		// get separate instances, because the key is the type.
		if (!activeModeDict.TryGetValue (key, out mode)) {
			switch (key) {
				case (int) eActiveType.eat_Collect:
					mode = new ActiveCollectMode ();
					break;
				case (int) eActiveType.eat_Checkin:
					mode = new ActiveCheckinMode ();
					break;
				case (int) eActiveType.eat_PVPRank:
					mode = new ActivePVPRankMode();
					break;
				case (int) eActiveType.eat_OnlineReward:
					mode = new ActiveOnlineRewardMode();
					break;
				case (int) eActiveType.eat_Invest:
					mode = new ActiveInvestMode ();
					break;
				case (int) eActiveType.eat_Recharge:
					mode = new ActiveRechargeMode ();
					break;
				case (int)eActiveType.eat_Limmitplay5:
					mode = new ActiveLimitMode ();
					break;
				case (int)eActiveType.eat_Limmitplay3:
					mode = new ActiveLimitMode ();
					break;
				case (int)eActiveType.eat_CoolsummerShare:
					mode = new ActiveCoolSummerMode ();
					break;
				default:
					break;
			}
			activeModeDict.Add (key, mode);
		}
		return mode;
	}

	public static int GetActiveDropNumber()
	{
		// Weights 20, 30 and 50 accumulate to 20, 50 and 100 against a roll in 0..99. A roll of
		// 0-19 returns 3, 20-49 returns 2 and 50-99 returns 1, giving 20%, 30% and 50% chances.
		int[] array = new int[]{ 20, 30, 50 };
        int[] wightArray = new int[array.Length];
        int random = UnityEngine.Random.Range(0, 100);//随机数
        for (int i = 0; i < array.Length; i++)
		{
			if (i == 0)
            {
                wightArray[i] = array[i];
            }
            else
            {
                wightArray[i] = array[i] + wightArray[i - 1];
            }
            if (random < wightArray[i])
            {
                return array.Length - i;
            }
        }
        return 0;
	}

	public void UploadPhone(string title,onCommitCallBack commitCall,Action cancelCall)
	{
		// Callbacks and title are overwritten even while the window is open, but the title label
		// is written only when the window loads.
		onCommit = commitCall;
		onCancel = cancelCall;
		strTitle = title;
		if (phoneExit) {
			return;
		}
		phoneExit = true;
		UIManager.Instance.LoadUI ("UI/Prefab/UploadPhone", OnLoadUploadPhone);
	}

	private void OnLoadUploadPhone(UIBase obj)
	{
		phoneWindow = obj as UIUploadPhone;
		phoneWindow.lblTitle.text =strTitle;
		UIHelper.AddClickCallbackSelf (phoneWindow.btnCommit.transform, OnClickCommit);
		UIHelper.AddClickCallbackSelf (phoneWindow.btnClose.transform, OnClickClose);
	}
	private void ClosePhoneWindow()
	{
		phoneExit = false;
		if (phoneWindow != null) {
			onCommit = null;
			onCancel = null;
			strTitle = null;
			phoneWindow.Close ();
			phoneWindow = null;
		}
	}
	private void OnClickClose(GameObject go)
	{
		// Closing asks for confirmation first; only a confirm click runs the cancel callback and
		// closes the window.
		UIBuyConfirmMgr.Instance.OnClickCall = NoAwardGotoBattle;
		UIBuyConfirmMgr.Instance.LoadUI ("你确定要放弃奖励吗?");
	}

	private void NoAwardGotoBattle(GameObject go)
	{
		UIBuyConfirmMgr.Instance.CloseSelf ();
		if (onCancel != null) {
			onCancel ();
		}
		ClosePhoneWindow ();
	}

	private void OnClickCommit(GameObject go)
	{
		string phone = phoneWindow.iptPhone.value;
		string addr = phoneWindow.iptAddress.value;
		// Only the length is checked, and it must be exactly 11 characters; the address is not
		// checked at all.
		if (phone.Length != 11) {
			TipMgr.Instance.setTipInfo ("请输入合法的手机号!");
			return;
		}
		TipMgr.Instance.setTipInfo ("我们的系统会核验您提供的号码游戏记录，无记录号码将不能获得奖励，\n请确认号码的准确性。您的号码：" + phone, 18);
		// Fires once after 2 seconds with the captured phone and address. The callback invoked is
		// whichever onCommit holds at that moment.
		Timer.Instance.Add (2f, 1, delegate () {
			if(onCommit!=null)
			{
				onCommit(phone, addr);
			}
			ClosePhoneWindow();
		});
	}
}
