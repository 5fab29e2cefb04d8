/*
 * Runs the top bar of the main screens, showing gold, diamonds, name, VIP mark, level, experience
 * bar and combat power. Awake finds the widgets, fills them and wires the buttons. While enabled,
 * the bar listens for data-update and consume messages to refresh itself. The gold and diamond
 * buttons open fixed purchase offers. The return button runs whatever callback SetReturn last
 * stored.
 */
using UnityEngine;
using System;
public class UITop : MonoBehaviour
{
	//金币文本
	public UILabel lblGold;
	//钻石文本
	public UILabel lblDiamond;
	//玩家名称文本
	public UILabel lblName;
	/// <summary>
	/// 返回按钮
	/// </summary>
	public UIButton btnReturn;

	//添加金币按钮
	UIButton btnGold;
	//添加钻石按钮
	UIButton btnDiamond;
	//返回按钮响应
	Action returnAction;
	//等级
	UILabel playerLevel;
	//等级条
	UISlider playerExp;
	//VIP
	GameObject goVIP;

    UILabel combat;

	Transform goldAdd;
	Transform diamondAdd;

	void OnEnable()
	{
		// Each subscription is removed in OnDisable, so a disabled bar gets no updates.
		Messenger.AddListener("MSG_DATA_UPDATE", OnDataUpdate);
		Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
	}

	void OnDisable()
	{
		Messenger.RemoveListener("MSG_DATA_UPDATE", OnDataUpdate);
		Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnEquipGun);
	}

	private void OnEquipGun(bool arg1)
	{
		// Only a true flag recalculates combat power.
		if (arg1)
		{
			RefreshCombat();
		}
	}

	private void OnDataUpdate()
	{
		RefreshGold(CurrencyMgr.Instance.Gold);
		RefreshDiamond(CurrencyMgr.Instance.Diamond);
		RefreshExp();

		lblName.text = UserMgr.Instance.GetNickName();
		goVIP.SetActive(UserMgr.Instance.IsVIP());
	}

	public void InitData()
	{
		RefreshGold(CurrencyMgr.Instance.Gold);
		RefreshDiamond(CurrencyMgr.Instance.Diamond);
		RefreshExp();

		lblName.text = UserMgr.Instance.GetNickName();
		goVIP.SetActive(UserMgr.Instance.IsVIP());

    }

	public void Awake()
	{
		// 方便更新数值
		goldAdd = transform.Find("Sprite/spr_gold/add");
		diamondAdd = transform.Find("Sprite/spr_diamond/add");

		btnReturn = UIHelper.SubComponentGet<UIButton>(transform, "return");
		btnGold = UIHelper.SubComponentGet<UIButton>(transform, "Sprite/spr_gold");
		btnDiamond = UIHelper.SubComponentGet<UIButton>(transform, "Sprite/spr_diamond");
		playerLevel = UIHelper.SubComponentGet<UILabel>(transform, "Sprite/slider/level");
		playerExp = UIHelper.SubComponentGet<UISlider>(transform, "Sprite/slider");
		lblName = UIHelper.SubComponentGet<UILabel>(transform, "Sprite/player_name");
		lblGold = UIHelper.SubComponentGet<UILabel>(transform, "Sprite/spr_gold/gold");
		lblDiamond = UIHelper.SubComponentGet<UILabel>(transform, "Sprite/spr_diamond/diamond");
		goVIP = transform.Find("Sprite/VIP").gameObject;

		playerLevel.text = "Lv." + ExpLevelMgr.Instance.GetLevel().ToString();
		// A next-level requirement of int.MaxValue fills the bar completely.
		if (ExpLevelMgr.Instance.GetNextExp() == int.MaxValue)
		{
			playerExp.value = 1;
		}
		else
		{
			// Both values are cast to float so the division is not integer; for example, 30 / 120
			// gives 0.25 instead of 0.
			playerExp.value = (float)ExpLevelMgr.Instance.GetExp() / (float)ExpLevelMgr.Instance.GetNextExp();
		}

		// InitData fills currency, name and VIP, and runs RefreshExp again.
		InitData();

		combat = transform.Find("Sprite/spr_honor/diamond").GetComponent<UILabel>();
		// combat must be found before RefreshCombat runs, because RefreshCombat writes to it.
		RefreshCombat();

		UIHelper.AddClickCallbackSelf(btnReturn.transform, OnClickReturn);

		UIHelper.AddClickCallbackSelf(btnGold.transform, OnClickBuyG);
		UIHelper.AddClickCallbackSelf(btnDiamond.transform, OnClickBuyD);
		// The "add" icons open the same purchase as their parent buttons.
		UIHelper.AddClickCallbackSelf(goldAdd, OnClickBuyG);
		UIHelper.AddClickCallbackSelf(diamondAdd, OnClickBuyD);
	}

	public void RefreshCombat()
	{
		// Shows the sum of role combat, equipped weapon combat and extra fight value.
		combat.text = (RoleMgr.Instance.GetEquipRole().GetCombat() + GunMgr.Instance.GetEquipWeaponCombat() + EquipDataMgr.Instance.GetExtraFight()).ToString();
	}

	public void RefreshExp()
	{
		playerLevel.text = "Lv." + ExpLevelMgr.Instance.GetLevel().ToString();
		if (ExpLevelMgr.Instance.GetNextExp() == int.MaxValue)
		{
			playerExp.value = 1;
		}
		else
		{
			playerExp.value = (float)ExpLevelMgr.Instance.GetExp() / (float)ExpLevelMgr.Instance.GetNextExp();
		}
	}

	//监听添加钻石按钮
	void OnClickBuyD(GameObject go)
	{
		DataStatistics.buyPointType = BuyPointType.MainUI;
		SoundMgr.Instance.PlayClip("Click");
		SdkSys.Instance.RequestPop(
				BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29),
				SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
	}
	//监听添加金币按钮
	void OnClickBuyG(GameObject go)
	{
		// Records the main UI as the purchase source before the request is made.
		DataStatistics.buyPointType = BuyPointType.MainUI;
		SoundMgr.Instance.PlayClip("Click");
		SdkSys.Instance.RequestPop(
				BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Gold29),
				SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow), LevelPatternMgr.Instance.GetNormalLevelID(), 0);
	}
	//返回按钮回调
	void OnClickReturn(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		// With no callback set, pressing return only plays the click sound.
		if (returnAction != null)
		{
			returnAction();
		}
	}

	/// <summary>
	/// 设置返回按钮回调
	/// </summary>
	/// <param name="callBack">Call back.</param>
	public void SetReturn(Action callBack)
	{
		returnAction = callBack;
	}
	/// <summary>
	/// 更新金币数
	/// </summary>
	/// <param name="gold">Gold.</param>
	public void RefreshGold(float gold)
	{
		// Uses the default float format, so whole amounts show without decimals.
		lblGold.text = gold.ToString();
	}

	/// <summary>
	/// 更新钻石数
	/// </summary>
	/// <param name="diamond">Diamond.</param>
	public void RefreshDiamond(float diamond)
	{
		lblDiamond.text = diamond.ToString();
	}
}
