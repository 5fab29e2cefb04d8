/*
 * Hosts the level result window, switching between a success and a fail sub-panel. Awake binds
 * children by fixed paths and hides both panels. Show then runs a coroutine that waits 1.5 seconds
 * and, for normal levels, fills the title and one-time unlock rewards, or for endless levels
 * passes the gold to the success panel. It then shows the matching panel and may open a level-up
 * popup. levelType must be set before Show because the coroutine branches on it, and isSuccess
 * keeps the last result for the popup's click handler.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIClearance : UIBase
{
	private ClearanceSucc clearSucc;
	private ClearanceFail clearFail;

	private UIButton btnNext;
	private UIButton btnAgain;
	private UIButton btnAgianFail;

    public GameObject endlessTitle;
    public GameObject normalTitle;
    private GameObject normalTitle2;
    public GameObject task;

    public UIUpgrade upgrade;

	public LevelType levelType;
	public bool isSuccess;

    public UILabel lblTitleSucc;
    public UILabel lblTitleFail;

    public void Show(bool bSucc)
	{
		StartCoroutine(OnShowDlg(bSucc));
	}
	
	IEnumerator OnShowDlg(bool bSucc)
	{
		// Stored before the wait so that TreasureBox and Click see this result.
		isSuccess = bSucc;
        yield return new WaitForSeconds(1.5f);
		if(levelType == LevelType.Level_Normal_Type)
		{
            // 标题
            int curLevel = LevelSys.Instance.GetCurLevelID();
            LevelAttr level = DataCenter.Instance.LevelAttrDB[curLevel];
            if (bSucc)
            {
                // A success writes the level name into the success title; a failure writes it into
                // the fail title label.
                normalTitle.transform.Find("level").GetComponent<UILabel>().text = level.name;
            }
            else
            {
                normalTitle2.GetComponent<UILabel>().text = level.name;
            }

            TreasureBox(curLevel);
        }
		else if(levelType == LevelType.Level_Endless_Type)
		{
			EndlessComp endlessComp = LevelSys.Instance.GetPlayMode().GetComponent<EndlessComp>(ModeComponentType.COMP_ENDLESS);
			// Endless gold becomes the success panel's extra gold, with no extra experience.
			clearSucc.InitData(endlessComp.goldNum, 0);
		}
		// Battle music is switched off before the result panel shows.
		Messenger.Broadcast<bool> ("MSG_BATTLE_MUSIC_CONTROL", false);
		clearSucc.Show (bSucc);
		clearSucc.transform.Find("btns").GetComponent<UIGrid>().Reposition();
		clearFail.Show (!bSucc);
		// The popup appears only after a win that raised the hero level, for example from 4 to 5.
		// It holds back the clear message, which then waits for Click.
		if (isSuccess && ExpLevelMgr.Instance.heroPreLevel < ExpLevelMgr.Instance.heroLevel)
		{
			upgrade.gameObject.SetActive(true);
			UIEventListener.Get(upgrade.transform.Find("sprBG").gameObject).onClick = Click;
			upgrade.Init(ExpLevelMgr.Instance.heroPreLevel, ExpLevelMgr.Instance.heroLevel);
			PlayerDataComp equipPlayerData = RoleMgr.Instance.GetEquipRole();
			upgrade.InitInfo(equipPlayerData.GetPreHP() + EquipDataMgr.Instance.GetExtraHp(), equipPlayerData.GetCombat() + EquipDataMgr.Instance.GetExtraHp(),
				equipPlayerData.GetPreDefense(), equipPlayerData.GetCurDefense());
		}
		else if(levelType == LevelType.Level_Normal_Type && isSuccess)
		{
			// Without a level-up the clear message goes out at once, so a normal success sends it
			// either here or from Click.
			Messenger.Broadcast<string>("MSG_ClEAT_ClEARANCE_BATTLE", "MSG_ClEAT_ClEARANCE_BATTLE");
		}

		if (isSuccess)
		{
			SuccessProccess();
		}
		else
		{
			FailureProccess();
        }
	}

    /// <summary>
    /// Grants level unlock rewards. One hard-coded level ID gets a fixed single-item reward window,
    /// sets the level's levelType to 10 and hides its title and replay buttons. Any other
    /// successful level scans mode rules 1 to 9 for the first one unlocked by this level that has a
    /// reward.
    /// </summary>
    private void TreasureBox(int curLevel)
    {
        if (curLevel == 210301) 
        {
            List<GoodsFactory.GoodsStandard> list = new List<GoodsFactory.GoodsStandard>();
            LevelSys.Instance.GetCurLevelAttr().levelType = 10;
            normalTitle.transform.Find("level").gameObject.SetActive(false);
            HideAgainBtn();
            
            GoodsFactory.GoodsStandard items = new GoodsFactory.GoodsStandard();
            items.GoodsID = 1401101;
            items.GoodsType = GoodsFactory.Types.TFire_Gun;
            items.Number = 1;
            list.Add(items);
            UIRewardMgr.Instance.LoadUIByReward(list.ToArray(), null, true, string.Empty, UIRewardMgr.ShowState.Get);
        }
        else
        {
            if (isSuccess)
            {
                //打开奖励
                for (int i = 1; i < 10; i++)
                {
                    ModeRule mode = DataCenter.Instance.ModeRuleDB[i];
                    if (mode != null)
                    {
                        if (mode.unlockLevelID == curLevel)
                        {
                            if (mode.reward > 0)
                            {
                                StorageModel dataStorage = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_DeblockingTreasure);
                                // The claim flag key joins the enum name and the unlock level, for
                                // example TFire_DeblockingTreasure followed by 1001.
                                dataStorage.Load(string.Format("{0}{1}", GoodsFactory.Types.TFire_DeblockingTreasure, mode.unlockLevelID));
                                //得到奖励
                                bool state = dataStorage.SaveValue != "true";
                                if (state)
                                {
                                    // The flag is saved before the reward is granted, so each
                                    // rule's reward is handed out at most once.
                                    dataStorage.SaveValue = "true";
                                    dataStorage.Save();
                                    Reward rewardItem = DataCenter.Instance.RewardDB[mode.reward];
                                    if (rewardItem != null)
                                    {
                                        GoodsFactory.GoodsStandard[] items = GoodsFactory.RewardConvertGoods(rewardItem);
                                        GoodsFactory.AddGoods(items);
                                        UIRewardMgr.Instance.LoadUIByReward(items, null, true, mode.modeName, UIRewardMgr.ShowState.Get);
                                    }
                                }
                                // Stops at the first rewarding rule for this level, whether or not
                                // it was already claimed.
                                break;
                            }
                        }
                    }
                }
            }
        }
    }
        

	/// <summary>
	/// Only normal levels request the success push, keyed by the level's id_sta.
	/// </summary>
	void SuccessProccess()
	{
		switch (levelType)
		{
		case LevelType.Level_Normal_Type:
			SdkSys.Instance.RequestPush("successPush", LevelSys.Instance.GetCurLevelAttr().id_sta.ToString());
			break;
		case LevelType.Level_Endless_Type:
			break;
		default:
			break;
		}
	}

	void FailureProccess()
	{
		switch (levelType)
		{
		case LevelType.Level_Normal_Type:
			SdkSys.Instance.RequestPush("failPush", LevelSys.Instance.GetCurLevelAttr().id_sta.ToString());
			break;
		case LevelType.Level_Endless_Type:
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Both sub-panels are hidden here so nothing shows until Show picks one; normalTitle2 and
	/// lblTitleFail point at the same fail title label.
	/// </summary>
	void InitComp()
	{
		clearSucc = UIHelper.SubComponentGet<ClearanceSucc>(transform, "success");
		clearFail = UIHelper.SubComponentGet<ClearanceFail>(transform, "fail");

        endlessTitle = transform.Find("success/endless").gameObject;
        normalTitle = transform.Find("success/title").gameObject;
        normalTitle2 = transform.Find("fail/title/Label").gameObject;
        lblTitleSucc = transform.Find("success/title/level").GetComponent<UILabel>();
        lblTitleFail = transform.Find("fail/title/Label").GetComponent<UILabel>();
        task = transform.Find("success/task").gameObject;
        btnNext = transform.Find("success/btns/nextlevel").GetComponent<UIButton>();
		btnAgain = transform.Find("success/btns/again").GetComponent<UIButton>();
		btnAgianFail = transform.Find("fail/btns/again").GetComponent<UIButton>();
		upgrade = transform.Find("Upgrade").GetComponent<UIUpgrade>();

		clearSucc.Show (false);
		clearFail.Show (false);
	}

	public void ShowNextBtn()
	{
		btnNext.gameObject.SetActive(true);
	}

	/// <summary>
	/// Hides the replay buttons on both the success and the fail panels.
	/// </summary>
	public void HideAgainBtn()
	{
        btnAgain.gameObject.SetActive(false);
		btnAgianFail.gameObject.SetActive(false);
	}

    public void ChangeSuccTitle(string title)
    {
        lblTitleSucc.text = title;
    }
    public void ChangeFailTitle(string title)
    {
        lblTitleFail.text = title;
    }
    void Awake()
	{
		base.Awake ();
		InitComp ();
	}
	
	/// <summary>
	/// Clicking the popup backdrop closes it and, for a normal-level success, sends the clear
	/// message that the popup held back.
	/// </summary>
	public void Click(GameObject go)
	{
		upgrade.gameObject.SetActive(false);
		if (levelType == LevelType.Level_Normal_Type && isSuccess)
		{
			Messenger.Broadcast<string>("MSG_ClEAT_ClEARANCE_BATTLE", "MSG_ClEAT_ClEARANCE_BATTLE");
		}
	}
}
