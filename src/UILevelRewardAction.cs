/*
 * Panel for a level reward activity with three mutually exclusive views: a lucky draw view with up
 * to four prize slots, a reward claim view, and an exchange view with a text input. InitUI chooses
 * a view from an ActionState and reads its data from LevelRewardActionMgr. Each button logs its
 * name to DataStatistics and forwards to a callback set from outside, so the panel holds no
 * activity logic. Awake overwrites the public widget fields from fixed child paths, which must
 * match the prefab.
 */
using System.Collections.Generic;
using UnityEngine;
using rallario;
using System;
using CodeStage.AntiCheat.ObscuredTypes;

public class UILevelRewardAction : UIBase
{
	public GameObject LuckyDraw;
	public GameObject GetReward;
	public GameObject Exchange;

	public GameObject LuckyDrawClose;
	public GameObject GetRewardClose;
	public GameObject ExchangeClose;

	public GameObject StartDraw;
	public GameObject Get;
	public GameObject Commite;

	public UIInput Input;

	public UITexture Item1;
	public UITexture Item2;
	public UITexture Item3;
	public UITexture Item4;


	public UITexture Item1Icon;
	public UITexture Item2Icon;
	public UITexture Item3Icon;
	public UITexture Item4Icon;

	public UILabel Item1Count;
	public UILabel Item2Count;
	public UILabel Item3Count;
	public UILabel Item4Count;
	public UILabel actionDec;

	public UITexture RewardItem;
	public UILabel RewardCount;

	public System.Action ClickLuckyDrawAction;
	public System.Action ClickGetRewardAction;
	public System.Action ClickExchangeAction;
	public ActionType type;

    private void Awake()
    {
		base.Awake();
		LuckyDraw = transform.Find("LuckyDraw").gameObject;
		GetReward = transform.Find("GetReward").gameObject;
		Exchange = transform.Find("Exchange").gameObject;

		LuckyDrawClose = transform.Find("LuckyDraw/LuckyDrawClose").gameObject;
		GetRewardClose = transform.Find("GetReward/GetRewardClose").gameObject;
		ExchangeClose = transform.Find("Exchange/ExchangeClose").gameObject;

		StartDraw = transform.Find("LuckyDraw/StartDraw").gameObject;
		Get = transform.Find("GetReward/get").gameObject;
		Commite = transform.Find("Exchange/Commite").gameObject;

		Input = transform.Find("Exchange/Input").GetComponent<UIInput>();

		RewardItem = transform.Find("GetReward/RewardItem/icon").GetComponent<UITexture>();
		RewardCount = transform.Find("GetReward/RewardItem/content").GetComponent<UILabel>();

		Item1 = transform.Find("LuckyDraw/item/item1").GetComponent<UITexture>();
		Item2 = transform.Find("LuckyDraw/item/item2").GetComponent<UITexture>();
		Item3 = transform.Find("LuckyDraw/item/item3").GetComponent<UITexture>();
		Item4 = transform.Find("LuckyDraw/item/item4").GetComponent<UITexture>();

		Item1Icon = transform.Find("LuckyDraw/item/item1/icon").GetComponent<UITexture>();
		Item2Icon = transform.Find("LuckyDraw/item/item2/icon").GetComponent<UITexture>();
		Item3Icon = transform.Find("LuckyDraw/item/item3/icon").GetComponent<UITexture>();
		Item4Icon = transform.Find("LuckyDraw/item/item4/icon").GetComponent<UITexture>();

		Item1Count = transform.Find("LuckyDraw/item/item1/content").GetComponent<UILabel>();
		Item2Count = transform.Find("LuckyDraw/item/item2/content").GetComponent<UILabel>();
		Item3Count = transform.Find("LuckyDraw/item/item3/content").GetComponent<UILabel>();
		Item4Count = transform.Find("LuckyDraw/item/item4/content").GetComponent<UILabel>();

		actionDec = transform.Find("LuckyDraw/actionDes").GetComponent<UILabel>();

		// Assigning onClick replaces any earlier handler on these buttons rather than adding one.
		UIEventListener.Get(StartDraw).onClick = ClickLuckyDraw;
		UIEventListener.Get(Get).onClick = ClickGetReward;
		UIEventListener.Get(Commite).onClick = ClickExchange;
	}

    public void ClickLuckyDraw(GameObject go)
    {
		DataStatistics.StatisticsActivityButton(go.name);
		SoundMgr.Instance.PlayClip("Click");
		// With no callback set, a click only logs and plays the sound.
		if (ClickLuckyDrawAction != null)
			ClickLuckyDrawAction();
	}

	public void ClickGetReward(GameObject go)
	{
		DataStatistics.StatisticsActivityButton(go.name);
		SoundMgr.Instance.PlayClip("Click");
		if (ClickGetRewardAction != null)
			ClickGetRewardAction();
	}

	public void ClickExchange(GameObject go)
	{
		DataStatistics.StatisticsActivityButton(go.name);
		// Unlike the other two buttons, the exchange button plays no click sound.
		if (ClickExchangeAction != null)
			ClickExchangeAction();
	}

	/// <summary>
	/// Finish and doing both show the draw view, with the start button hidden for doing. GetReward
	/// shows the exchange view. Any other state leaves the panel as it is.
	/// </summary>
	public void InitUI(ActionState state)
    {
		if(state == ActionState.Finish)
        {
			SetFinish();
        }
		else if(state == ActionState.GetReward)
        {
			SetConmmit();
        }
		else if(state == ActionState.doing)
        {
			SetDoing();
		}
    }

	public void SetAfterGetReward()
    {
		LuckyDraw.SetActive(false);
		GetReward.SetActive(true);
		Exchange.SetActive(false);


		var res = LevelRewardActionMgr.Instance.GetActionTypyEntry(ActionType.LevelAction);
		LevelRewardEntry entry = null;
		// Only the first value the dictionary enumerates is used; with no entries the claim view
		// is shown without filling the reward item.
		foreach (var item in res.Values)
		{
			entry = item;
			break;
		}
		if(entry != null)
        {
			GoodsFactory.GoodsStandard goodsStandard;
			goodsStandard = new GoodsFactory.GoodsStandard();
			goodsStandard.GoodsID =  entry.RewardID;
			goodsStandard.GoodsType = entry.goodType;
			// The claim view always shows a count of 1.
			goodsStandard.Number = 1;
			UIHelper.SetTexture(RewardItem, GoodsFactory.GetIconName(goodsStandard), false);
			RewardCount.text = goodsStandard.Number.ToString();
		}

	}

	public void SetConmmit()
    {
		LuckyDraw.SetActive(false);
		GetReward.SetActive(false);
		Exchange.SetActive(true);
	}

	public void SetDoing()
    {
		SetFinish();
		// SetFinish turns StartDraw on, so hiding it has to come after that call.
		StartDraw.SetActive(false);
	}

	public void SetFinish()
	{
		LuckyDraw.SetActive(true);
		GetReward.SetActive(false);
		Exchange.SetActive(false);
		StartDraw.SetActive(true);
		// The view is switched before the data is read, and the description is set even when
		// goods_list is null.
		var data = LevelRewardActionMgr.Instance.GetPackageActiveInfor();

		List<GoodsInfo> goodInfos = data.goods_list;
		if(goodInfos != null)
        {
			for (int i = 0; i < goodInfos.Count; i++)
			{
				var goodsStandard = new GoodsFactory.GoodsStandard();
				goodsStandard.GoodsID = goodInfos[i].goods_id;
				goodsStandard.GoodsType = (GoodsFactory.Types)goodInfos[i].goods_type;
				goodsStandard.Number = goodInfos[i].goods_num;

				bool hasEffect = false;

				// The three TFire currency types pass true as the third argument of SetTexture;
				// all other goods pass false.
				if (goodsStandard.GoodsType == GoodsFactory.Types.TFire_Diamond
					|| goodsStandard.GoodsType == GoodsFactory.Types.TFire_Honor
					|| goodsStandard.GoodsType == GoodsFactory.Types.TFire_Gold)
				{
					hasEffect = true;
				}

				if (i == 0)
				{
					UIHelper.SetTexture(Item1Icon, GoodsFactory.GetIconName(goodsStandard), hasEffect);
					Item1Count.text = goodsStandard.Number.ToString();
				}
				else if (i == 1)
				{
					UIHelper.SetTexture(Item2Icon, GoodsFactory.GetIconName(goodsStandard), hasEffect);
					Item2Count.text = goodsStandard.Number.ToString();
				}
				else if (i == 2)
				{
					UIHelper.SetTexture(Item3Icon, GoodsFactory.GetIconName(goodsStandard), hasEffect);
					Item3Count.text = goodsStandard.Number.ToString();
				}
				else 
				{
					UIHelper.SetTexture(Item4Icon, GoodsFactory.GetIconName(goodsStandard), hasEffect);
					Item4Count.text = goodsStandard.Number.ToString();
				}
			}
        }
		actionDec.text = data.desc;
	}

	/// <summary>
	/// The stored callback runs on the next click of the matching button; passing null turns that
	/// button into a log-only click.
	/// </summary>
	public void SetClickLuckyDrawAction(System.Action action)
    {
		ClickLuckyDrawAction = action;
    }

	public void SetClickGetRewardAction(System.Action action)
	{
		ClickGetRewardAction = action;
	}

	public void SetClickExchangeAction(System.Action action)
	{
		ClickExchangeAction = action;
	}


}
