/*
 * Builds the seven-day sign-in panel. Seven reward items are cloned from a template, and each is
 * set to a button state from SignMgr.dayIndex and whether the locally saved last sign date equals
 * today. Claiming on the second day goes through a phone or package flow, whose completion methods
 * (UISucUpdate, UIItemsGetSuc) mark the day claimed. Other days grant the reward straight away
 * through GetAward and AddAwardToData. Each claim path writes today's date to local storage and
 * advances SignMgr's day.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using System;

public class UISign : UIBase
{
	//签到的7个item
	List<SignAwardItem> items;
	//关闭按钮
	UIButton btnClose;
	//滑动区域
	UIGrid grid;
  
	SignAwardItem item;

	protected string lastTime;
	StorageModel LocalSignTime;
	DateTime today;
	GoodStandardModel SignModel;

	List<SignIn> awards = new List<SignIn>();
	private void Awake()
	{
		base.Awake();

		InitComp();
	}

	private void InitComp()
	{
		btnClose = transform.Find("Container/btnClose").GetComponent<UIButton>();
		grid = transform.Find("Container/ScrollView/Grid").GetComponent<UIGrid>();
		item = transform.Find("Container/ScrollView/Grid/reward").GetComponent<SignAwardItem>();
		awards = DataCenter.Instance.SignInDB.GetAllList();

		SignModel = LocalStorageMgr.Instance.GetLocalData<GoodStandardModel>(GoodsFactory.Types.TFire_Treasure);
		LocalSignTime = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SignTime);

		// lastTime holds the short-date string of the last claim, or empty if nothing is saved.
		lastTime = !string.IsNullOrEmpty((string)LocalSignTime.SaveValue) ? LocalSignTime.SaveValue.ToString() : string.Empty;
		today = SignMgr.Instance.GetToday();
		items = new List<SignAwardItem>();
		InitScrollView();

		UIHelper.AddClickCallbackSelf(btnClose.transform, CloseUI);
	}
	//初始化item
	private void InitScrollView()
	{
		// Assumes the SignIn table yields at least seven rows in day order.
		for (int i = 0; i < 7; i++)
		{
			SignAwardItem itemtmp = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<SignAwardItem>();
			itemtmp.gameObject.SetActive(true);
			SignIn donghua = null;
			donghua = awards[i];
			Reward reward = DataCenter.Instance.RewardDB[donghua.rewardId];
			// If IsHaveUnRepeateReward is false for this reward, the row named by id2 is shown
			// instead.
			if (!BuyMgr.Instance.IsHaveUnRepeateReward(reward))
			{
				donghua = DataCenter.Instance.SignInDB[donghua.id2];
			}

			itemtmp.SetData(donghua);

			// On day index 0 the saved date is not checked, so the first item is always claimable.
			if (SignMgr.Instance.dayIndex == 0)
			{//第一天
				if (i == SignMgr.Instance.dayIndex)
				{
					itemtmp.SetBtnState(2);
					UIHelper.AddClickCallbackSelf(itemtmp.sprCanGet.transform, GetAward);
				}
				else
				{
					itemtmp.SetBtnState(3);
				}
			}
			else if (i < SignMgr.Instance.dayIndex)
			{//当前天前的天数
				// Dates are compared as short-date strings. A match means today's claim is already
				// done, which gives past days state 4 and today state 3.
				if (today.ToString("d") == lastTime)
				{
					itemtmp.SetBtnState(4);
				}
				else
				{
					itemtmp.SetBtnState(1);
				}
			}
			else if (i == SignMgr.Instance.dayIndex)
			{//当天
				if (today.ToString("d") == lastTime)
				{
					itemtmp.SetBtnState(3);
				}
				else
				{
					// State 2 is the only state that gets the GetAward click handler.
					itemtmp.SetBtnState(2);
					UIHelper.AddClickCallbackSelf(itemtmp.sprCanGet.transform, GetAward);
				}
			}
			else
			{//未签到的天数不可签
				itemtmp.SetBtnState(3);
			}
			items.Add(itemtmp);
		}
	}
	public void UISucUpdate()
	{
		// Runs after the phone flow completes: it clears active type 6, closes that UI, then marks
		// the day claimed and saves today's date.
		SignModel.ClearType(6);
		LevelRewardActionMgr.Instance.ClosePhone(); 
		items[SignMgr.Instance.dayIndex].SetBtnState(1);
		SignMgr.Instance.AddDay();

		lastTime = today.ToString("d");
		LocalSignTime.SaveValue = lastTime;
		LocalSignTime.Save();
	}
	public void UIItemsGetSuc()
	{
		// The package-flow counterpart of UISucUpdate: it closes the package UI, then marks the
		// day and saves the date the same way.
		UIPackageMgr.Instance.Close();

		items[SignMgr.Instance.dayIndex].SetBtnState(1);
		SignMgr.Instance.AddDay();

		lastTime = today.ToString("d");
		LocalSignTime.SaveValue = lastTime;
		LocalSignTime.Save();
	}

	private void CloseUI(GameObject go)
	{
		SignMgr.Instance.Close();
	}
	private void GetAward(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		// Day index 1 does not save the date or advance the day here; that waits for UISucUpdate
		// or UIItemsGetSuc.
		if (SignMgr.Instance.dayIndex == 1)
		{//第二天签到话费礼包
			bool haveGold = false;
			int goldIndex = 0;
			// Uses the first saved entry whose ActiveType is 6, if any, to open the phone UI.
			for (int i = 0; i < SignModel.Datas.Count; i++)
			{
				if ((int)SignModel.Datas[i].ActiveType == 6)
				{
					haveGold = true;
					goldIndex = i;
					break;
				}
			}
			if (haveGold)
			{
				LevelRewardActionMgr.Instance.LoadPhoneUI(SignModel.GetGoodStandardData(SignModel.Datas[goldIndex].GoodsID, 6), 6, 0,"签到活动");
			}
			else
			{
				// With no such entry, the day's reward is turned into a goods list and shown in
				// the package UI.
				List<rallario.GoodsInfo> goodslist = new List<rallario.GoodsInfo>();
				SignIn sign = awards[(int)SignMgr.Instance.dayIndex];
				Reward reward = DataCenter.Instance.RewardDB[sign.rewardId];
				List<GoodsFactory.GoodsStandard> Goods = GoodsFactory.RewardConvertGoodsList(reward);
				for (int i = 0; i < Goods.Count; i++)
				{
					var good = new rallario.GoodsInfo();
					good.goods_id = (int)Goods[i].GoodsID;
					good.goods_type = (int)Goods[i].GoodsType;
					good.goods_num = (int)Goods[i].Number;
					goodslist.Add(good);
				}
				UIPackageMgr.Instance.LoadUI("话费宝箱", "抽奖获得话费", goodslist, 6);
				DataStatistics.StatisticsActivityButton("签到第" + ConstStringTable.GetNumIntern((SignMgr.Instance.dayIndex + 1)) + "天");
				DataStatistics.StatisticsActivityButton("打开宝箱");
			}

		}
		else
		{
			// Every day other than index 1 saves today at once, shows the reward popup, marks the
			// item, then grants the goods.
			lastTime = today.ToString("d");
			LocalSignTime.SaveValue = lastTime;
			LocalSignTime.Save();

			SignIn sign = awards[(int)SignMgr.Instance.dayIndex];
			DataStatistics.StatisticsActivityButton("签到第" +ConstStringTable.GetNumIntern((SignMgr.Instance.dayIndex + 1)) + "天");
			DataStatistics.StatisticsActivityButton("领取");
			Reward reward = DataCenter.Instance.RewardDB[sign.rewardId];
			if (!BuyMgr.Instance.IsHaveUnRepeateReward(reward))
			{
				sign = DataCenter.Instance.SignInDB[sign.id2];
			}

			UIRewardMgr.Instance.LoadUIByReward(sign.rewardId, false, string.Empty, UIRewardMgr.ShowState.Get);

			items[SignMgr.Instance.dayIndex].SetBtnState(1);
			AddAwardToData();
		}
	}
	void AddAwardToData()
	{
		// Uses the same substitution test as InitScrollView, but takes the replacement reward from
		// the awards list at position id2 - 1.
		Reward reward = DataCenter.Instance.RewardDB[awards[(int)SignMgr.Instance.dayIndex].rewardId];
		if (!BuyMgr.Instance.IsHaveUnRepeateReward(reward))
		{
			int id =  awards[awards[(int)SignMgr.Instance.dayIndex].id2 - 1].rewardId;
			reward = DataCenter.Instance.RewardDB[id];
		}

		GoodsFactory.GoodsStandard[] goodslist = GoodsFactory.RewardConvertGoods(reward);
		//已拥有的武器改发最后一天的奖励
		for (int i = 0; i < goodslist.Length; i++)
		{
			// If any gun in the reward is already owned, the whole reward becomes the last day's
			// reward.
			if (goodslist[i].GoodsType == GoodsFactory.Types.TFire_Gun && GunMgr.Instance.HaveGun((int)goodslist[i].GoodsID))
			{
				reward = DataCenter.Instance.RewardDB[awards[awards.Count - 1].rewardId];
				goodslist = GoodsFactory.RewardConvertGoods(reward);
			}
		}
		DataStatistics.changeType = ChangeType.SignReward;
		GoodsFactory.AddGoods(goodslist);
		// Advances the day only after the goods are added.
		SignMgr.Instance.AddDay();
	}
}
