/*
 * Drives the monthly card window. Show loads the prefab once or reactivates the kept window. It
 * then draws the purchase panel or the claim panel, depending on whether the current key is
 * bought, and redraws when the server time arrives. Button clicks move between the main,
 * instructions and receive views, start a purchase, or claim the daily reward. A purchase result
 * message marks the card bought and grants the one-time reward. Listeners are added and removed
 * through the window's onEnable and onDisable hooks, and all data comes from the shared
 * MonthCardMag instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MonthCardMode
{
	public enum GoUi
	{
		main,
		instructions,
		receive
	}

	private UIMonthCard m_window;

	private MonthCardMag m_Mag;

	private List<GoodsFactory.GoodsStandard> m_rewardList;

	private List<MonthCardItem> m_itemList;

	/// <summary>
	/// Current view; the Cancel and Yes buttons act differently when this is instructions.
	/// </summary>
	public MonthCardMode.GoUi m_goui;

	public MonthCardMode()
	{
	}

	public void Show()
	{
		this.m_Mag = MonthCardMag.Instance;
		this.m_itemList = new List<MonthCardItem>();
		if (this.m_window != null)
		{
			this.m_window.onEnable = new Action(this.onEnable);
			this.m_window.onDisable = new Action(this.onDisable);
			// Activating the window fires its OnEnable, which adds the listeners through the hooks
			// set just above, so the hooks must be assigned before this line.
			this.m_window.gameObject.SetActive(true);
			// Draws at once with the time already held, then again when the server time response
			// arrives.
			this.RefreshUI();
			this.m_Mag.GetServerTime(new Action(this.RefreshUI));
		}
		else
		{
			UIManager.Instance.LoadUI("UI/Prefab/MonthCard", new Action<UIBase>(this.OnLoadRechargeInfo));
		}
	}

	private void onEnable()
	{
		this.AddListener();
	}

	private void onDisable()
	{
		this.RemoveListener();
	}

	private void OnLoadRechargeInfo(UIBase obj)
	{
		this.m_window = obj as UIMonthCard;
		this.m_window.onEnable = new Action(this.onEnable);
		this.m_window.onDisable = new Action(this.onDisable);
		this.RefreshUI();
		this.m_Mag.GetServerTime(new Action(this.RefreshUI));
		// On first load the listeners are added here directly rather than through the onEnable
		// hook.
		this.AddListener();
	}

	private void AddListener()
	{
		UIEventListener.Get(this.m_window.m_btnCloseB.gameObject).onClick += new UIEventListener.VoidDelegate(this.ResponseBtnClose);
		UIEventListener.Get(this.m_window.m_btnSubscribeB.gameObject).onClick += new UIEventListener.VoidDelegate(this.ResponseBtnSubscribe);
		UIEventListener.Get(this.m_window.m_btnCancelB.gameObject).onClick += new UIEventListener.VoidDelegate(this.ResponseBtnCancel);
		UIEventListener.Get(this.m_window.m_btnYesB.gameObject).onClick += new UIEventListener.VoidDelegate(this.ResponseBtnYes);
		UIEventListener.Get(this.m_window.m_btnbuyB.gameObject).onClick += new UIEventListener.VoidDelegate(this.ResponseBtnbuy);
		Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", new Callback<int, bool>(this.OnBuyCallBack));
	}

	private void RemoveListener()
	{
		UIEventListener.Get(this.m_window.m_btnCloseB.gameObject).onClick -= new UIEventListener.VoidDelegate(this.ResponseBtnClose);
		UIEventListener.Get(this.m_window.m_btnSubscribeB.gameObject).onClick -= new UIEventListener.VoidDelegate(this.ResponseBtnSubscribe);
		UIEventListener.Get(this.m_window.m_btnCancelB.gameObject).onClick -= new UIEventListener.VoidDelegate(this.ResponseBtnCancel);
		UIEventListener.Get(this.m_window.m_btnYesB.gameObject).onClick -= new UIEventListener.VoidDelegate(this.ResponseBtnYes);
		UIEventListener.Get(this.m_window.m_btnbuyB.gameObject).onClick -= new UIEventListener.VoidDelegate(this.ResponseBtnbuy);
		// Removal works because delegates built from the same method and target compare equal.
		Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", new Callback<int, bool>(this.OnBuyCallBack));
	}

	public void Close()
	{
		if (this.m_window != null)
		{
			// The window reference is dropped after closing, so the next Show loads the prefab
			// again.
			this.m_window.Close(20f);
			this.m_window = null;
		}
	}

	public void Hide()
	{
		// Deactivation fires the window's OnDisable, which removes the listeners while the window
		// is kept for reuse.
		this.m_window.gameObject.SetActive(false);
	}

	public void RefreshUI()
	{
		// Unbought cards show the purchase panel; bought cards show the claim panel.
		if (this.m_Mag.IsShowBuy())
		{
			this.GotoUI(MonthCardMode.GoUi.main);
		}
		else
		{
			this.GotoUI(MonthCardMode.GoUi.receive);
		}
	}

	public void showAward()
	{
		this.m_rewardList = this.m_Mag.GetAwardInfo();
		// Only missing rows are created: 3 rewards with 1 existing row creates 2, and when rows
		// already equal or outnumber rewards the loop does not run.
		int num = this.m_rewardList.Count - this.m_itemList.Count;
		for (int i = 0; i < num; i++)
		{
			GameObject gameObject = this.m_window.CreateItem();
			MonthCardItem component = UIHelper.ComponentGet<MonthCardItem>(gameObject.transform);
			this.m_itemList.Add(component);
		}
		// Lays out the grid again after new rows are added.
		this.m_window.m_prize.Reposition();
		for (int j = 0; j < this.m_itemList.Count; j++)
		{
			this.m_itemList[j].setInfo(this.m_rewardList[j]);
		}
	}

	private void GotoUI(MonthCardMode.GoUi goui)
	{
		this.m_goui = goui;
		MonthCardMode.GoUi gUi = goui;
		if (gUi != MonthCardMode.GoUi.main)
		{
			if (gUi == MonthCardMode.GoUi.instructions)
			{
				// The instructions view reuses the receive panel, showing the notice label and
				// hiding the prize grid.
				this.m_window.m_mianu.SetActive(false);
				this.m_window.m_receive.SetActive(true);
				this.m_window.m_lblRemindT.gameObject.SetActive(true);
				this.m_window.m_prize.gameObject.SetActive(false);
				this.m_window.m_btnYesLabelT.text = "确定";
				this.m_window.m_LblRemindT.text = this.m_Mag.remindCon;
			}
			else if (gUi == MonthCardMode.GoUi.receive)
			{
				this.m_window.m_mianu.SetActive(false);
				this.m_window.m_receive.SetActive(true);
				this.showAward();
				this.m_window.m_lblRemindT.gameObject.SetActive(false);
				this.m_window.m_prize.gameObject.SetActive(true);
				// The claim button's text and sprite show whether a claim is due by server time.
				if (this.m_Mag.IsReceive())
				{
					this.m_window.m_receiveBtnT.text = "领取";
					this.m_window.m_btnYesB.spriteName = "yellowanniuxiao";
				}
				else
				{
					this.m_window.m_receiveBtnT.text = "已领取";
					this.m_window.m_btnYesB.spriteName = "grayanniuxiao";
				}
			}
		}
		else
		{
			// The main view shows the channel's icon and price text taken from MonthCardMag.
			this.m_window.m_mianu.SetActive(true);
			this.m_window.m_receive.SetActive(false);
			UIHelper.SetTexture(this.m_window.m_ico, this.m_Mag.GetMainIco(), false);
			this.m_window.m_btnYesLabelT.text = this.m_Mag.m_btnCon;
		}
	}

	private void ResponseBtnClose(GameObject go)
	{
		this.Close();
	}

	private void ResponseBtnSubscribe(GameObject go)
	{
		this.GotoUI(MonthCardMode.GoUi.instructions);
	}

	private void ResponseBtnCancel(GameObject go)
	{
		// Cancel steps back from instructions to the main view; from any other view it closes the
		// window.
		if (this.m_goui == MonthCardMode.GoUi.instructions)
		{
			this.GotoUI(MonthCardMode.GoUi.main);
		}
		else
		{
			this.Close();
		}
	}

	private void ResponseBtnYes(GameObject go)
	{
		if (this.m_goui == MonthCardMode.GoUi.instructions)
		{
			this.GotoUI(MonthCardMode.GoUi.main);
		}
		else if (this.m_Mag.IsReceive())
		{
			this.m_Mag.Receive();
			// After claiming, the daily reward is shown in the reward popup and the card window
			// closes.
			UIRewardMgr.Instance.LoadUIByReward(DataCenter.Instance.RewardDB[this.m_Mag.GetAwardId()], true, string.Empty, UIRewardMgr.ShowState.Get);
			this.Close();
		}
	}

	private void ResponseBtnbuy(GameObject go)
	{
		// Purchase starts through BuyMgr; its result comes back as the MSG_BUY_CALLBACK message
		// handled by OnBuyCallBack.
		BuyMgr.Instance.Push(this.m_Mag.GetGoodsID(), SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow));
	}

	private void OnBuyCallBack(int goodsID, bool state)
	{
		// Ignores failed purchases and results for other goods.
		if (state && goodsID == (int)this.m_Mag.GetGoodsID())
		{
			this.m_Mag.BuySuccessful();
			// The one-time reward is granted here, after BuySuccessful records the purchase.
			Reward item = DataCenter.Instance.RewardDB[MonthCardMag.Instance.GetOnceAwardId()];
			GoodsFactory.GoodsStandard[] goods = GoodsFactory.RewardConvertGoods(item);
			GoodsFactory.AddGoods(goods);
			this.Close();
		}
	}
}
