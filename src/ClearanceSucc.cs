/*
 * Fills and drives the victory panel of a level result screen. Awake first binds fixed child paths
 * into three slot lists (three task rows, four reward slots, five drop slots) and wires the exit,
 * again and next-level buttons. UpdateUI then reads the current level from LevelSys once. It sets
 * mission stars, gold and experience amounts, storage drops and a possible activity drop, and
 * starts the experience bar animation. Extra gold and experience from InitData feed both UpdateUI
 * and the animation, so they count only if set before Awake. Each button handler records
 * statistics, hides the panel and loads another scene.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;

public class ClearanceSucc : MonoBehaviour
{

	/// <summary>
	/// One mission row: the star sprite is shown only when that mission is complete, and the label
	/// holds the mission description.
	/// </summary>
	public class TaskItem
	{
		public Transform trans;
		public UISprite star;
		public UILabel text;
	}

	/// <summary>
	/// Gold or experience slot; UpdateUI uses index 0 for gold and index 1 for experience.
	/// </summary>
	private class RawardItem
	{
		public Transform trans;
		public UISprite icon;
		public UILabel itemNum;
	}

	/// <summary>
	/// Slot in the scrolling drop grid, filled by storage drops in UpdateUI and by activity drops
	/// in SetActiveDropItem.
	/// </summary>
	private class RawardItemGood //额外物品掉落
	{
		public Transform trans;
		public UITexture txtSpecialReward;
		public UILabel lblSpecialReward;
	}

	private List<TaskItem> taskItems = new List<TaskItem> ();

	private List<RawardItemGood> rawardItemGoods = new List<RawardItemGood> ();
	private List<RawardItem> rawardItems = new List<RawardItem> ();
	private UIGrid gridRaward;

	/// <summary>
	/// Added on top of the level's configured reward; UIClearance passes the endless gold count
	/// here with zero experience.
	/// </summary>
	private int extraGold = 0;
	private int extraExp = 0;

    private UILabel m_levelT;
    private UISlider m_ExperienceItem;

	/// <summary>
	/// Showing also plays the win clip; hiding is silent.
	/// </summary>
	public void Show(bool bShow)
	{
        gameObject.SetActive(bShow);

        if (bShow)
        {
            SoundMgr.Instance.PlayClip("Win");
        }
    }

	/// <summary>
	/// Only stores the values; they take effect in UpdateUI and ExperienceAnimation, which start
	/// from Awake, so a call after the first activation changes nothing on screen.
	/// </summary>
	public void InitData(int gold, int exp)
	{
		extraGold = gold;
		extraExp = exp;
	}

	/// <summary>
	/// UpdateUI indexes the lists built by InitComp, so InitComp must run first.
	/// </summary>
	void Awake()
	{
		InitComp ();
		UpdateUI ();
	}

	void InitComp()
	{
		// task
		taskItems.Clear ();
		// Exactly three rows, because UpdateUI writes task items 0 to 2 from the level's three
		// missions.
		for(int i = 1; i <= 3; i++)
		{
			TaskItem item = new TaskItem ();
			string path = string.Format ("task/item{0}", i);
			item.trans = UIHelper.Child (transform, path);
			item.star = UIHelper.SubComponentGet<UISprite>(item.trans, "state1");
			item.text = UIHelper.SubComponentGet<UILabel>(item.trans, "text");
			taskItems.Add (item);
		}

		// reward
		rawardItems.Clear ();
		// Four slots are bound, but UpdateUI fills only the first two.
		for(int i = 1; i <= 4; i++)
		{
			RawardItem item = new RawardItem ();
			string path = string.Format("rewardcontainer/reward/item{0}", i);
			item.trans = UIHelper.Child(transform, path);
			item.icon = UIHelper.SubComponentGet<UISprite>(item.trans, "icon");
			item.itemNum = UIHelper.SubComponentGet<UILabel>(item.trans, "num");
			rawardItems.Add (item);
		}

		//增加额外物品掉落
		rawardItemGoods.Clear();
		// Five drop slots; UpdateUI and SetActiveDropItem index this list by drop position, so its
		// size caps how many drops can appear.
		for(int i = 1; i <= 5; i++)
		{
			RawardItemGood item = new RawardItemGood();
			string path = string.Format("rewardcontainer/ScrollView/dropitem/itemReward{0}", i);
			item.trans = UIHelper.Child(transform, path);
			item.txtSpecialReward = UIHelper.SubComponentGet<UITexture>(item.trans, "Texture");
			item.lblSpecialReward = UIHelper.SubComponentGet<UILabel>(item.trans, "Label");
			rawardItemGoods.Add(item);
		}
		gridRaward = UIHelper.SubComponentGet<UIGrid>(transform, "rewardcontainer/ScrollView/dropitem");

		// btns
		UIHelper.AddClickCallback (transform, "btns/exit", OnClickExit);
		UIHelper.AddClickCallback (transform, "btns/again", OnClickAgain);
		UIHelper.AddClickCallback (transform, "btns/nextlevel", OnClickNextLevel);
		// With no next level (nextLevel zero or negative), the button is hidden and the grid is
		// repositioned at once so the remaining buttons are laid out again.
		if(LevelSys.Instance.GetCurLevelAttr().nextLevel <= 0)
		{
			transform.Find("btns/nextlevel").gameObject.SetActive(false);
			UIGrid grid = UIHelper.SubComponentGet<UIGrid> (transform, "btns");
			grid.repositionNow = true;
			grid.Reposition ();
		}


        m_levelT = transform.Find("rewardcontainer/level").GetComponent<UILabel>();
        m_ExperienceItem = transform.Find("rewardcontainer/slider").GetComponent<UISlider>();

    }

	void UpdateUI()
	{
		if (LevelSys.Instance != null)
		{
			LevelAttr attr = LevelSys.Instance.GetCurLevelAttr ();
			// The three-star component may be absent, in which case stars and mission texts keep
			// their prefab state.
			LevelMissionComp missionComp = LevelSys.Instance.GetPlayMode ().GetComponent<LevelMissionComp> (ModeComponentType.COMP_THREESTAR);
			if (missionComp != null)
			{
				taskItems [0].star.gameObject.SetActive (missionComp.GetMissionComplete (attr.mission1));
				taskItems [1].star.gameObject.SetActive (missionComp.GetMissionComplete (attr.mission2));
				taskItems [2].star.gameObject.SetActive (missionComp.GetMissionComplete (attr.mission3));
				taskItems [0].text.text = attr.mission1explain;
				taskItems [1].text.text = attr.mission2explain;
				taskItems [2].text.text = attr.mission3explain;
			}

			// Totals combine config and extra; for example, rewardGold 100 plus extraGold 20 shows
			// X120. A total of zero or less blanks the label and clears the icon sprite.
			int gold = attr.rewardGold + this.extraGold;
			int exp = attr.rewardExp + this.extraExp;
			if (gold <= 0)
			{
				rawardItems [0].itemNum.text = string.Empty;
				rawardItems [0].icon.spriteName = null;
			}
			else
			{
				rawardItems [0].itemNum.text = "X" + gold.ToString ();
			}
			if (exp <= 0)
			{
				rawardItems [1].itemNum.text = string.Empty;
				rawardItems [1].icon.spriteName = null;
			}
			else
			{
				rawardItems [1].itemNum.text = "X" + exp.ToString ();
			}


			//增加额外物品掉落
			LevelStorageComp storageComp = LevelSys.Instance.GetPlayMode().GetComponent<LevelStorageComp>(ModeComponentType.COMP_STORAGE);
			if(storageComp.GetCurDropItemCount() > 0)
			{
				for(int i = 0; i < storageComp.GetCurDropItemCount(); i++)
				{
					// Drops with no item data or a non-positive count are skipped, leaving slot i
					// in its prefab state, so slots follow dropGoods order rather than packing
					// together.
					Items item = storageComp.GetDropItem(storageComp.dropGoods[i]);
					if(item == null || storageComp.dropGoods[i].Number <= 0)
					{
						continue;
					}
					rawardItemGoods[i].trans.gameObject.SetActive(true);
					// VIP players on normal-type levels see the count doubled; for example, a
					// stored Number of 3 is shown as name*6. The stored Number itself is not
					// changed here.
					int tipsMoiety = UserMgr.Instance.IsVIP() && LevelSys.Instance.GetLevelType() == LevelType.Level_Normal_Type ? 2 : 1;
					rawardItemGoods[i].lblSpecialReward.text = string.Format("{0}*{1}", item.name, storageComp.dropGoods[i].Number * tipsMoiety);
					// Type 2 items are drawn at a fixed 158 by 79 size; other types use the bool
					// overload of SetTexture.
					if(item.type == 2)
					{
                        UIHelper.SetTexture(rawardItemGoods[i].txtSpecialReward, item.pic, 158, 79);
                    }
					else
					{
                        UIHelper.SetTexture(rawardItemGoods[i].txtSpecialReward, item.pic, true);
                    }
				}
			}

			//保卫关奖励活动掉落
			if(LevelSys.Instance.GetLevelType() == LevelType.Level_Normal_Type)
			{
				// Normal-mode difficulty maps to the easy activity drop type, and every other
				// difficulty maps to the advanced one.
				int collectType = attr.difficultyId == (int)LevelDifficultyType.NORMAL_MODE ? (int)TaskDifficultyType.EASY : (int)TaskDifficultyType.ADVANCED;
				SetActiveDropItem(storageComp, attr, collectType);
			}

			//无限关奖励活动掉落
			if(LevelSys.Instance.GetLevelType() == LevelType.Level_Endless_Type)
			{
				int collectType = (int)TaskDifficultyType.ENDLESS;
				SetActiveDropItem(storageComp, attr, collectType);
				// Endless levels hide the whole experience slot when there is no experience,
				// instead of only blanking it as above.
				if(exp <= 0)
				{
					rawardItems[1].trans.gameObject.SetActive(false);
				}
			}

			//Boss关奖励活动掉落
			if(LevelSys.Instance.GetLevelType() == LevelType.Level_Boss_type)
			{
				int collectType = (int)TaskDifficultyType.BOSS;
				SetActiveDropItem(storageComp, attr, collectType);
			}


			// Reposition after every drop slot has been toggled, so the grid lays out the slots in
			// their final state.
			gridRaward.repositionNow = true;
			gridRaward.Reposition();

            // The label shows the level after this reward, while the bar animates from the
            // experience held before it.
            m_levelT.text = "Lv." + ExpLevelMgr.Instance.GetLevel().ToString();
            StartCoroutine(ExperienceAnimation());
        }
    }

    /// <summary>
    /// Animates the bar from the share before this reward to the share after it. For example, cur
    /// 150, nex 200 and reward 50 give start 0.5 and end 0.75. Every 0.02 s the value takes the
    /// start and the start grows by 0.01, stopping once the value is within 0.01 of end, about 25
    /// steps. A start at or past end stops after the first step.
    /// </summary>
    IEnumerator ExperienceAnimation()
    {
        LevelAttr curlevelAttr = LevelSys.Instance.GetCurLevelAttr();
        int rewardExp = curlevelAttr.rewardExp + this.extraExp;

        //计算上一次经验条的百分比
        float cur = ExpLevelMgr.Instance.GetExp();
        float nex = ExpLevelMgr.Instance.GetNextExp();
        // Subtracting the reward recovers the experience held before this level.
        float curN = cur - rewardExp;
        float str = curN / nex;
        float end = cur / nex;

        while (true)
        {
            yield return new WaitForSeconds(0.02f);

            m_ExperienceItem.value = str;

            str += 0.01f;
            if (end - m_ExperienceItem.value < 0.01f)
                break;
        }

        StopCoroutine("ExperienceAnimation");
    }


    /// <summary>
    /// Rolls once against the level's activityReward; for example, 0.3 gives about a 30% chance. It
    /// then takes the first activity collect entry whose drop type matches collectType. The goods
    /// are added to the inventory before any display, and the display slot is the one just after
    /// the storage drop count, so with every slot in use the item is granted but not shown.
    /// </summary>
    void SetActiveDropItem(LevelStorageComp storageComp, LevelAttr curlevelAttr, int collectType)
	{
		float randVal = UnityEngine.Random.Range(0.0f, 1.0f);
		if(randVal < curlevelAttr.activityReward)
		{
			int targetCollectType = collectType;
			List<CSGetActiveCenterRes.CollectElementInfo> info = OperateCenter.Instance.GetCollectNetItem(EnmActiveType.EnmActiveCollect);
			CSGetActiveCenterRes.CollectElementInfo targetInfo = null;
			for(int i = 0; i < info.Count; i++)
			{
				if(info[i].level_drop_type == targetCollectType)
				{
					targetInfo = info[i];
					break;
				}
			}
			if(targetInfo != null)
			{
				// Always a single unit, and the label repeats that count.
				GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
				goods.GoodsID = targetInfo.id;
				goods.GoodsType = (GoodsFactory.Types)targetInfo.type;
				goods.Number = 1;
				GoodsFactory.AddGoods(goods);
				int index = storageComp.GetCurDropItemCount();
				if(index < rawardItemGoods.Count)
				{
					rawardItemGoods[index].trans.gameObject.SetActive(true);
					rawardItemGoods[index].lblSpecialReward.text = string.Format("{0}*{1}", GoodsFactory.GetGoodsName(goods), goods.Number);
					UIHelper.SetTexture(rawardItemGoods[index].txtSpecialReward, GoodsFactory.GetIconName(goods), 64, 64);
				}
			}
		}
	}

    /// <summary>
    /// Normal levels log a replay plus a fresh entry and reset the timing mark; other types log
    /// endless entry events. The panel is hidden before the current level is reloaded.
    /// </summary>
    void OnClickAgain(GameObject go)
    {
		if (LevelSys.Instance.GetLevelType () == LevelType.Level_Normal_Type) {
			DataStatistics.StatisticsChapterState (ChapterState.EnterSuccessAgain, LevelSys.Instance.GetCurLevelID ());
			DataStatistics.StatisticsChapterState (ChapterState.Enter, LevelSys.Instance.GetCurLevelID ());
			DataStatistics.recordTime = Time.time;
		} else {
			DataStatistics.StatisticsEndlessEnter (ChapterState.Enter);
			DataStatistics.StatisticsEndlessEnter (ChapterState.EnterSuccessAgain);
		}
		gameObject.SetActive (false);
		LevelSys.Instance.GotoScene (LevelSys.Instance.GetCurLevelID ());
    }

    /// <summary>
    /// Logs the exit by level type, raises UIStoryLevelMgr's playBoxAnim flag, hides the panel and
    /// returns to hall scene 0.
    /// </summary>
    void OnClickExit(GameObject go)
    {
		if (LevelSys.Instance.GetLevelType () == LevelType.Level_Normal_Type) {
			DataStatistics.StatisticsChapterState (ChapterState.SuccessExit, LevelSys.Instance.GetCurLevelID ());
		} else {
			DataStatistics.StatisticsEndlessEnter (ChapterState.SuccessExit);
		}
        UIStoryLevelMgr.Instance.playBoxAnim = true;
		// 关闭界面
		gameObject.SetActive(false);
		HallSys.Instance.GotoScene (0);
    }

    /// <summary>
    /// Logs entry to the configured next level and the exit from this one. Then, as OnClickExit
    /// does, it raises playBoxAnim and returns to hall scene 0.
    /// </summary>
    void OnClickNextLevel(GameObject go)
    {
		if (LevelSys.Instance.GetLevelType () == LevelType.Level_Normal_Type) {
			DataStatistics.StatisticsChapterState (ChapterState.EnterNext, LevelSys.Instance.GetCurLevelAttr().nextLevel);
			DataStatistics.StatisticsChapterState (ChapterState.SuccessExit, LevelSys.Instance.GetCurLevelID ());
		} else {
			DataStatistics.StatisticsChapterState (ChapterState.EnterNext, LevelSys.Instance.GetCurLevelAttr().nextLevel);
			DataStatistics.StatisticsEndlessEnter (ChapterState.SuccessExit);
		}
        UIStoryLevelMgr.Instance.playBoxAnim = true;
		// 关闭界面
		gameObject.SetActive(false);
		HallSys.Instance.GotoScene (0);
    }

    void EnterNextLevel()
    {
        LevelSys.Instance.GotoScene(LevelSys.Instance.GetCurLevelAttr().nextLevel);
	}
}
