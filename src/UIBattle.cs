/*
 * Drives the in-battle HUD. Awake finds child widgets by hierarchy path, and Register wires the
 * buttons, Messenger listeners and static events; OnDestroy removes the listeners and handlers it
 * lists. Update does nothing until SetBlackBoard supplies the player's blackboard. After that,
 * Update and FixedUpdate refresh the objective arrow, the enemy closeup trigger, the enemy health
 * bar and frame, reload progress, off-screen enemy markers, escort-vehicle progress and the boss
 * bar on every frame. The "EnableAutoFire" cvar is shared state: weapon changes, the auto-fire
 * switch, the closeup sequence and vehicle entry all read or write it. Messages such as
 * MSG_BATTLEUI_INITED trigger setup specific to the level type in InitStatus.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;using Debugger = LuaInterface.Debugger;

/// <summary>
/// A UIBase subclass. Its Awake, Start and OnDestroy call the base versions before doing their own
/// work.
/// </summary>
public class UIBattle : UIBase
{
	public UITask taskPanel;

	public Rocker RockerMove;
	public Rocker BtnFire;
	public UIButton BtnReload;
	public UIButton BtnChangeGun;
	public weapon_select Weapon_Selection;
	public UIDefSwitch View_Toggle;
	public TimeCount timeCount;
	public player_status PlayerStatus;
	public MuzzleSight Sight;
	public UIReload Reload;

	public UnityEngine.GameObject prompt1;
	public UIPrompt prompt2;
	public UIBloodItem bloodCar;

	public Branch branch;

	public UISprite success;
	public UISprite fail;

	public UnityEngine.GameObject EndlessHint;

	public BloodBoss bossBlood;

	public UITargetTip targetTip;
	public UITargetFinish targetFinish;
	public UITargetDialogue targetDialogue;

	public UIKillNumberForWin killNumberForWin;

	public UnityEngine.GameObject btnSetting;

	public UnityEngine.GameObject taskGo;
	
	public UILabel lblLevelTarget;

	public UIPanel blood;

	public UnityEngine.GameObject objInputWidget;
	/// <summary>
	/// Toggle found at "view_option". Its on/off state follows the EnableAutoFire cvar through
	/// OnAutoFireSwitch, UIAutoFireSwitchs and OnSetAutoFire.
	/// </summary>
	private UIDefSwitch AutoFireSwitch;

	public UIPanel Combo;

	public UnityEngine.GameObject Boom;
	public UnityEngine.GameObject Sniper;
	
	public UnityEngine.GameObject VehiclerBigGun;
	public UnityEngine.GameObject VehiclerSmallGun;

	public UnityEngine.GameObject HUDRoot;

	public UILabel endlessEnemyHint;

	public UnityEngine.GameObject BtnEnterVehicler;
	public UnityEngine.GameObject BtnExitVehicler;

	public UnityEngine.GameObject hint;

	/// <summary>
	/// Player blackboard assigned by SetBlackBoard. Update returns early while it is null, but most
	/// message handlers dereference it directly, so it must be set before those messages arrive.
	/// </summary>
	[HideInInspector]public AgentBlackBoard m_BlackBoard;

	/// <summary>
	/// IsNewBranch sets this for an enemy that has a closeup entry. UpdateBranch uses it once that
	/// enemy becomes visible, and OnBranchFinish clears it.
	/// </summary>
	private Agent VisibleBranch;
	private EnemyCloseup VisibleEnemyCloseConfig;

	UnityEngine.GameObject frame;
	UnityEngine.GameObject danger;
	UnityEngine.GameObject direct;
	UILabel itemMedical;
	UILabel directLabel;
	UILabel itemBombNumLabel;
	
	public UILabel highScore;
	public UILabel lastScore;
	public UnityEngine.GameObject gold;
	public UnityEngine.GameObject treasure;
	public UILabel endlessWave;
	public UILabel endlessTime;

	private bool once = true;


	private float[] times = new float[]{2.0f, 1f, 1.5f};
	/// <summary>
	/// Makes prompt2.InitPath run only once, on the first FixedUpdate that finds stay points while
	/// prompt2 is active.
	/// </summary>
	private bool init = true;
	private PlayerAttr playerAttr;
	private int LastWeaponID = -1;
	
	public Vector3 Aim { get; set; }

	/// <summary>
	/// With playSoundFirst, these are stage flags for PlaySound. The first stop is checked until
	/// reached, then the second; isUse turns false after both.
	/// </summary>
	private bool playSoundSecond = false;
	private bool isUse = true;

	private UIButton BtnShowTask;
	private UISprite arrowTask;
	private TweenPosition tp;

	private bool playSoundFirst = true;

	/// <summary>
	/// Cached distances from patrol point 0 to stay points 0 and 1. A value of zero means "not yet
	/// computed", and PlaySound fills each on first use.
	/// </summary>
	private float dis1;
	private float dis2;

	private UnityEngine.GameObject SniperClose;
	private UnityEngine.GameObject SniperZoom;
	
	/// <summary>
	/// Level-switch targets in the order their IDs appear in the level trigger string. UpdateDirect
	/// points the arrow at the first unfinished one.
	/// </summary>
	List<BaseSwitch> targetArrowList;

	/// <summary>
	/// Only the input-panel buttons that were active at Awake. UIfresh hides and re-shows exactly
	/// this set.
	/// </summary>
	private List<UIButton> inputPanelBtn = new List<UIButton>();

	/// <summary>
	/// Skulls and SkullsTween are parallel lists: index i in each refers to the same cloned marker.
	/// The pool only grows.
	/// </summary>
	List<GameObject> Skulls = new List<GameObject>();
	List<TweenAlpha>SkullsTween =new List<TweenAlpha>();
	
	/// <summary>
	/// WeaponDataUp compares m_CurWeaponType with m_LastWeaponType, so the fire-control layout
	/// changes only when the weapon type changes. m_LastWeaponType starts at 0.
	/// </summary>
	[HideInInspector]
	public int m_CurWeaponType;
	[HideInInspector]
	public int m_LastWeaponType;
	
	
	int index = 0;

	public UnityEngine.GameObject add;
	public UnityEngine.GameObject del;
	public UnityEngine.GameObject value;
	public UnityEngine.GameObject Tadd;
	public UnityEngine.GameObject Tdel;
	public UnityEngine.GameObject Tvalue;
	/// <summary>
	/// These static tuning values are stepped by the Click* handlers and printed by the show*
	/// methods. Being static, they are shared by every instance.
	/// </summary>
	public static float Tscope = 0;
	public UnityEngine.GameObject Ladd;
	public UnityEngine.GameObject Ldel;
	public UnityEngine.GameObject Lvalue;
	public static int MaxSpeed = 1;
	public static int LerpValue = 1;
	
	public UnityEngine.GameObject Smoothadd;
	public UnityEngine.GameObject Smoothdel;
	public UnityEngine.GameObject SmoothLabel;
	public static int SmoothValue = 1;
	
	public UnityEngine.GameObject Lineadd;
	public UnityEngine.GameObject Linedel;
	public UnityEngine.GameObject LineLabel;
	public static float LineValue = 1;
	
	private UIFullScreenEfx fullScreenEfx;

	public UnityEngine.GameObject btnBomb;
	public UnityEngine.GameObject btnCure;

	public UIReadLine loadingBar;
	
	[HideInInspector]
	public bool m_IsSniperUi = true;
	
	public UISprite m_RockerFireCcsp;

	/// <summary>
	/// True while a closeup sequence is running, which stops UpdateBranch from starting it again
	/// every frame. OnBranchFinish resets it, and restores LastAutoFire to the cvar.
	/// </summary>
	private bool IsBranchFinish;
	private bool LastAutoFire;
	private EnemyCloseup ABranch;

	/// <summary>
	/// Fetched lazily the first time a warning becomes active. tweener is one reusable alpha fade:
	/// SetAutoKill(false) keeps it alive so it can be restarted.
	/// </summary>
	private UISprite dangerBg;
	private UISprite dangerSp;
	private Tweener tweener;

	/// <summary>
	/// True while reload progress is shown. It lets UpdateReloading close the reload UI and show
	/// the sight exactly once after a reload ends.
	/// </summary>
	[HideInInspector]
	public bool bReloadProj = true;

	/// <summary>
	/// The player's own auto-fire preference. Sniper and bomb weapons force the cvar off, and this
	/// value restores it when a normal weapon is selected again.
	/// </summary>
	private bool m_AutomaticAttack = true;
	
	/// <summary>
	/// Only caches references, then calls Register. Register attaches handlers to objects found
	/// here, so this order must hold. The transform.Find lookups throw if a path is missing,
	/// because .gameObject is read from the result.
	/// </summary>
	void Awake()
	{
		base.Awake();

		PlayerStatus = UIHelper.SubComponentGet<player_status>(transform, "player_status");
		Sight = UIHelper.SubComponentGet<MuzzleSight>(transform, "muzzle_sight");
		Reload = UIHelper.SubComponentGet<UIReload>(transform, "reload");

		success = UIHelper.SubComponentGet<UISprite>(transform, "sprMissionSuccess");
		fail = UIHelper.SubComponentGet<UISprite>(transform, "sprMissionDefeat");

		HUDRoot = UIHelper.Child(transform, "hud_root").gameObject;
		AutoFireSwitch = UIHelper.SubComponentGet<UIDefSwitch>(transform, "view_option");
		btnSetting = transform.Find("btn_setting").gameObject;

		fullScreenEfx = transform.GetComponentInChildren<UIFullScreenEfx>();
		
		BtnFire = UIHelper.SubComponentGet<Rocker>(transform, "RockerFire");
		lblLevelTarget = UIHelper.SubComponentGet<UILabel>(transform, "LevelTarget");
		taskGo = transform.Find("task").gameObject;

		RockerMove = UIHelper.SubComponentGet<Rocker>(transform, "RockerMove");
		objInputWidget = UIHelper.Child(transform, "inputpanel").gameObject;
		Weapon_Selection = UIHelper.SubComponentGet<weapon_select>(transform, "weapon");
		
		EndlessHint = UIHelper.Child(transform, "OtherEffect/hint").gameObject;
		endlessEnemyHint = UIHelper.SubComponentGet<UILabel>(transform, "OtherEffect/left_enemys/Label");
		highScore = UIHelper.SubComponentGet<UILabel>(transform, "OtherEffect/highest_score/Label");
		endlessWave = UIHelper.SubComponentGet<UILabel>(transform, "OtherEffect/waveBG/wave");
		endlessTime = UIHelper.SubComponentGet<UILabel>(transform, "OtherEffect/waveBG/time");

		BtnReload = UIHelper.SubComponentGet<UIButton>(transform, "inputpanel/btn_reload");
		BtnChangeGun = UIHelper.SubComponentGet<UIButton>(transform, "inputpanel/btn_change");
		BtnEnterVehicler = UIHelper.Child(transform, "inputpanel/btn_enter").gameObject;
		BtnExitVehicler = UIHelper.Child(transform, "inputpanel/btn_exit").gameObject;
		itemBombNumLabel = UIHelper.SubComponentGet<UILabel>(transform, "inputpanel/btn_bomb/Label");
		itemMedical = UIHelper.SubComponentGet<UILabel>(transform, "inputpanel/btn_props2/Label");
		btnBomb = transform.Find("inputpanel/btn_bomb").gameObject;
		btnCure = transform.Find("inputpanel/btn_props2").gameObject;
		// Inactive children are skipped here, so UIfresh never activates them later.
		for (int i = 0; i < objInputWidget.transform.childCount; i++)
		{
			if (objInputWidget.transform.GetChild(i).gameObject.activeSelf)
			{
				inputPanelBtn.Add(objInputWidget.transform.GetChild(i).GetComponent<UIButton>());
			}
		}
		
		prompt1 = UIHelper.Child(transform, "DefendEffect/prompt1").gameObject;
		prompt2 = UIHelper.SubComponentGet<UIPrompt>(transform, "DefendEffect/prompt2");
		bloodCar = UIHelper.SubComponentGet<UIBloodItem>(transform, "DefendEffect/blood_item_car");
		gold = UIHelper.Child(transform, "DefendEffect/gold").gameObject;
		treasure = UIHelper.Child(transform, "DefendEffect/treasure").gameObject;

		branch = UIHelper.SubComponentGet<Branch>(transform, "NormalEffect/NewBranch");
		bossBlood = UIHelper.SubComponentGet<BloodBoss>(transform, "NormalEffect/blood_item_boss");
		blood = UIHelper.SubComponentGet<UIPanel>(transform, "NormalEffect/blood_item");
		Combo = UIHelper.SubComponentGet<UIPanel>(transform, "NormalEffect/combo");
		hint = UIHelper.Child(transform, "NormalEffect/skull").gameObject;
		frame = transform.Find("NormalEffect/frame").gameObject;
		danger = transform.Find("NormalEffect/danger").gameObject;
		direct = transform.Find("NormalEffect/direct").gameObject;
		directLabel = direct.GetComponentInChildren<UILabel>();
		loadingBar = transform.Find("NormalEffect/loading_bar").GetComponent<UIReadLine>();
		
		Boom = UIHelper.Child(transform, "NormalEffect/boom").gameObject;

		Sniper = UIHelper.Child(transform, "NormalEffect/Sniper").gameObject;
		SniperClose = UIHelper.Child(transform, "NormalEffect/Sniper/btn_close").gameObject;
		SniperZoom = UIHelper.Child(transform, "NormalEffect/Sniper/btn_multiple").gameObject;
		
		VehiclerBigGun = UIHelper.Child(transform, "muzzle_sight/tank").gameObject;
		VehiclerSmallGun = UIHelper.Child(transform, "muzzle_sight/tank2").gameObject;

		arrowTask = UIHelper.SubComponentGet<UISprite>(transform, "task/anchor/btn_task/Sprite");
		taskPanel = UIHelper.SubComponentGet<UITask>(transform, "task/anchor/taskMajor");
		// Tween that slides the task panel. HideTask plays it, and Register hooks its finish
		// callback.
		tp = taskPanel.GetComponent<TweenPosition>();
		BtnShowTask = UIHelper.SubComponentGet<UIButton>(transform, "task/anchor/btn_task");
		targetTip = UIHelper.SubComponentGet<UITargetTip>(transform, "TargetPanel/tip");
		targetFinish = UIHelper.SubComponentGet<UITargetFinish>(transform, "TargetPanel/finish");
		targetDialogue = UIHelper.SubComponentGet<UITargetDialogue>(transform, "TargetPanel/dialogue");
		
		killNumberForWin = transform.Find("WinConditionPanel/KillNumber").GetComponent<UIKillNumberForWin>();

		timeCount = UIHelper.SubComponentGet<TimeCount>(transform, "sprite_timeBG/timecount");
		
		m_RockerFireCcsp = UIHelper.SubComponentGet<UISprite>(transform, "RockerFire/Bg/Center/Ccsp");
		

		Register();
	}

	void Register()
	{
		// Assigning onClick replaces any existing delegate instead of adding one, unlike the
		// AddClickCallback helpers.
		UIEventListener.Get(BtnReload.gameObject).onClick = PlayerControlsMobile.OnReload;
		UIHelper.AddClickCallbackSelf(BtnChangeGun.transform, ChangeGun);
		UIHelper.AddClickCallback(transform, "inputpanel/btn_jump", PlayerControlsMobile.Jump);
		UIHelper.AddClickCallbackSelf(btnCure.transform, this.UseItem);
		UIHelper.AddClickCallbackSelf(btnBomb.transform, this.UseItem);
		UIHelper.AddClickCallbackSelf(BtnShowTask.transform, this.HideTask);
		// Every finished slide flips the task arrow 180 degrees, so it points the opposite way for
		// the next toggle.
		tp.AddOnFinished(() =>
		{
			arrowTask.transform.Rotate(0,0,180);
		}
		);

		UIHelper.AddClickCallback(transform, "btn_setting", OnClickSetting);
		
		UIEventListener.Get(BtnEnterVehicler).onClick = OnEnterVehicler;
		UIEventListener.Get(BtnExitVehicler).onClick = OnExitVehicler;
		
		UIEventListener.Get(SniperClose).onClick = CloseSniper;
		UIEventListener.Get(SniperZoom).onClick = ChangeFOVAngle;

		// The switch and m_AutomaticAttack both start from the current EnableAutoFire cvar.
		AutoFireSwitch.SetState(CVar.GetSafeCvar("EnableAutoFire", true).Boolean, OnAutoFireSwitch);
		m_AutomaticAttack = CVar.GetSafeCvar("EnableAutoFire", true).Boolean;

		Messenger.AddListener("MSG_BATTLEUI_INITED", InitStatus);
		Messenger.AddListener<Agent>("MSG_BATTLEITEM_USE", OnBattleItemUse);
		Messenger.AddListener<bool, int>("MSG_EARLYWARNING_ISENTER", ShowDanger);
		Messenger.AddListener<Agent>("MSG_ENEMY_BORN", IsNewBranch);
		Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRelive);
		Messenger.AddListener<bool>("MSG_AUTOFIRE_CONTROL", OnSetAutoFire);
		Messenger.AddListener<UIEfxType, float>("MSG_PLAY_UI_FULLSCREEN_EFX", OnFullScreenEfx);
		Messenger.AddListener("MSG_DATA_UPDATE", OnBuyGoods);
		Messenger.AddListener<TrapTrigger.TrapMSGData>("MSG_TRAP_PROGRESS", OnTrapProgress);
		Messenger.AddListener("MSG_WEAPON_DATA_UPDATE", WeaponDataUp);

		// Static event. UpdateBranch removes this handler during a closeup to block stick input,
		// and OnBranchFinish adds it back.
		Rocker.RockerEvent += PlayerControlsMobile.OnRockerEvent;
		Weapon_Selection.OnChangeGun += PlayerControlsMobile.OnChangeWeapon;

		AppearLensMgr.toFinishCall += branch.Show;
		
		Branch.Finish += OnBranchFinish;
	}

	void Start()
	{
		base.Start();

		// The bomb label shows item 1002 and the medical label shows item 1001. OnBuyGoods and
		// OnBattleItemUse use the same IDs.
		itemBombNumLabel.text = ItemMgr.Instance.GetItemNum(1002).ToString();
		itemMedical.text = ItemMgr.Instance.GetItemNum(1001).ToString();

		// WeaponDataUp dereferences the blackboard, so it is skipped until SetBlackBoard has run.
		// Later refreshes come from MSG_WEAPON_DATA_UPDATE.
		if (m_BlackBoard != null)
		{
			WeaponDataUp();
		}
	}

	void OnDestroy()
	{
		base.OnDestroy();

		Messenger.RemoveListener("MSG_BATTLEUI_INITED", InitStatus);
		Messenger.RemoveListener<Agent>("MSG_BATTLEITEM_USE", OnBattleItemUse);
		Messenger.RemoveListener<bool, int>("MSG_EARLYWARNING_ISENTER", ShowDanger);
		Messenger.RemoveListener<Agent>("MSG_ENEMY_BORN", IsNewBranch);
		Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRelive);
		Messenger.RemoveListener<bool>("MSG_AUTOFIRE_CONTROL", OnSetAutoFire);
		Messenger.RemoveListener("MSG_DATA_UPDATE", OnBuyGoods);
		Messenger.RemoveListener<TrapTrigger.TrapMSGData>("MSG_TRAP_PROGRESS", OnTrapProgress);
		Messenger.RemoveListener("MSG_WEAPON_DATA_UPDATE", WeaponDataUp);

		Rocker.RockerEvent -= PlayerControlsMobile.OnRockerEvent;
		Weapon_Selection.OnChangeGun -= PlayerControlsMobile.OnChangeWeapon;

		AppearLensMgr.toFinishCall -= branch.Show;
		Branch.Finish -= OnBranchFinish;

		// Drops any active warning IDs, so a destroyed HUD keeps no danger state.
		earlyWarnings.Clear();
	}

	void Update()
	{
		// Nothing below can run without the player's blackboard.
		if (m_BlackBoard == null)
		{
			return;
		}
		UpdateDirect();
		UpdateBranch();

		// A dangerous enemy without model data ends the whole frame here, so reload progress and
		// the weapon-change flag are not updated either.
		if (m_BlackBoard.DangerousEnemy != null && m_BlackBoard.DangerousEnemy.BlackBoard.ModelData == null)
        {
            return;
        }
		
		// Only non-boss targets get the floating health bar, the frame and a red sight. Bosses use
		// bossBlood in FixedUpdate instead. With a boss or no target, the bar and frame are hidden
		// and the sight turns white.
		if (m_BlackBoard.DangerousEnemy != null && m_BlackBoard.DangerousEnemy.BlackBoard.ModelData.EAttr.boss != (int)EnemyBossType.BOSS)
		{
			Agent a = m_BlackBoard.DangerousEnemy;
			blood.Show();
			frame.SetActive(true);
			SetBloodScale(a);
			ShowFrame(a);
			Sight.SetColor(Color.red);
        }
		else
		{
			if (blood != null)
			{
				blood.Hide();
			}

			if (frame != null)
			{
				frame.SetActive(false);
			}
			
			Sight.SetColor(Color.white);
		}
		
		// UpdateReloading can set CanChange to false, but the next assignment sets the final value
		// for the frame.
		UpdateReloading();
		
		Weapon_Selection.CanChange = m_BlackBoard.Owner.WeaponComponent.CanChangeWeapon();
	}


	public void FixedUpdate()
    {
		UpdateSkulls();

		// Escort tracking only runs in guard levels that have a current owner.
		if (LevelSys.Instance.GetCurOwner() != null && LevelSys.Instance.GetLevelType() == LevelType.Level_Guard_Type)
		{
			AgentOther tramcar = LevelSys.Instance.GetCurOwner() as AgentOther;
			// Only a friendly tank counts as the escorted vehicle. InitPath reads StayPoints[0]
			// and [1], so such levels need at least two stay points.
			if (tramcar != null && tramcar.Team == TeamType.Good && tramcar.AgentType == EAgentType.Tank)
			{
				if (tramcar.BlackBoard.StayPoints.Count != 0 && prompt2.gameObject.activeSelf)
				{
					if (init)
					{
						prompt2.InitPath(tramcar.BlackBoard.PatrolPoint, tramcar.BlackBoard.StayPoints[0], tramcar.BlackBoard.StayPoints[1]);
						init = false;
					}
					prompt2.RefreshUI(tramcar);
				}
			}

			// PlaySound returns on a null tramcar by itself. Once both stops have been reached,
			// isUse ends these checks for good.
			if (isUse)
			{
				PlaySound(tramcar);
			}
		}

		// The boss bar is filled from the boss attributes only when it is first activated; after
		// that only its health is refreshed each step. It is hidden whenever no boss exists.
		if (BattleMgr.Ins.GetBoss() != null)
		{
			if (!bossBlood.gameObject.activeSelf)
			{
				bossBlood.gameObject.SetActive(true);
				EnemyAttr attr = BattleMgr.Ins.GetBoss().BlackBoard.ModelData.EAttr;
				bossBlood.SetBossBlood(attr.name, 5, attr.hp);
			}

			bossBlood.Refresh(BattleMgr.Ins.GetBoss().BlackBoard.Health);
		}
		else
		{
			bossBlood.gameObject.SetActive(false);
		}
    }
	
	private	void UseItem(GameObject go)
	{
		PlayerControlsMobile.UseItem(go);
	}
	
	void ChangeGun(GameObject go)
	{
		Weapon_Selection.ChangeNext();
	}
	
	public void OnEnterVehicler(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		Messenger.Broadcast<bool>("MSG_DRIVE_VEHICLER", true);
	}

	public void OnExitVehicler(GameObject go)
	{
		Messenger.Broadcast<bool>("MSG_DRIVE_VEHICLER", false);
	}
	
	void HideTask(GameObject go)
	{
		// An exact local x of -202 is treated as the starting end of the slide. From there the
		// tween plays forward; from any other position it plays in reverse.
		if (tp.transform.localPosition.x == -202)
			tp.PlayForward();
		else
			tp.PlayReverse();
	}
	
	void OnClickSetting(GameObject go)
	{
		UISettingMgr.Instance.LoadUI();
	}
	
	/// <summary>
	/// Passes false, so closing the scope by button fires no shot.
	/// </summary>
	void CloseSniper(UnityEngine.GameObject obj)
	{
		CloseSniper(false);
	}
	
	void ChangeFOVAngle(UnityEngine.GameObject obj)
	{
	}


	void ClickAdd(UnityEngine.GameObject go)
	{
		MaxSpeed++;
		showSpeed();
	}

	void ClickDel(UnityEngine.GameObject go)
	{
		// MaxSpeed never goes below 1 through this handler.
		if (MaxSpeed > 1)
		{
			MaxSpeed--;
			showSpeed();
		}
	}

	void ClickTAdd(UnityEngine.GameObject go)
	{
		Tscope += 0.05f;
		showTScord();
	}

	void ClickTDel(UnityEngine.GameObject go)
	{
		// Tscope moves in steps of 0.05 and is only decreased while it is above zero.
		if (Tscope > 0)
		{
			Tscope -= 0.05f;
			showTScord();
		}
	}

	void ClickLAdd(UnityEngine.GameObject go)
	{
		// With ClickLDel, this keeps LerpValue within 0 to 2.
		if (LerpValue < 2)
		{
			LerpValue += 1;
			showLerp();
		}
	}

	void ClickLDel(UnityEngine.GameObject go)
	{
		if (LerpValue > 0)
		{
			LerpValue -= 1;
			showLerp();
		}
	}
	
	void ClickSmoothAdd(UnityEngine.GameObject go)
	{
		SmoothValue += 1;
		showSmooth();
	}

	void ClickSmoothDel(UnityEngine.GameObject go)
	{
		// SmoothValue has a floor of 0 and no ceiling.
		if (SmoothValue > 0)
		{
			SmoothValue -= 1;
			showSmooth();
		}
	}
	
	void ClickLineAdd(UnityEngine.GameObject go)
	{
		LineValue += 0.1f;
		showLine();
	}

	void ClickLineDel(UnityEngine.GameObject go)
	{
		// LineValue moves in steps of 0.1 and is only decreased while it is above zero.
		if (LineValue > 0)
		{
			LineValue -= 0.1f;
			showLine();
		}
	}

	/// <summary>
	/// Pushes live gun data to the weapon selector, then re-lays the fire controls only when the
	/// weapon type differs from the previous call.
	/// </summary>
	private void WeaponDataUp()
	{
		Weapon_Selection.RefershRealTimeGunData(m_BlackBoard.GunData);

		m_CurWeaponType = m_BlackBoard.GunData.WeaponConfig.weaponType;
		if (m_LastWeaponType != m_CurWeaponType )
		{
			int prevWeaponType = m_LastWeaponType;
			m_LastWeaponType = m_CurWeaponType;

			// Sniper and bomb weapons always show the manual fire button and hide the auto-fire
			// switch. The saved auto-fire preference is read into m_AutomaticAttack first, unless the
			// previous weapon already forced it off, so the other branch can restore it when
			// switching back. The cvar itself is then forced off.
			if (m_CurWeaponType == (int)WEAPON_TYPE.TYPE_SNIPER)
			{
				if (prevWeaponType != (int)WEAPON_TYPE.TYPE_BOMB)
					m_AutomaticAttack = CVar.GetSafeCvar("EnableAutoFire", true).Boolean;
				UIAutoFireSwitchs("kaijing", true, false, false, false);
			}
			else if (m_CurWeaponType == (int)WEAPON_TYPE.TYPE_BOMB)
			{
				if (prevWeaponType != (int)WEAPON_TYPE.TYPE_SNIPER)
					m_AutomaticAttack = CVar.GetSafeCvar("EnableAutoFire", true).Boolean;
				UIAutoFireSwitchs("shoulei", true, false, false, false);
			}
			else
			{
				// With m_AutomaticAttack true, the fire button is hidden, the switch is on and
				// visible, and the cvar becomes true. With false, the fire button shows, the
				// switch is off and the cvar becomes false.
				UIAutoFireSwitchs("kaihuo1_1", !m_AutomaticAttack, m_AutomaticAttack, true, m_AutomaticAttack);
			}
		}
	}
	
	/// <summary>
	/// Player toggled the switch: remember the choice and apply the normal-weapon layout with it.
	/// </summary>
	void OnAutoFireSwitch(bool isOn)
	{
		m_AutomaticAttack = isOn;
		UIAutoFireSwitchs("kaihuo1_1", !isOn, isOn, true, isOn);
	}
	
	/// <summary>
	/// Arguments in order: sprite name for the fire button centre, fire button visibility, switch
	/// state, switch visibility, and the value written to the EnableAutoFire cvar.
	/// </summary>
	void UIAutoFireSwitchs(string BtnFireImg, bool isBtnFire, bool isAutoFire, bool isBtnAutoFire, bool EnableAutoFire)
	{
		BtnFire.SetCenterSp(BtnFireImg);
		BtnFire.gameObject.SetActive(isBtnFire);
		AutoFireSwitch.SetOnOff(isAutoFire);
		AutoFireSwitch.gameObject.SetActive(isBtnAutoFire);
		CVar.GetSafeCvar("EnableAutoFire", true).Boolean = EnableAutoFire;
	}

	/// <summary>
	/// Handler for MSG_BATTLEUI_INITED. It needs m_BlackBoard. It sets up the health display, the
	/// boss bar, panels for the level type, the weapon list, objective arrows and the item buttons.
	/// </summary>
	private void InitStatus()
	{
		playerAttr = m_BlackBoard.ModelData.PAttr;
		PlayerStatus.Init(m_BlackBoard.Health, (int)m_BlackBoard.BaseSetup.MaxHealth, playerAttr.heroName);
		
		//boss 存在
		if (BattleMgr.Ins.GetBoss() != null)
		{
			EnemyAttr attr = BattleMgr.Ins.GetBoss().BlackBoard.ModelData.EAttr;
			bossBlood.SetBossBlood(attr.name, 5, attr.hp);
			bossBlood.gameObject.SetActive(true);
		}
		
		//运镖特殊
		if (LevelSys.Instance.GetLevelType() == LevelType.Level_Guard_Type)
		{
			prompt1.gameObject.SetActive(true);
			gold.SetActive(true);
		}
		else if (LevelSys.Instance.GetLevelType() == LevelType.Level_Endless_Type)
		{
			// Endless levels hide the task, timer and target label, show the score and wave-time
			// widgets, and start the gold label empty.
			taskPanel.transform.parent.gameObject.SetActive(false);
			highScore.transform.parent.gameObject.SetActive(true);
			lastScore.transform.parent.gameObject.SetActive(true);
			timeCount.transform.parent.gameObject.SetActive(false);
			endlessTime.transform.parent.gameObject.SetActive(true);
			lblLevelTarget.gameObject.SetActive(false);
			
			gold.GetComponentInChildren<UILabel>().text = string.Empty;
			gold.SetActive(true);
			treasure.SetActive(true);
        }
		else if (LevelSys.Instance.GetLevelType() == LevelType.Level_Boss_type)
		{
			taskPanel.transform.parent.gameObject.SetActive(false);
			lblLevelTarget.gameObject.SetActive(false);
		}
		else if (LevelSys.Instance.GetLevelType() == LevelType.Level_Weapon_Master)
		{
			Weapon_Selection.ForBidClick(true);
			BtnChangeGun.gameObject.SetActive(false);
		}
		
		//主角武器特殊
		if (LevelSys.Instance.GetLevelType() == LevelType.Level_Weapon_Master)
		{
			Weapon_Selection.SetCurWeaponShow((int)m_BlackBoard.TempGunData.WeaponID);
		}
		else
        {
            List<GunData> lockGun = GunMgr.Instance.GetEquipGunByLimit(LevelSys.Instance.GetLockGunArray());
            lockGun.Sort((x, y) =>
            {
                return x.WeaponConfig.weaponType.CompareTo(y.WeaponConfig.weaponType);
            });

            Weapon_Selection.SetState(lockGun);
		}
		
		InitLevelTargetArrow();
		
		btnBomb.SetActive(LevelSys.Instance.CanUseGrenades());
		btnCure.SetActive(LevelSys.Instance.CanUseCure());
	}

	private void OnTrapProgress(TrapTrigger.TrapMSGData data)
	{
		// Treasure traps never drive the loading bar.
		if (data.trapType != TrapTrigger.ETrapType.Treasure)
		{
			if (data.isSuccess)
			{
				loadingBar.gameObject.SetActive(false);
			}
			else
			{
				if (loadingBar != null && data != null)
				{
					if (!loadingBar.gameObject.activeSelf)
					{
						loadingBar.gameObject.SetActive(true);
					}

					// Stay updates progress. Exit hides the bar only if the player left before
					// passTime reached allTime; a completed Exit leaves it to the success message.
					if (data.trapEvent == TrapTrigger.ETrapEvent.Stay)
					{
						loadingBar.SetTime(data.passTime, data.allTime);
					}
					else if (data.trapEvent == TrapTrigger.ETrapEvent.Exit)
					{
						if (data.passTime < data.allTime)
						{
							loadingBar.gameObject.SetActive(false);
						}
					}
				}
			}
		}
	}
	
	private void OnPlayerRelive(Agent agent)
	{
		if (agent.IsOwner)
		{
			playerAttr = m_BlackBoard.ModelData.PAttr;
			PlayerStatus.Init(m_BlackBoard.Health, (int)m_BlackBoard.BaseSetup.MaxHealth, playerAttr.heroName);
		}
	}

	/// <summary>
	/// Each enemy ID gets its closeup only once: lens state 0 is switched to 1 here. The closeup
	/// itself starts later in UpdateBranch, when the enemy becomes visible.
	/// </summary>
	private void IsNewBranch(Agent agent)
	{
		EnemyAttr attr = agent.BlackBoard.ModelData.EAttr;
		if (BattleMgr.Ins.BranchDic != null && BattleMgr.Ins.BranchDic.ContainsKey(attr.id) && agent.IsAlive)
		{
			if (AppearLensMgr.Instance.GetEeneyLensState(attr.id) == 0)
			{
				AppearLensMgr.Instance.SetEeneyLensState(attr.id, 1);
				
				ABranch = BattleMgr.Ins.BranchDic[attr.id];
				VisibleBranch = agent;
				VisibleEnemyCloseConfig = BattleMgr.Ins.BranchDic[attr.id];
				branch.transform.Find("info/info2/content").GetComponent<UILabel>().text = ABranch.enemyDesc;
				branch.transform.Find("info/info1/content").GetComponent<UILabel>().text = ABranch.name;
			}
		}
	}
	
	List<int> earlyWarnings = new List<int>();
	
	/// <summary>
	/// earlyWarnings holds the active warning IDs. Add keeps duplicates and Remove deletes one
	/// entry, so an ID entered twice needs two exits before the warning clears.
	/// </summary>
	void ShowDanger(bool isBool, int earlyWarningId)
	{
		if (isBool)
		{
			earlyWarnings.Add(earlyWarningId);
		}
		else
		{
			if (earlyWarnings.Contains(earlyWarningId))
			{
				earlyWarnings.Remove(earlyWarningId);
			}
		}

		// While any warning is active, the danger sprites are fully opaque and any running fade is
		// paused.
		if (earlyWarnings.Count > 0)
		{
			danger.SetActive(true);
			if (dangerBg == null)
			{
				dangerBg = danger.GetComponent<UISprite>();
				dangerSp = danger.transform.GetChild(0).GetComponent<UISprite>();
			}
			else
			{
				if (tweener != null)
				{
					tweener.Pause();
				}

				dangerBg.color = Color.white;
				dangerSp.color = Color.white;
			}
		}
		else
		{
			// With no warnings left, the sprites fade from alpha 1 to 0 over one second. The fade
			// is created on first use and restarted afterwards; the danger object stays active at
			// alpha 0.
			if (tweener != null)
			{
				tweener.ChangeStartValue(new Color(1, 1, 1, 1)).Restart();
			}
			else
			{
				Color myColor = Color.white;
				tweener = DOTween.ToAlpha(()=>myColor, x=>myColor = x, 0f, 1f).OnUpdate(()=>
				  {
				  	dangerBg.color = myColor;
				  	dangerSp.color = myColor;
				  }).SetAutoKill(false);
			}
		}
	}
	
	private void OnBuyGoods()
	{
		int num = ItemMgr.Instance.GetItemNum(1001);
		itemMedical.text = (num != 0) ? num.ToString() : "0";
		int num2 = ItemMgr.Instance.GetItemNum(1002);
		itemBombNumLabel.text = (num2 != 0) ? num2.ToString() : "0";
	}

	private void OnBattleItemUse(Agent agent)
	{
		// Only item use by the player's own agent refreshes the counts.
		if (agent.IsOwner)
		{
			itemMedical.text = ItemMgr.Instance.GetItemNum(1001).ToString();
			itemBombNumLabel.text = ItemMgr.Instance.GetItemNum(1002).ToString();
		}
	}
	
	/// <summary>
	/// Only changes the switch and the fire button. It writes neither the cvar nor
	/// m_AutomaticAttack, unlike UIAutoFireSwitchs.
	/// </summary>
	private void OnSetAutoFire(bool isOn)
	{
		AutoFireSwitch.SetOnOff(isOn);
		BtnFire.gameObject.SetActive(!isOn);
	}

	private void OnFullScreenEfx(UIEfxType type, float time)
	{
		if (fullScreenEfx != null)
		{
			fullScreenEfx.ShowEfx(type, time);
		}
	}

	/// <summary>
	/// Undoes UpdateBranch step by step. It reads VisibleBranch before clearing it, so it relies on
	/// a closeup having been started.
	/// </summary>
	private void OnBranchFinish()
	{
		Rocker.RockerEvent += PlayerControlsMobile.OnRockerEvent;
		VisibleBranch.BlackBoard.bRealiving = false;
		
		AppearLensMgr.Instance.FinishLens();
		IsBranchFinish = false;
		VisibleBranch = null;
		VisibleEnemyCloseConfig = null;
		
		AISystem.Instance.ResumeAllAI();
		
		CVar.GetSafeCvar("EnableAutoFire", true).Boolean = LastAutoFire;
		
		Sight.Show();
		Sight.gameObject.SetActive(true);
	}

	private void UpdateReloading()
    {
		// ReloadEndTime is measured on the level clock. With an end of 12.5 and a current time of
		// 11, 1.5 seconds remain and are shown against reloadSpeed, while the sight stays hidden.
		if (m_BlackBoard.ReloadEndTime - Time.timeSinceLevelLoad >= 0)
        {
			Reload.UpdatePro(m_BlackBoard.ReloadEndTime - Time.timeSinceLevelLoad, m_BlackBoard.GunData.curAttr.reloadSpeed);
            Sight.Hide();
            Weapon_Selection.CanChange = false;
            bReloadProj = true;
        }
		else if (bReloadProj)
        {
            bReloadProj = false;
            Reload.Close();
            Sight.Show();
        }
    }

	void InitLevelTargetArrow()
	{
		LevelAttr levelAttr = LevelSys.Instance.GetCurLevelAttr();
		// Rebuilt on each call, so the objective arrow only follows targets from the current level
		// attributes.
		targetArrowList = new List<BaseSwitch>();
		//关卡目的地
		string levelTrigger = levelAttr.levelTrigger;
		lblLevelTarget.text = levelTrigger;

		CustomVictoryComp vicComp = LevelSys.Instance.GetPlayMode().GetComponent<CustomVictoryComp>(ModeComponentType.COMP_VICTORY);
        if (vicComp != null)
        {
            switch (vicComp.GetCurCondition().id)
            {
                case VictoryConditionType.KillApointEnemy:
                case VictoryConditionType.TriggerFinish:
                    AddLevelTargetPoint(levelAttr.triggerID);
                    break;
                case VictoryConditionType.KillEnemyNumber:
                    killNumberForWin.gameObject.SetActive(true);
                    int num = 0;
                    // If param[0] does not parse, the required kill count stays 0.
                    int.TryParse(vicComp.GetCurCondition().param[0], out num);
                    killNumberForWin.SetNeedKillNumber(num);
                    break;
                default:
                    break;
            }
        }
        else
        {
			// Without a custom victory component, the objective arrow is hidden. The other
			// condition types leave it as it is.
			direct.SetActive(false);
        }
		
	}
	
	void AddLevelTargetPoint(string points)
	{
		if (!string.IsNullOrEmpty(points))
		{
			// Takes a comma-separated list of switch IDs: "12,15" yields up to two targets.
			// int.Parse throws on a non-numeric entry, and IDs with no switch are skipped.
			string[] pointArray = points.Split(new char[1] { ',' });

			for (int i = 0; i < pointArray.Length; i++)
			{
				BaseSwitch luaSwitch = LevelSwitchMgr.Instance.GetLevelSwitchByID(int.Parse(pointArray[i]));
				if (luaSwitch != null)
				{
					targetArrowList.Add(luaSwitch);
				}
			}

			if (targetArrowList.Count > 0)
			{
				direct.SetActive(true);
				Aim = targetArrowList[0].transform.position;
			}
		}
		else
		{
			direct.SetActive(false);
		}
	}
	
	void UpdateBranch()
	{
		// The closeup begins on the first frame the recorded enemy's bounds are visible to the
		// main camera. AI is paused, the auto-fire cvar is saved and turned off, stick input is
		// unhooked, and the lens is shown.
		if (VisibleBranch != null && !IsBranchFinish && PlayerStatus.IsVisibleFrom(VisibleBranch.Bounds, GameCamera.Instance.MainCamera))
        {
                AISystem.Instance.PauseAllAI();
                
				IsBranchFinish = true;
				LastAutoFire = CVar.GetSafeCvar("EnableAutoFire", true).Boolean;

				CVar.GetSafeCvar("EnableAutoFire", true).Boolean = false;
				Sight.gameObject.SetActive(false);
				Rocker.RockerEvent -= PlayerControlsMobile.OnRockerEvent;
				VisibleBranch.BlackBoard.bRealiving = true;
				AppearLensMgr.Instance.ShowLens(VisibleBranch.GameObject, VisibleEnemyCloseConfig);

				Sight.Hide();
		}
	}

	void UpdateDirect()
	{
		if (!direct.activeSelf)
		{
			return;
		}
		for (int i = 0; i < targetArrowList.Count; i++)
		{
			// Aim goes to the first unfinished target, so targets are taken in list order.
			if (!targetArrowList[i].IsFinish())
			{
				Aim = targetArrowList[i].transform.position;
				break;
			}
		}

		// The arrow is hidden once the last target is finished, but the rest of this frame still
		// runs.
		if (targetArrowList.Count == 0 || targetArrowList[targetArrowList.Count - 1].IsFinish())
		{
			direct.SetActive(false);
		}

		// A zero Aim is treated as "no target yet".
		if (Aim == Vector3.zero)
		{
			return;
		}

		// The distance is truncated to whole metres, and the label is rewritten only when that
		// number changes.
		int len = (int)Vector3.Distance(m_BlackBoard.Owner.Position, Aim);

		if (len != directLen)
		{
			directLen = len;

			string text = ConstStringTable.GetNumIntern(len);
			directLabel.text = text + "m";
		}

		Vector3 direction = Aim - m_BlackBoard.Owner.Position;  
		direction.y = 0;
		Quaternion targetDir = Quaternion.LookRotation(direction);
		// Rotates by the difference between the wanted angle and the current z angle. With a
		// player yaw of 90, a target yaw of 30 and a current z of 0, the arrow turns by 60.
		direct.transform.RotateAround(Sight.transform.localPosition, Sight.transform.forward, m_BlackBoard.Owner.Transform.rotation.eulerAngles.y - targetDir.eulerAngles.y - direct.transform.rotation.eulerAngles.z);
	}
	
	/// <summary>
	/// Last distance written to the label. The value -1 forces the first update.
	/// </summary>
	int directLen = -1;

	void PlaySound(AgentOther tramcar)
	{
		if (tramcar == null)
		{
			return;
		}
		
		if (playSoundFirst)
		{
			float d1 = Vector3.Distance(tramcar.Position, tramcar.BlackBoard.PatrolPoint[tramcar.BlackBoard.StayPoints[0]]);
			if (dis1 == 0)
			{
				dis1 = Vector3.Distance(tramcar.BlackBoard.PatrolPoint[0], tramcar.BlackBoard.PatrolPoint[tramcar.BlackBoard.StayPoints[0]]);
			}

			// A stop counts as reached when the remaining distance is under 3% of that stop's
			// distance from patrol point 0. With dis1 at 200, the vehicle must be within 6 units.
			if (d1 / dis1 < 0.03f)
			{
				tramcar.SoundPlay(tramcar.SoundSetup.Use[0]);
				playSoundFirst = false;
				playSoundSecond = true;
				StartCoroutine(playGoldAddAnim(0, 250));
			}
		}

		if (playSoundSecond)
		{
			float d2 = Vector3.Distance(tramcar.Position, tramcar.BlackBoard.PatrolPoint[tramcar.BlackBoard.StayPoints[1]]);
			if (dis2 == 0)
			{
				dis2 = Vector3.Distance(tramcar.BlackBoard.PatrolPoint[0], tramcar.BlackBoard.PatrolPoint[tramcar.BlackBoard.StayPoints[1]]);
			}
			// Second stop: play the sound again and count the gold from 250 up to 500.
			if (d2 / dis2 < 0.03f)
			{
				tramcar.SoundPlay(tramcar.SoundSetup.Use[0]);
				playSoundSecond = false;
				StartCoroutine(playGoldAddAnim(250, 500));
			}
		}

		if (!playSoundFirst && !playSoundSecond)
		{
			isUse = false;
		}
	}
    
    /// <summary>
    /// Counts the gold label up for about two seconds of frames. The step is 3 for ranges under 300
    /// and 5 otherwise, clamped at count2. For 0 to 250, the 84th frame reaches 252, which is
    /// clamped to 250 and shown as "0250".
    /// </summary>
    IEnumerator playGoldAddAnim(int count1, int count2)
    {
	    int goldCount = count1;
	    float timer = 2;
	    while (timer > 0)
	    {
	    	timer -= Time.deltaTime;	
	    	if (goldCount <= count2)
	    	{
	    		if (count2 - count1 < 300)
		         goldCount += 3;
	    		else
	    		{
	    			goldCount += 5;
	    		}
	    		if (goldCount >= count2)
		         goldCount = count2;
		         
		        gold.GetComponentInChildren<UILabel>().text = goldCount.ToString("D4");
			}

		    yield return null;
	    }
    }

	void UpdateSkulls()
    {
		// No markers in PVP or weapon-master levels, or when no NPC is alive.
		if (LevelSys.Instance.GetLevelType() != LevelType.Level_PVP_Type &&
			LevelSys.Instance.GetLevelType() != LevelType.Level_Weapon_Master && 
			LevelSys.Instance.GetAllAliveNPC().Count != 0)
		{
			List<Agent> aimEnemyList = GetAimEnemys(LevelSys.Instance.GetAllEnemysUnObj());

			if (aimEnemyList.Count > 0)
			{
				// When the pool is too small, aimEnemyList.Count clones of the template are added
				// in one batch.
				if (Skulls.Count < aimEnemyList.Count)
				{
					for (int i = 0; i < aimEnemyList.Count; i++)
					{
						GameObject temp = GameObject.Instantiate(hint);
						temp.transform.parent = hint.transform.parent;
						temp.transform.localScale = Vector3.one;
						temp.transform.localRotation = hint.transform.localRotation;
						temp.transform.localPosition = hint.transform.localPosition;
						Skulls.Add(temp);
						SkullsTween.Add(temp.GetComponent<TweenAlpha>());
					}
				}

				for (int i = 0; i < aimEnemyList.Count; i++)
				{

					Vector3 direction = aimEnemyList[i].Position - m_BlackBoard.Owner.Position;
					// Marker alpha starts at 1 minus distance over 10: an enemy 4 units away
					// starts at 0.6, one at 10 units at 0.
					SkullsTween[i].from = 1 - direction.magnitude / 10;
					direction.y = 0;
					Quaternion targetDir = Quaternion.LookRotation(direction);
					Skulls[i].SetActive(true);
					// Same rotation maths as the objective arrow, plus 180 degrees.
					Skulls[i].transform.RotateAround(Sight.transform.localPosition, Sight.transform.forward, m_BlackBoard.Owner.Transform.rotation.eulerAngles.y - targetDir.eulerAngles.y - Skulls[i].transform.rotation.eulerAngles.z + 180);
					
					SkullsTween[i].ResetToBeginning();
						SkullsTween[i].PlayForward();
					
				}
			}
		}
    }
	List<Agent> GetAimEnemys(List<Agent> list)
    {
		List<Agent> returnList = new List<Agent>();
		for (int i = 0; i < list.Count; i++)
        {
            // Keeps only enemies that are off camera and within 10 units, since the squared
            // distance is compared with 100.
            if (!PlayerStatus.IsVisibleFrom(list[i].Bounds, GameCamera.Instance.MainCamera))
            {
				if ((list[i].Position - m_BlackBoard.Owner.Position).sqrMagnitude < 100)
				{
					returnList.Add(list[i]);
				}
            }
        }

		// Above five candidates, the list is sorted nearest first and cut to the closest five.
		if (returnList.Count > 5)
        {
			returnList.Sort(CompareEnemyDis);
			returnList.RemoveRange(5, returnList.Count - 5);
		}
        
        return returnList;
    }

    /// <summary>
    /// Orders agents by ascending squared distance to the player, with equal distances ranking
    /// equal.
    /// </summary>
    int CompareEnemyDis(Agent left, Agent right)
	{
		Vector3 vLeft = left.Position - m_BlackBoard.Owner.Position;
		Vector3 vRight = right.Position - m_BlackBoard.Owner.Position;

		if (vLeft.sqrMagnitude > vRight.sqrMagnitude)
		{
			return 1;
		}
		else if (vLeft.sqrMagnitude == vRight.sqrMagnitude)
		{
			return 0;
		}
		else
        {
			return -1;
		}
	}

    private GameObject m_gebo = null;
    /// <summary>
    /// Returns the first body skinned mesh whose name ends with "gebo", or null if there is none.
    /// The result is cached in m_gebo by the sniper methods.
    /// </summary>
    GameObject GetGebo()
    {
        for (int i = 0; i < m_BlackBoard.Owner.BodySkinnerMeshs.Length; i++)
        {
            if (m_BlackBoard.Owner.BodySkinnerMeshs[i].name.EndsWith("gebo"))
            {
                return m_BlackBoard.Owner.BodySkinnerMeshs[i].gameObject;
            }
        }
        return null;
    }
	
	public void SniperUI()
	{
		Sniper.SetActive(true);
        Sight.Hide();
        BtnFire.SetCenterSp("kaihuo1_1");

        if (m_gebo == null)
        {
            m_gebo = GetGebo();
        }
       
		  m_gebo.SetActive(false);
		  m_BlackBoard.Owner.WeaponComponent.hand.gameObject.SetActive(false);
		 
		
		float val = m_BlackBoard.GunData.curAttr.diffuseRatio;
		float f = GameCamera.Instance.DefaultFOV;
		// Dividing the default field of view by diffuseRatio narrows it: a default of 60 with a
		// ratio of 4 gives 15.
		GameCamera.Instance.SetFov(f / val, 200f);
	}

	public void SniperContinueUI()
	{
		SniperUI();
	}

	/// <summary>
	/// Reverses SniperUI. With isFr, it fires a shot and, in the fire callback, re-applies the
	/// current gun through OnChangeWeapon. It then restores the default field of view.
	/// </summary>
	public void CloseSniper(bool isFr = true)
	{
		Sniper.SetActive(false);
        Sight.Show();
        if (m_gebo == null)
        {
            m_gebo = GetGebo();
        }
        
		  m_gebo.SetActive(true);
		  m_BlackBoard.Owner.WeaponComponent.hand.gameObject.SetActive(true);
		  if (isFr)
        {
            PlayerControlsMobile.Fire(() => {
                PlayerControlsMobile.OnChangeWeapon(m_BlackBoard.GunData);
            });
        }
        

		GameCamera.Instance.SetFov(GameCamera.Instance.DefaultFOV);
	
		BtnFire.SetCenterSp("kaijing");
	}

	private void ShowFrame(Agent enemy)
	{
		// The frame is never shown in PVP levels.
		if (LevelSys.Instance != null && LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
		{
			if (frame.activeSelf)
			{
				frame.SetActive(false);
			}

			return;
		}
		
		if (enemy == null)
        {
            return;
        }

        Vector3 pos = WorldToScreenPosition(enemy.BoundCenter);
		pos.z = 0;
        frame.transform.position = pos;
	}

	void SetBloodScale(Agent enemy)
	{
		if (enemy.BlackBoard.ModelData == null)
		{
			Debugger.Log(enemy.name + " :UserModelData is NULL!");
			return;
		}

		// Targets whose model data has a player attribute get no health bar update.
		if (blood == null || enemy.BlackBoard.ModelData.PAttr != null)
        {
			return;
        }
		
		UIBloodItem bloodItem = blood.GetComponent<UIBloodItem>();
		EnemyAttr attr = enemy.BlackBoard.ModelData.EAttr;
		Vector3 pos = Vector3.zero;

		if (bloodItem == null ||attr == null)
		{
			return;
		}
		
		// PVP bars show the matched player's name; other levels show no name. Both place the bar
		// one unit above the target's bound centre.
		if (LevelSys.Instance != null && LevelSys.Instance.GetLevelType() == LevelType.Level_PVP_Type)
		{
			PVPEnemyMgrComp modeComponent = LevelSys.Instance.GetPlayMode().GetComponent(ModeComponentType.COMP_ENEMYMGR) as PVPEnemyMgrComp;

			if (modeComponent != null)
			{
				string name = modeComponent.GetMatchData(enemy).name;
				bloodItem.Init(name, enemy.BlackBoard.Health, attr.hp);
                pos = WorldToScreenPosition(enemy.BoundCenter + Vector3.up);
			}
		}
		else
		{
			bloodItem.Init(string.Empty, enemy.BlackBoard.Health, attr.hp);
			pos = WorldToScreenPosition(enemy.BoundCenter + Vector3.up);
		}

		
		pos.z = 0;
		
		blood.transform.position = pos;

		// The bar stays visible only for enemies of type NORMAL.
		if (attr.boss == (int)EnemyBossType.NORMAL)
        {
			blood.Show();
		}
		else
		{
			blood.Hide();
		}
	}
	
	void showSpeed()
	{
		var label = value.GetComponent<UILabel>();
		label.text = string.Format(MaxSpeed.ToString());
	}

	void showTScord()
	{
		var label = Tvalue.GetComponent<UILabel>();
		label.text = string.Format(Tscope.ToString());
	}

	void showLerp()
	{
		var label = Lvalue.GetComponent<UILabel>();
		label.text = string.Format(LerpValue.ToString());
	}

	void showSmooth()
	{
		
		var label = SmoothLabel.GetComponent<UILabel>();
		label.text = string.Format(SmoothValue.ToString());
	}
	void showLine()
	{
		
		var label = LineLabel.GetComponent<UILabel>();
		label.text = string.Format(LineValue.ToString());
	}

	public Vector3 WorldToScreenPosition(Vector3 position)
	{
		// Projects a world point to the screen with Camera.main, then back to the UI camera's
		// world space, so UI widgets can be placed over it.
		return UICamera.mainCamera.ScreenToWorldPoint(Camera.main.WorldToScreenPoint(position));
	}

	public void AddItemToWeaponList(GunData data)
	{
        if (data == null)
        {
            return;
        }

        // Every equipped gun is listed sorted by type, and data is appended last, so it appears at
        // the end whatever its type.
        List<GunData> lockGun = new List<GunData>();

        Dictionary<int, GunData>.Enumerator ed = GunMgr.Instance.EquipGun.GetEnumerator();
        while (ed.MoveNext())
        {
            lockGun.Add(ed.Current.Value);
        }
        lockGun.Sort((x, y) =>
        {
            return x.WeaponConfig.weaponType.CompareTo(y.WeaponConfig.weaponType);
        });
        lockGun.Add(data);
        Weapon_Selection.SetState(lockGun);
    }

	public void SetBlackBoard(AgentBlackBoard userData)
	{
		this.m_BlackBoard = userData;
		// Must run before Update does any work. The sight also receives the blackboard.
		Sight.SetAgentBlackBoard(this.m_BlackBoard);
	}
	
	public void ShowEnterVehiclerBtn(bool isActive)
	{
		BtnEnterVehicler.SetActive(isActive);
	}

	public void ShowExitVehiclerBtn(bool isActive)
	{
		BtnExitVehicler.SetActive(isActive);
	}
	
	public void UIfresh(bool newUI)//载具的进出时UI的刷新
	{
		EnemyAttr attr = m_BlackBoard.ModelData.EAttr;
		// When true, the player is entering a vehicle: every cached input button except btn_fire
		// is hidden, the enter and exit buttons are hidden, the big-gun sight is used and weapon
		// switching is locked. It relies on playerAttr from InitStatus.
		if (newUI)
		{
			
			for (int i = 0; i < inputPanelBtn.Count; i++)
			{
				if (inputPanelBtn[i].name != "btn_fire")
				{
					inputPanelBtn[i].gameObject.SetActive(false);
				}
			}
			
			ShowEnterVehiclerBtn(false);
			ShowExitVehiclerBtn(false);
			
			// The manual fire button appears only while the auto-fire cvar is off.
			BtnFire.gameObject.SetActive(!CVar.GetSafeCvar("EnableAutoFire", true).Boolean);
			
			Sight.SetSightType(MuzzleSight.SightType.VehiclerBigGun);
			
			Weapon_Selection.ForBidClick(true);

			if (attr != null && attr.pic != null)
			{
				PlayerStatus.Init(m_BlackBoard.Health, (int)m_BlackBoard.BaseSetup.MaxHealth, playerAttr.heroName);
			}
			
        }
        else
        {
            // When false, the player is leaving the vehicle: every cached button is re-shown, the
            // sight type is taken from the current gun, weapon switching is unlocked and the
            // health display is reset.
            for (int i = 0; i < inputPanelBtn.Count; i++)
            {
                inputPanelBtn[i].gameObject.SetActive(true);
            }
			
			BtnFire.gameObject.SetActive(!CVar.GetSafeCvar("EnableAutoFire", true).Boolean);
			if (m_BlackBoard != null)
			{
				Sight.DectSightType(m_BlackBoard.GunData);
			}


			Weapon_Selection.ForBidClick(false);
			
			PlayerStatus.Init(m_BlackBoard.Health, (int)m_BlackBoard.BaseSetup.MaxHealth, playerAttr.heroName);
		}
	}
	
	public void Show(bool bShow)
    {
		gameObject.SetActive(bShow);
    }

	/// <summary>
	/// Shows or hides the status panel and the input panel together, and shows or hides the sight
	/// to match.
	/// </summary>
	public void ShowInputPanel(bool bShow)
	{
		PlayerStatus.Show(bShow);
		objInputWidget.SetActive(bShow);

		if (bShow)
		{
			Sight.Show();
		}
		else
        {
			
			Sight.Hide();
			
		}
	}
}
