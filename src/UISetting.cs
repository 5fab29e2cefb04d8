/*
 * Drives the in-battle settings panel. Awake runs InitComp, then UpdateUI. InitComp binds the
 * buttons, switches and sensitivity slider, loads their saved values from CVars, and builds the
 * three star-task rows that UpdateUI fills from the current level's mission progress. Start pauses
 * the game by zeroing Time.timeScale. CloseSetting or OnDestroy restore it, whichever runs first.
 * Quit and clear both end the level in a way that depends on the level type. UISettingMgr owns
 * opening and closing the panel.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using System.Collections.Generic;

public class UISetting : UIBase
{
	private UIButton btnAdd;
	private UIButton btnMinus;

	//退出按钮
	private UIButton btnQuit;
	//继续按钮
	private UIButton btnContinue;
	//清除按钮
	private UIButton btnClear;
	//关闭按钮
	private UIButton btnClose;
	//时间暂停
	private float timeScale;
	//音乐开关
	private UISwitch switchMusic;
	//音效开关
	private UISwitch switchSound;
	//自动射击开关
	private UISwitch switchAutofire;
	//辅助瞄准开关
	private UISwitch switchAssist;
	//关卡名称
	private UILabel lbl_lvlname;
	//灵敏度
	private UISlider sldSensitivity;

	/// <summary>
	/// These CVars hold the persisted settings that the switch and slider callbacks write back to.
	/// Sensitivity is kept on a 0–100 scale, while the slider uses 0–1.
	/// </summary>
	private CVar sensitivity;
	private CVar enableMusic;
	private CVar enableSound;
	private CVar enableAutoFire;
	private CVar enableAssist;
    //普通关卡
    public GameObject task;
    //其他关卡
    public Transform slider;
	private LevelType levelType;

	/// <summary>
	/// Filled by InitComp with exactly three rows; UpdateUI indexes them as 0, 1 and 2.
	/// </summary>
	private List<ClearanceSucc.TaskItem> tasks = new List<ClearanceSucc.TaskItem>();
	/// <summary>
	/// 初始化组件
	/// </summary>
	private void InitComp()
    {
		levelType = LevelSys.Instance.GetLevelType();
        task = transform.Find("Container/task").gameObject;
        slider = transform.Find("Container/slider");
        btnQuit = (UIButton)UIHelper.SubComponentGet(transform, "Container/btn_quit", typeof(UIButton).ToString());
        UIHelper.AddClickCallbackSelf(btnQuit.transform, OnClickQuitGame);

        btnContinue = (UIButton)UIHelper.SubComponentGet(transform, "Container/btn_continue", typeof(UIButton).ToString());
        UIHelper.AddClickCallbackSelf(btnContinue.transform, OnClickContinue);

        btnClose = UIHelper.SubComponentGet<UIButton>(transform, "Container/btn_close");
        UIHelper.AddClickCallbackSelf(btnClose.transform, OnClickContinue);
        
        switchMusic = UIHelper.SubComponentGet<UISwitch>(transform, "Container/switch1");
        switchSound = UIHelper.SubComponentGet<UISwitch>(transform, "Container/switch2");
        switchAutofire = UIHelper.SubComponentGet<UISwitch>(transform, "Container/switch3");
        switchAssist = UIHelper.SubComponentGet<UISwitch>(transform, "Container/switch4");

        sldSensitivity = UIHelper.SubComponentGet<UISlider>(transform, "Container/slider/slider");

        lbl_lvlname = UIHelper.SubComponentGet<UILabel>(transform, "Container/lbl_level");

        btnClear = UIHelper.SubComponentGet<UIButton>(transform, "Container/btn_clear");
        UIHelper.AddClickCallbackSelf(btnClear.transform, OnClickQuitGame);

        btnAdd = UIHelper.SubComponentGet<UIButton>(transform, "Container/slider/add");
        UIHelper.AddClickCallbackSelf(btnAdd.transform, OnClickAdd);

        btnMinus = UIHelper.SubComponentGet<UIButton>(transform, "Container/slider/minus");
        UIHelper.AddClickCallbackSelf(btnMinus.transform, OnClickMinus);

		int levelid = LevelSys.Instance.GetCurLevelID();

		LevelAttr lvldata = DataCenter.Instance.LevelAttrDB[levelid];
		lbl_lvlname.text = lvldata.name;

		tasks.Clear();
		// i runs 1 to 3 to match the child names task1, task2 and task3.
		for (int i = 1; i < 4; i++)
		{
            // 三星挑战奖励动态读取
            var task = new ClearanceSucc.TaskItem();

			string path = string.Format("Container/task/task{0}", i);
			task.trans = UIHelper.Child(transform, path);
			task.star = UIHelper.SubComponentGet<UISprite>(task.trans, "spr_star");
			task.text = UIHelper.SubComponentGet<UILabel>(task.trans, "Label");
			tasks.Add(task);
		}


		// The second argument is the default value used by GetSafeCvar; sensitivity defaults to
		// 71.
		sensitivity = CVar.GetSafeCvar("SetSensitivity", 71.0F);
		enableMusic = CVar.GetSafeCvar("EnableMusic", true);
		enableSound = CVar.GetSafeCvar("EnableSound", true);
		enableAutoFire = CVar.GetSafeCvar("EnableAutoFire", true);
		enableAssist = CVar.GetSafeCvar("EnableAimAssit", true);

		// Maps the 0–100 sensitivity onto the slider's 0–1 range; for example, 71 becomes 0.71.
		float Temp = sensitivity.Floating / 100;
		sldSensitivity.Set(Temp, true);

		switchMusic.SetState(enableMusic.Boolean, OnSwitchMusic);
		switchSound.SetState(enableSound.Boolean, OnSwitchSound);
		switchAutofire.SetState(enableAutoFire.Boolean, OnSwitchAutoFire);
		switchAssist.SetState(enableAssist.Boolean, OnSwitchAssist);

		// The value is saved only when the press ends, in SetSensitivity, rather than on every
		// drag step.
		UIEventListener.Get(sldSensitivity.gameObject).onPress = SetSensitivity;

		/// <summary>
		/// 判断关卡类型
		/// </summary>
		if (levelType == LevelType.Level_Endless_Type || levelType == LevelType.Level_Treasure_Type)
		{
			// Endless and treasure levels show the clear button in place of quit. Both buttons
			// call OnClickQuitGame.
			btnClear.gameObject.SetActive(true);
			btnQuit.gameObject.SetActive(false);
		}
	}

	void OnClickMinus(GameObject go)
	{
		// Steps down by one, clamped at 0, then moves the slider to match; for example, 0 stays 0.
		sensitivity.Floating = Mathf.Max(sensitivity.Floating - 1, 0);
		float Temp = sensitivity.Floating / 100;
		sldSensitivity.Set(Temp, true);
	}
	void OnClickAdd(GameObject go)
	{
		// Steps up by one, clamped at 100; for example, 100 stays 100.
		sensitivity.Floating = Mathf.Min(sensitivity.Floating + 1, 100);
		float Temp = sensitivity.Floating / 100;
		sldSensitivity.Set(Temp, true);
	}
	//设置灵敏度
	void SetSensitivity(GameObject go, bool isPress)
	{
		if (!isPress)
		{
			// Converts back to 0–100 and truncates; a slider value of 0.714 gives (int)71.4 = 71.
			sensitivity.Floating = (int)(sldSensitivity.value * 100);
		}
	}
	//更新界面
	void UpdateUI()
	{
		if (LevelSys.Instance != null)
		{
			var levelAttr = LevelSys.Instance.GetCurLevelAttr();

			// With no three-star component, the task rows keep whatever text and sprites they
			// already have.
			var missioncomp = LevelSys.Instance.GetPlayMode().GetComponent<LevelMissionComp>(ModeComponentType.COMP_THREESTAR);
            if (missioncomp != null)
            {
                // Each row shows sprite "star" when its mission is complete and "star1" otherwise.
                tasks[0].star.spriteName = missioncomp.GetMissionComplete(levelAttr.mission1) ? "star" : "star1";
                tasks[1].star.spriteName = missioncomp.GetMissionComplete(levelAttr.mission2) ? "star" : "star1";
                tasks[2].star.spriteName = missioncomp.GetMissionComplete(levelAttr.mission3) ? "star" : "star1";
                tasks[0].text.text = levelAttr.mission1explain;
                tasks[1].text.text = levelAttr.mission2explain;
                tasks[2].text.text = levelAttr.mission3explain;
            }
		}
	}


	/// <summary>
	/// 开关回调
	/// </summary>
	/// <param name="isOn">是否开启</param>
	private void OnSwitchAutoFire(bool isOn)
	{
		enableAutoFire.Boolean = isOn;

		// Other listeners learn the new auto-fire state through this broadcast; sound and assist
		// changes are only stored.
		Messenger.Broadcast<bool>("MSG_AUTOFIRE_CONTROL", enableAutoFire.Boolean);
	}

	private void OnSwitchSound(bool isOn)
	{
		enableSound.Boolean = isOn;
	}

	private void OnSwitchMusic(bool isOn)
	{
		enableMusic.Boolean = isOn;

		Messenger.Broadcast<bool>("MSG_BATTLE_MUSIC_CONTROL", enableMusic.Boolean);
	}
	private void OnSwitchAssist(bool isBool)
	{
		enableAssist.Boolean = isBool;
	}
    /// <summary>
    /// 退出按钮回调
    /// </summary>
	//退出游戏
	void OnClickQuitGame(GameObject go)
	{
		// Closing first restores the time scale before any scene change or exit message.
		CloseSetting();
		LevelType type = LevelSys.Instance.GetLevelType();
		// Each level type exits its own way. Normal and boss levels record statistics and return
		// to the battle entrance. PVP and treasure levels broadcast their own exit message,
		// endless levels start clearance, and GunKing adds one to its fail count.
		switch (type)
		{
			case LevelType.Level_Endless_Type:
				
				Messenger.Broadcast<bool>("MSG_LEVEL_BEGIN_CLEARANCE", true);
				break;
			case LevelType.Level_Normal_Type:
				DataStatistics.StatisticsChapterState(ChapterState.PauseExit, LevelSys.Instance.GetCurLevelID());
				HallSys.Instance.GotoScene(EntranceType.EntranceBattle);
				GuideMgr.Instance.SetExiteGame();
				break;
			case LevelType.Level_PVP_Type:
				Messenger.Broadcast("MSG_PVP_SET_EXIT");
				break;
			case LevelType.Level_Treasure_Type:
				Messenger.Broadcast("MSG_TREASURE_SET_EXIT");
				break;
			case LevelType.Level_Boss_type:
                HallSys.Instance.GotoScene(EntranceType.EntranceBattle);
			    GuideMgr.Instance.SetExiteGame();
                DataStatistics.StatisticsBossChallenge(ChapterState.PauseExit, LevelSys.Instance.GetCurLevelID());
				break;
			case LevelType.Level_GunKing_type:
				MatchDataMgr.Instance.GunkingFaile += 1;
				break;
		}
		// Sent for every level type, including those with no case above.
		Messenger.Broadcast<LevelType>("MSG_BATTLE_SET_EXT", type);
	}
    /// <summary>
    /// 关闭回调
    /// </summary>
	void OnClickContinue(GameObject go)
	{
		CloseSetting();
	}

	private void Awake()
	{
		// UpdateUI needs the task rows that InitComp builds, so InitComp must run first.
		base.Awake();
		InitComp();
		UpdateUI();
	}
    /// <summary>
    /// 暂停
    /// </summary>
	protected void Start()
	{
		//暂停时间
		timeScale = Time.timeScale;
		// Saves the current scale so it can be restored later. A zero scale is then treated as
		// "nothing to restore".
		Time.timeScale = 0;
	}
    /// <summary>
    /// 恢复
    /// </summary>
	void OnDestroy()
	{
		base.OnDestroy();
		// Restores only if CloseSetting has not already done so, since CloseSetting zeroes
		// timeScale after restoring. If the game was already paused at open, neither method
		// changes the time scale.
		if (timeScale != 0)
		{
			Time.timeScale = timeScale;
		}
	}
    /// <summary>
    /// 关闭设置界面
    /// </summary>
	public void CloseSetting()
	{
		//恢复时间
		if (timeScale != 0)
		{
			// Zeroing prevents OnDestroy from restoring a second time.
			Time.timeScale = timeScale;
			timeScale = 0;
		}
		UISettingMgr.Instance.Close();
	}
}
