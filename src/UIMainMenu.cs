/*
 * Runs the main menu screen. On Awake it looks up its child widgets, wires click handlers, builds
 * the rotatable hero preview and sets each button and red dot from manager state, and it may open
 * the sign-in page by itself. A click either opens another screen directly, or first sends a
 * server request whose reply handler opens it; screens opened this way usually unload the hero,
 * block input and pass CloseMain as the callback. The active-center, random-name, data-update and
 * task listeners stay bound while the object is enabled, while the time, novice-gift, active-info
 * and rank listeners are added per request and removed in their reply handlers. The novice gift
 * and the seven-day challenge keep their progress in local storage models held as fields and
 * compare it against time from the server or the device clock.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using DG.Tweening;
using ProtoBuf;
using Net;
using rallario;
using CodeStage.AntiCheat.ObscuredTypes;

public class UIMainMenu : UIBase
{
    private const int maxID = 4;    // 新手礼包 最大次数
    public UIButton equipment;
    public UIButton shop;
    public UIButton weapon;
    public UIButton setting;
    public UIButton equip;
    public UIButton sign;
    public UIButton storyBtn;
    public UIButton chaBtn;
    public GameObject m_btn_UnicomVIPB;//联通月卡按钮
    public GameObject btn_CMCCVip; //移动月卡按钮
    public GameObject btn_CTCVIP;//电信月卡按钮
    public GameObject chaLockGo;
    public UIButton athBtn;
    public GameObject athLockGo;
    public UIButton pvpBtn;
    public GameObject pvpLockGo;
    public GameObject btnVipGift;
    public GameObject btnNewGift;
    public GameObject btnActive;
    public GameObject btnLeishen;
    public GameObject btnHeilong;
    public GameObject btnDuhuang;
    public GameObject btnBingSha;
    public GameObject levelAction;
    public GameObject btnNewComer;
    public GameObject newComerGetGo;
    public UILabel lblNewComer;
    public GameObject btnNewComerDot;
    public GameObject btnSevenDay;
    public GameObject lblQQ;
    public UIGrid giftGrid;
    public UIGrid giftGrid_2;
    public UIGrid giftGrid_3;
    public GameObject pvpActiveBegin;
    public UITop uitop;
    /// <summary>
    /// Sign-in push record keyed by day timestamp; loaded only inside SignIn when the sign-in
    /// conditions hold, so it stays null otherwise.
    /// </summary>
    StoragePushSignModel signModel;
    /// <summary>
    /// Last sign-in day as a short date string; also loaded only inside SignIn.
    /// </summary>
    StorageModel lastSignTime;
    private Transform dragPlayer;
    private UIPlayer curPlayer;
    private GameObject heroParent;
    public GameObject pvpAnim;
    public GameObject athAnim;
    public GameObject chaAnim;
    /// <summary>
    /// These three storage models are fetched by the field initializers when the component is
    /// created, before Awake. SaveValue on each is read as a string: an empty value means "not
    /// started", and the code parses it as an int otherwise.
    /// </summary>
    StorageModel startTimeModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SevenDayStartTime);
    /// <summary>
    /// Per-claim novice gift records; the record for claim n is saved under key n and read back
    /// under key n - 1 by the next claim.
    /// </summary>
    StorageNewGiftDataModel newComerDataModel = LocalStorageMgr.Instance.GetLocalData<StorageNewGiftDataModel>(GoodsFactory.Types.TFire_NewComerGiftData);
    /// <summary>
    /// Holds the next novice gift claim ID as a string; empty means no claim has been made yet, and
    /// the code then uses ID 1.
    /// </summary>
    StorageModel newComerCanGetIDModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_NewComerGetTimes);

    private GameObject btnTest;

    /// <summary>
    /// Server day as a yyyyMMdd integer, set by OnGetSeverTime and written to storage by
    /// OnSetFirstTime.
    /// </summary>
    int netDate = 0;
    /// <summary>
    /// Server timestamp cut to int, passed to the challenge page when it loads.
    /// </summary>
    private int netDateStemp = 0;
    /// <summary>
    /// Server time of day from the last successful time reply; OnEnterActive measures the seven-day
    /// window from it.
    /// </summary>
    DateTime dt_Net;
    DateTime dt_First;
    /// <summary>
    /// Single pending callback for the server time request; a second request made before the reply
    /// replaces it, so only the latest callback runs.
    /// </summary>
    System.Action OnGetTimeSuccCall;

    /// <summary>
    /// Header timestamp of the last novice gift reply; it is saved as the claim time so the next
    /// claim can measure the gap from it.
    /// </summary>
    long netTime_long;
    /// <summary>
    /// Wait required before the current claim, taken from the reply's delay field.
    /// </summary>
    private int delayTime;
    /// <summary>
    /// Wait before the following claim; when the reply gives 0, the claim just made is treated as
    /// the last one.
    /// </summary>
    private int delayTime_Next;
    private int newComerCanGetID;
    private System.Action<bool> OnGetNoviceSuccCall;
    /// <summary>
    /// Maps each game-mode button to its mode. It is filled at the end of InitComp, and
    /// OnClickGameType ignores objects that are not keys.
    /// </summary>
    private Dictionary<GameObject, GameMode> GameTypeDict = new Dictionary<GameObject, GameMode>();

    #region Interface

    public UIMainMenu()
    {
       
    }

    #endregion

    #region BaseUI

    /// <summary>
    /// The order matters: CheckLeftIcons and SignIn both use the sign button and gift grid that
    /// InitComp looks up, so InitComp must run first.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        InitComp();
        CheckLeftIcons();
        SignIn();
    }

    /// <summary>
    /// Listeners added here are removed in OnDisable with the same handlers, so a disable/enable
    /// cycle does not register them twice.
    /// </summary>
    private void OnEnable()
    {
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveActiveCenter);
        Messenger.AddListener(MSG_DEFINE.MSG_DATA_UPDATE, OnDataUpdate);
        Messenger.AddListener(MSG_DEFINE.MSG_UP_TASK_UI, UpDataTaskGetCount);
    }

    private void OnDisable()
    {
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_RAND_NAME_RES, OnRandNameCallBack);
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVE_CENTER_RES, ReceiveActiveCenter);
        Messenger.RemoveListener(MSG_DEFINE.MSG_DATA_UPDATE, OnDataUpdate);
        Messenger.RemoveListener(MSG_DEFINE.MSG_UP_TASK_UI, UpDataTaskGetCount);
    }

    #endregion

    #region Private Func

    /// <summary>
    /// Looks up widgets by fixed child paths; a renamed or missing child makes Find return null and
    /// the following GetComponent or gameObject access throws. storyBtn, chaBtn, athBtn, pvpBtn,
    /// uitop and the lock and anim objects are not looked up here, so they must already be assigned
    /// when Awake runs.
    /// </summary>
    private void InitComp()
    {
        equipment = (UIButton)UIHelper.SubComponentGet(transform, "base/btn_equipment", typeof(UIButton).ToString());
        shop = (UIButton)UIHelper.SubComponentGet(transform, "base/btn_shop", typeof(UIButton).ToString());
        weapon = (UIButton)UIHelper.SubComponentGet(transform, "base/btn_weapon", typeof(UIButton).ToString());
        setting = (UIButton)UIHelper.SubComponentGet(transform, "btn_setting", typeof(UIButton).ToString());
        sign = (UIButton)UIHelper.SubComponentGet(transform, "GiftGrid/btn_sign", typeof(UIButton).ToString());
        equip = transform.Find("base/equip").GetComponent<UIButton>();
        giftGrid = transform.Find("GiftGrid").GetComponent<UIGrid>();
        giftGrid_2 = transform.Find("GiftGrid_2").GetComponent<UIGrid>();
        giftGrid_3 = transform.Find("GiftGrid_3").GetComponent<UIGrid>();
        lblNewComer = transform.Find("GiftGrid/btnNewComer/lblRemainTime").GetComponent<UILabel>();
        btnActive = transform.Find("GiftGrid/btnActive").gameObject;
        btnNewComer = transform.Find("GiftGrid/btnNewComer").gameObject;
        newComerGetGo = transform.Find("GiftGrid/btnNewComer/sprCanGet").gameObject;
        btnSevenDay = transform.Find("GiftGrid/btnSevenDay").gameObject;
        btnNewComerDot = transform.Find("GiftGrid/btnNewComer/Dot").gameObject;
        btnLeishen = transform.Find("GiftGrid_2/btnLeishen").gameObject;
        btnDuhuang = transform.Find("GiftGrid_2/btnDuhuang").gameObject;
        btnHeilong = transform.Find("GiftGrid_2/btnHeilong").gameObject;
        btnBingSha = transform.Find("GiftGrid_3/btnBingSha").gameObject;
        btnNewGift = transform.Find("GiftGrid_3/btnNewGift").gameObject;
        btnVipGift = transform.Find("GiftGrid_3/btnVipGift").gameObject;
        btn_CMCCVip = transform.Find("GiftGrid_3/btn_CMCCVip").gameObject;
        btn_CTCVIP = transform.Find("GiftGrid_3/btn_CTCVIP").gameObject;
        m_btn_UnicomVIPB = transform.Find("GiftGrid_3/btn_UnicomVIP").gameObject;
        levelAction = transform.Find("LevelGift/levelAction").gameObject;
        pvpActiveBegin = transform.Find("Container/btn_relax/lblActive").gameObject;
        btnTest = transform.Find("btnTest").gameObject;
        lblQQ = transform.Find("Call/lblQQ").gameObject;
        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
        dragPlayer = transform.Find("drag_player");

        // All four mode buttons share OnClickGameType, which tells them apart through
        // GameTypeDict, built at the end of this method.
        UIHelper.AddClickCallbackSelf(storyBtn.gameObject.transform, OnClickGameType);
        UIHelper.AddClickCallbackSelf(chaBtn.gameObject.transform, OnClickGameType);
        UIHelper.AddClickCallbackSelf(athBtn.gameObject.transform, OnClickGameType);
        UIHelper.AddClickCallbackSelf(pvpBtn.gameObject.transform, OnClickGameType);

        // These buttons share OnClickOther, which switches on the clicked object's name, so the
        // child names here must match its case labels.
        UIHelper.AddClickCallbackSelf(equipment.gameObject.transform, OnClickOther);
        UIHelper.AddClickCallbackSelf(shop.gameObject.transform, OnClickOther);
        UIHelper.AddClickCallbackSelf(weapon.gameObject.transform, OnClickOther);
        UIHelper.AddClickCallbackSelf(setting.gameObject.transform, OnClickOther);
        UIHelper.AddClickCallbackSelf(sign.gameObject.transform, OnClickOther);
        UIHelper.AddClickCallback(transform, "base/btn_task", OnClickOther);
        UIHelper.AddClickCallback(transform, "base/btn_role", OnClickOther);
        UIHelper.AddClickCallbackSelf(btnVipGift.transform, OnBuyVIPGift);
        UIHelper.AddClickCallbackSelf(btnNewGift.transform, OnBuyNewGift);
        UIHelper.AddClickCallbackSelf(btnLeishen.transform, OnBuyLeishen);
        UIHelper.AddClickCallbackSelf(btnHeilong.transform, OnBuyHeilong);
        UIHelper.AddClickCallbackSelf(btnDuhuang.transform, OnBuyDuhuang);
        UIHelper.AddClickCallbackSelf(btnBingSha.transform, OnBuyBingSha);
        UIHelper.AddClickCallbackSelf(levelAction.transform, ClickLevelAction);
        UIHelper.AddClickCallbackSelf(btnActive.transform, GotoActiveCenter);
        UIHelper.AddClickCallbackSelf(btnNewComer.transform, OnGetNewComer);
        UIHelper.AddClickCallbackSelf(btnSevenDay.transform, OnOpenSevenDayActive);
        UIHelper.AddClickCallbackSelf(equip.gameObject.transform, OnClickOtherEquip);
        UIHelper.AddClickCallbackSelf(btnTest.transform, TestClick);

        //月卡按钮
        UIHelper.AddClickCallbackSelf(m_btn_UnicomVIPB.transform, (GameObject go) => { MonthCard(MonthCardMag.ChannelLevel.ordinary1); });
        // Each channel's month-card button opens the same ordinary1 card level; the three buttons
        // differ only in which channel IsShow checks below.
        UIHelper.AddClickCallbackSelf(btn_CMCCVip.transform, (GameObject go) => { MonthCard(MonthCardMag.ChannelLevel.ordinary1); });
        UIHelper.AddClickCallbackSelf(btn_CTCVIP.transform, (GameObject go) => { MonthCard(MonthCardMag.ChannelLevel.ordinary1); });

        // Dragging the drag area turns the hero; tapping it plays a UI animation on the current
        // player model.
        UIEventListener.Get(dragPlayer.gameObject).onDrag = RotatePlayer;
        UIEventListener.Get(dragPlayer.gameObject).onClick = PlayerShowAnimtion;

      
        // The weapon red dot lights when a gun can be combined, or when CanPremiumOrUpgrade
        // reports true.
        bool canCompound = GunMgr.Instance.CanCompoundGun() || GunMgr.Instance.CanPremiumOrUpgrade();  //是否可以合成
        bool canGetTask = TaskMgr.Instance.canGetCount > 0;
        curPlayer = new UIPlayer();
        PlayerDataComp comp = DataCenter.Instance.GetPlayerDataComp();

        // Builds the hero preview under panel_charactor from the player's config ID and data;
        // curPlayer must exist before ChangeGun, OnDataUpdate or any screen change calls
        // UnInitialize on it.
        curPlayer.Initialize(comp.GetConfigID(), heroParent, comp,550);
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);

        // Each paid gift button is visible only while BuyMgr still allows buying that goods ID.
        this.btnVipGift.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.VIPGift));
        this.btnNewGift.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.FirstPayGift));
        this.btnLeishen.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.RazorGift));
        this.btnHeilong.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.BlackDragonGift));
        this.btnDuhuang.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.StormGun));
        this.btnBingSha.SetActive(UIGunLuckyDrawMgr.Instance.IsInActiveTime());
        this.levelAction.SetActive(LevelRewardActionMgr.Instance.isConnect);
        // The lock icon and the mode animation are exact opposites: a locked mode shows its lock
        // and hides its animation. The false argument is passed here, while the click handler
        // passes true for the same check.
        athLockGo.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, false));
        pvpLockGo.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, false));
        chaLockGo.SetActive(!LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, false));
        athAnim.SetActive(LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, false));
        pvpAnim.SetActive(LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, false));
        chaAnim.SetActive(LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, false));
        m_btn_UnicomVIPB.SetActive(MonthCardMag.Instance.IsShow(MonthCardMag.Channel.Unicom));//联通
        btn_CMCCVip.SetActive(MonthCardMag.Instance.IsShow(MonthCardMag.Channel.Mobile));//移动
        btn_CTCVIP.SetActive(MonthCardMag.Instance.IsShow(MonthCardMag.Channel.Telecom));//电信

        // Red dots: each is a child named Dot or dot under its button and is turned on only when
        // its manager reports something to collect or upgrade.
        btnBingSha.transform.Find("Dot").gameObject.SetActive(UIGunLuckyDrawMgr.Instance.RefreshRedDot());
        equip.transform.Find("dot").gameObject.SetActive(EquipDataMgr.Instance.CanUpEquip());
        btnSevenDay.transform.Find("Dot").gameObject.SetActive(TaskMgr.Instance.GetTotalActiveCanGet() > 0);
        // The equipment dot lights when the player holds at least one of item 5001.
        equipment.transform.Find("dot").gameObject.SetActive(ItemMgr.Instance.GetItemNum(5001) > 0);
        weapon.transform.Find("dot").gameObject.SetActive(canCompound);
        btnActive.transform.Find("dot").gameObject.SetActive(OperateCenter.Instance.GetDuringActives().Count > 0);
        transform.Find("base/btn_task/dot").gameObject.SetActive(canGetTask);
        transform.Find("base/btn_role/dot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents());

        // The top bar is initialized by hand here instead of waiting for its own Awake call.
        uitop.Awake();
        HideQQ();
        // Sets up the novice gift button and countdown before the grids are laid out, so the
        // layout includes its final visibility.
        NoviceGiftBag();
        Days7Challenge();
        PvpActiveBegin();

        // Reposition is called after all SetActive calls so the grids lay out only the buttons
        // that remain active.
        giftGrid.Reposition();
        giftGrid_2.Reposition();

        GameTypeDict.Add(storyBtn.gameObject, GameMode.StoryMode);
        GameTypeDict.Add(chaBtn.gameObject, GameMode.ChaMode);
        GameTypeDict.Add(athBtn.gameObject, GameMode.AthMode);
        GameTypeDict.Add(pvpBtn.gameObject, GameMode.PvpMode);
        SdkSys.Instance.RequestPush("enterPush", LevelPatternMgr.Instance.GetNormalLevelID());
    }
    /// <summary>
    /// Opens the sign-in page automatically at most once a day. It runs only if sign-in is shown
    /// and LevelID.normal110204 is cleared. Today's record state is 1 when the player has not
    /// signed today and 0 when they have, and only state 1 triggers the page.
    /// </summary>
    private void SignIn()
    {
        if (SignMgr.Instance.isShow && LevelPatternMgr.Instance.IslevelSuccess(LevelID.normal110204))
        {
            signModel = LocalStorageMgr.Instance.GetLocalData<StoragePushSignModel>(GoodsFactory.Types.TFire_SignPush);
            lastSignTime = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_SignTime);
            // Today's midnight as a timestamp is the key for the per-day record.
            long today = UnGfx.GenerateTimeStamp(DateTime.Today);
            StoragePushSignData todayState = signModel.GetLocalData(today);
            if (todayState == null)
            {
                // The comparison uses the current culture's short date string, so it only matches
                // a stored value written in that same format.
                if ((string)lastSignTime.SaveValue == DateTime.Today.ToString("d"))
                {
                    // First visit of the day after already signing: the record is created as 0, so
                    // no auto-open.
                    signModel.SetLocalData(today, 0);
                }
                else
                {
                    // First visit of the day without signing: the record is created as 1, so the
                    // page opens below.
                    signModel.SetLocalData(today, 1);
                }
                todayState = signModel.GetLocalData(today);
            }
            else
            {
                // An existing record is only lowered to 0 once signing is seen; it is never raised
                // back to 1 here, so after one auto-open attempt the state depends on sign-in
                // being recorded.
                if ((string)lastSignTime.SaveValue == DateTime.Today.ToString("d"))
                {
                    signModel.SetLocalData(today, 0);
                }
                // Re-read so todayState reflects any SetLocalData above.
                todayState = signModel.GetLocalData(today);
            }
            if (todayState.State == 1)
            {
                // Reuses the button handler, which fetches server time before opening the page.
                OnClickOther(sign.gameObject);
            }
        }

    }

    /// <summary>
    /// Shows the PVP active label while HallSys holds PVP active info; ReceivePVPActive stores that
    /// info.
    /// </summary>
    private void PvpActiveBegin()
    {
        if (HallSys.Instance.pvpActiveInfo != null)
            pvpActiveBegin.SetActive(true);
        else
            pvpActiveBegin.SetActive(false);
    }

    /// <summary>
    /// Hides the contact label when the current channel ID appears in the '&amp;'-separated block
    /// list. For example, with a block list "a&amp;b" and channel "b", the split gives ["a","b"]
    /// and the label is hidden. An empty block list splits to one empty entry, which matches only
    /// an empty channel ID.
    /// </summary>
    private void HideQQ()
    {
        string blockChannels = SdkSys.BlockChannels;
        string[] arryBlockChannels = blockChannels.Split('&');
        bool isShow = true;
        for (int i = 0; i < arryBlockChannels.Length; i++)
        {
            if (SdkSys.ChannelID == arryBlockChannels[i])
            {
                isShow = false;
            }
        }
        lblQQ.SetActive(isShow);
    }

    /// <summary>
    /// The stored start value has three states: empty shows the button because the challenge has
    /// not started, "-1" hides it because OnEnterActive marked it ended, and any other number shows
    /// it. A non-numeric value makes int.Parse throw.
    /// </summary>
    private void Days7Challenge()
    {
        if (string.IsNullOrEmpty((string)startTimeModel.SaveValue))
        {
            btnSevenDay.SetActive(true);
        }
        else
        {
            if (int.Parse((string)startTimeModel.SaveValue) == -1)
            {
                btnSevenDay.SetActive(false);
            }
            else
            {
                btnSevenDay.SetActive(true);
            }
        }
    }

    private void GameAnnouncement()
    {
    }

    /// <summary>
    /// Sets up the novice gift countdown. With no stored claim ID the button is shown ready to
    /// claim. Once CountDownMgr reports the activity over, or the last claim record exists, the
    /// button is hidden. Otherwise the countdown is resumed: offline it is rebuilt from the device
    /// clock, online it restarts from zero or refreshes the running one.
    /// </summary>
    public void NoviceGiftBag()
    {
        if (string.IsNullOrEmpty((string)newComerCanGetIDModel.SaveValue))
        {
            InitNewComer();
        }
        else
        {
            if (CountDownMgr.Instance.ActiveIsOver || isFinished())
            {
                btnNewComer.SetActive(false);
            }
            else
            {
                if (CountDownMgr.Instance.isNoNet)
                {
                    // The empty check here always passes because the outer branch already required
                    // a value; it reads the ID of the next claim.
                    newComerCanGetID = !string.IsNullOrEmpty((string)newComerCanGetIDModel.SaveValue) ? int.Parse((string)newComerCanGetIDModel.SaveValue) : 1;
                    // Reads the record saved by the previous claim, which holds its time and the
                    // wait before this claim.
                    StorageNewGiftData localData = newComerDataModel.GetLocalData(newComerCanGetID - 1);
                    DateTime dt = DateTime.Now;
                    // Builds the clock reading as a timestamp, the same form as localData.Time.
                    // The residue is the stored next delay minus the gap between the two numbers.
                    long lNow = UnGfx.GenerateTimeStamp(dt);
                    // Example: NextDelay 3600, saved Time 1000, now 2800 gives 3600 - (2800 -
                    // 1000) = 1800 left. If more than NextDelay has passed the residue goes
                    // negative and is handed to CountDownMgr as is.
                    long residue = localData.NextDelay - (lNow - localData.Time);
                    CountDownMgr.Instance.InitDelayTime = residue;
                    CountDownMgr.Instance.InitCountDown(lblNewComer, OnCountDownFinish);
                }
                else
                {
                    // A remaining time of 0 means no countdown is running, so a new one starts;
                    // otherwise the running one is rebound to this label and callback.
                    if (CountDownMgr.Instance.GetRemainTime() == 0)
                    {
                        CountDownMgr.Instance.InitCountDown(lblNewComer, OnCountDownFinish);
                    }
                    else
                    {
                        CountDownMgr.Instance.RefreshCountDown(lblNewComer, OnCountDownFinish);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Logs at error level on each click of btnTest.
    /// </summary>
    private void TestClick(GameObject go)
    {
        Debug.LogError("log error commit to bugly");
    }

    /// <summary>
    /// Passed as the close callback to every screen opened from this menu; it closes the main UI
    /// and lifts the input block set before loading that screen.
    /// </summary>
    private void CloseMain()
    {
        HallSys.Instance.CloseMainUI();
        UIManager.Instance.BlockInput(false);
    }

    public void ClickLevelAction(GameObject go)
    {
        DataStatistics.StatisticsActivityButton(go.name);
        SoundMgr.Instance.PlayClip("Click");
        LevelRewardActionMgr.Instance.LoadUI(ActionType.LevelAction);
    }

    /// <summary>
    /// The paid gift buttons all follow the same steps: click sound, tag the purchase source as the
    /// main UI, then ask the SDK for the pay point of their own goods ID at the main-window
    /// position with the current normal level ID.
    /// </summary>
    private void OnBuyHeilong(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.buyPointType = BuyPointType.MainUI;
        SdkSys.Instance.RequestPop(
            BuyMgr.Instance.GetTruePayPoint(GameGoodsID.BlackDragonGift),
            SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow),
            LevelPatternMgr.Instance.GetNormalLevelID(),
            0
        );
    }

    private void OnBuyDuhuang(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.buyPointType = BuyPointType.MainUI;
        SdkSys.Instance.RequestPop(
            BuyMgr.Instance.GetTruePayPoint(GameGoodsID.StormGun),
            SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow),
            LevelPatternMgr.Instance.GetNormalLevelID(),
            0
        );
    }

    /// <summary>
    /// This button opens the lucky draw screen instead of starting a purchase.
    /// </summary>
    private void OnBuyBingSha(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        UIGunLuckyDrawMgr.Instance.LoadUI(null);
    }

    /// <summary>
    /// Both branches first fetch server time. The first visit records the start day, and later
    /// visits check whether seven days have passed.
    /// </summary>
    private void OnOpenSevenDayActive(GameObject go)
    {
        if (string.IsNullOrEmpty((string)startTimeModel.SaveValue))
        {
            RequestSeverTimes(OnSetFirstTime);
        }
        else
        {
            RequestSeverTimes(OnEnterActive);
        }
    }

    /// <summary>
    /// Runs only after a successful time reply, so netDate already holds the server day as
    /// yyyyMMdd. Saving it turns later clicks into the OnEnterActive path.
    /// </summary>
    public void OnSetFirstTime()
    {
        startTimeModel.SaveValue = netDate.ToString();
        startTimeModel.Save();
        UIActiveChallengeMgr.Instance.LoadUI(null, netDateStemp);
    }

    /// <summary>
    /// Parses the stored yyyyMMdd start day to a midnight DateTime and measures whole days to the
    /// server time. For example, 6 days and 23 hours after the start day, ts.Days is 6 and the page
    /// opens; from 7 full days it shows the ended tip, stores -1 and hides the button for good.
    /// </summary>
    public void OnEnterActive()
    {
        int value = int.Parse((string)startTimeModel.SaveValue);
        string firstTime = DateTime.ParseExact(value.ToString(), "yyyyMMdd", null).ToString("yyyy-MM-dd");
        DateTime first = Convert.ToDateTime(firstTime);
        TimeSpan ts = dt_Net - first;
        if (ts.Days >= 7)
        {
            TipMgr.Instance.setTipInfo("活动已结束");
            startTimeModel.SaveValue = (-1).ToString();
            startTimeModel.Save();
            btnSevenDay.SetActive(false);
        }
        else
            UIActiveChallengeMgr.Instance.LoadUI(null, netDateStemp);
    }
    /// <summary>
    /// The listener is added per request and OnGetSeverTime removes it after any reply, so each
    /// request handles exactly one response.
    /// </summary>
    private void RequestSeverTimes(System.Action callback)
    {
        OnGetTimeSuccCall = callback;
        HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, OnGetSeverTime);
        HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, new GetServerTimeReq());
    }

    /// <summary>
    /// On success it fills netDateStemp, dt_Net and netDate before the callback, since the
    /// callbacks read them. A failed or empty reply skips the callback silently and shows no tip.
    /// </summary>
    public void OnGetSeverTime(Message msg)
    {
        bool bRequestSucc = false;
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null)
            {
                if (res.RetCode == 0)
                {
                    netDateStemp = (int)res.cur_timestamp_ins;
                    dt_Net = UnGfx.ConvertIntDateTime(res.cur_timestamp_ins);
                    // Formats the server date as yyyyMMdd and stores it as an int; this is the
                    // same form OnEnterActive parses back.
                    netDate = int.Parse(dt_Net.ToString("yyyyMMdd"));
                    bRequestSucc = true;
                }
            }
        }

        if (OnGetTimeSuccCall != null)
        {
            if (bRequestSucc)
                OnGetTimeSuccCall();
        }

        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, OnGetSeverTime);
    }

    /// <summary>
    /// First-time state: no countdown label, the claim dot on, and the claim ID from storage or 1.
    /// </summary>
    private void InitNewComer()
    {
        newComerCanGetID = !string.IsNullOrEmpty((string)newComerCanGetIDModel.SaveValue) ? int.Parse((string)newComerCanGetIDModel.SaveValue) : 1;
        lblNewComer.text = "00:00:00";
        lblNewComer.gameObject.SetActive(false);
        btnNewComerDot.SetActive(true);
    }

    /// <summary>
    /// The claim ID is read fresh from storage on each click so it matches what OnGetNoviceSucc
    /// last saved.
    /// </summary>
    private void OnGetNewComer(GameObject go)
    {
        newComerCanGetID = !string.IsNullOrEmpty((string)newComerCanGetIDModel.SaveValue) ? int.Parse((string)newComerCanGetIDModel.SaveValue) : 1;
        RequestNovice(OnGetNoviceSucc, newComerCanGetID);
    }

    /// <summary>
    /// Sends the query for one claim ID; the reply is handled once by OnGetNoviceRes, which removes
    /// this listener.
    /// </summary>
    public void RequestNovice(Action<bool> callback, int rewardID)
    {
        OnGetNoviceSuccCall = callback;
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_NOVICE_PACKAGE_RES, OnGetNoviceRes);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_NOVICE_PACKAGE_REQ, new CSQueryNovicePackageReq() { id = rewardID });
    }

    /// <summary>
    /// Decides from the server timestamp whether the claim is due. When enough time has passed
    /// since the previous claim's saved time, the goods are granted and the success callback runs;
    /// otherwise the countdown is refreshed with the time left and the goods are only shown for
    /// viewing, with no callback. An error code shows a network tip.
    /// </summary>
    private void OnGetNoviceRes(Net.Message msg)
    {
        bool bRequestSucc = false;
        bool bIsFinished = false;
        if (msg != null)
        {
            CSQueryNovicePackageRes res = msg.Body<CSQueryNovicePackageRes>();
            if (res != null && res.RetCode == 0)
            {
                delayTime = res.delay;
                delayTime_Next = res.next_delay;
                netTime_long = msg.Head.timestamp;
                // Converts each reply goods entry into a GoodsStandard with ID, type and count,
                // keeping the server order.
                GoodsFactory.GoodsStandard[] arrGoods = new GoodsFactory.GoodsStandard[res.goods_list.Count];

                for (int i = 0; i < res.goods_list.Count; i++)
                {
                    GoodsFactory.GoodsStandard standardItem = new GoodsFactory.GoodsStandard();
                    standardItem.GoodsID = (int)res.goods_list[i].goods_id;
                    standardItem.GoodsType = (GoodsFactory.Types)res.goods_list[i].goods_type;
                    standardItem.Number = (int)res.goods_list[i].goods_num;
                    arrGoods[i] = standardItem;
                }
                StorageNewGiftData modelNewComerData = newComerDataModel.GetLocalData(newComerCanGetID - 1);
                // With no previous record lastTime is 0, so the difference is the whole server
                // timestamp and the first claim counts as due for any usual delay.
                long lastTime = (long)(modelNewComerData != null ? modelNewComerData.Time : 0);
                long difference = netTime_long - lastTime;
                // Example: delay 600, previous time 1000, server time 1300 gives a difference of
                // 300, under 600, so a 300 countdown starts; at server time 1600 or later the
                // reward is granted.
                if (difference >= delayTime)
                {
                    GetNoviceReward(arrGoods);
                    bRequestSucc = true;
                }
                else
                {
                    long remainTime = delayTime - difference;
                    CountDownMgr.Instance.RefreshCountDown((int)remainTime, lblNewComer, OnCountDownFinish);
                    ShowNoviceReward(arrGoods);
                }

                // A next_delay of 0 marks this claim as the last one.
                bIsFinished = res.next_delay == 0 ? true : false;
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }

        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_NOVICE_PACKAGE_RES, OnGetNoviceRes);

        if (OnGetNoviceSuccCall != null)
        {
            if (bRequestSucc)
                OnGetNoviceSuccCall(bIsFinished);
        }
    }

    /// <summary>
    /// After a granted claim, saves this claim's server time and next wait under the current ID.
    /// The final claim hides the button. Any other claim also advances the stored ID by one and
    /// starts the countdown to the next claim, so the next reply reads this record as the previous
    /// one.
    /// </summary>
    private void OnGetNoviceSucc(bool isFinish)
    {
        if (isFinish)
        {
            btnNewComer.gameObject.SetActive(false);
            newComerDataModel.SetLocalData(newComerCanGetID, netTime_long, delayTime_Next);
            newComerDataModel.Save();
        }
        else
        {
            btnNewComerDot.SetActive(false);
            newComerGetGo.SetActive(false);
            lblNewComer.gameObject.SetActive(true);

            newComerDataModel.SetLocalData(newComerCanGetID, netTime_long, delayTime_Next);
            newComerDataModel.Save();
            newComerCanGetIDModel.SaveValue = (newComerCanGetID + 1).ToString();
            newComerCanGetIDModel.Save();
            CountDownMgr.Instance.RefreshCountDown(delayTime_Next, lblNewComer, OnCountDownFinish);
        }
    }
    /// <summary>
    /// When the wait ends the dot returns and the label hides, so a click can claim again. The null
    /// check skips the widgets if the label is gone, but the countdown is still ended.
    /// </summary>
    private void OnCountDownFinish()
    {
        if (lblNewComer != null)
        {
            btnNewComerDot.SetActive(true);
            lblNewComer.gameObject.SetActive(false);
        }
        CountDownMgr.Instance.EndCountDown();
    }

    /// <summary>
    /// Adds the goods to the player before the reward window opens in Get mode; the guide step
    /// resumes when that window closes.
    /// </summary>
    private void GetNoviceReward(GoodsFactory.GoodsStandard[] arrGoods)
    {
        GuideMgr.Instance.FinishInstruction(); //新手礼包
        GoodsFactory.AddGoods(arrGoods);
        UIRewardMgr.Instance.LoadUIByReward(arrGoods, ShowGuideFingers, false, null, UIRewardMgr.ShowState.Get);
    }

    /// <summary>
    /// View-only path: nothing is added, the can-get mark is hidden and the window opens in
    /// ViewReward mode.
    /// </summary>
    private void ShowNoviceReward(GoodsFactory.GoodsStandard[] arrGoods)
    {
        GuideMgr.Instance.FinishInstruction(); //新手礼包
        newComerGetGo.SetActive(false);
        UIRewardMgr.Instance.LoadUIByReward(arrGoods, ShowGuideFingers, false, null, UIRewardMgr.ShowState.ViewReward);
    }

    private void ShowGuideFingers()
    {
        GuideMgr.Instance.DoInstruction();
    }

    /// <summary>
    /// The novice gift counts as finished once a record with a nonzero time exists under key 4,
    /// which OnGetNoviceSucc writes when claim ID 4 is granted.
    /// </summary>
    private bool isFinished()
    {
        StorageNewGiftData data = newComerDataModel.GetLocalData(4);
        if (data != null && (long)data.Time != 0)
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    private void PlayerShowAnimtion(GameObject go)
    {
        curPlayer.PlayUIAnimation(this);
    }

    /// <summary>
    /// Sends the request only; ReceiveActiveCenter, bound in OnEnable, opens the activity screen
    /// when the reply arrives.
    /// </summary>
    private void GotoActiveCenter(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVE_CENTER_REQ, new CSGetActiveCenterReq() { action_type = 2 }, false);
    }

    private void OnBuyLeishen(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.buyPointType = BuyPointType.MainUI;
        SdkSys.Instance.RequestPop(
            BuyMgr.Instance.GetTruePayPoint(GameGoodsID.RazorGift),
            SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow),
            LevelPatternMgr.Instance.GetNormalLevelID(),
            0
        );
    }

    private void OnBuyNewGift(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.buyPointType = BuyPointType.MainUI;
        SdkSys.Instance.RequestPop(
            BuyMgr.Instance.GetTruePayPoint(GameGoodsID.FirstPayGift),
            SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow),
            LevelPatternMgr.Instance.GetNormalLevelID(),
            0
        );
    }

    private void OnBuyVIPGift(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        DataStatistics.buyPointType = BuyPointType.MainUI;
        SdkSys.Instance.RequestPop(
            BuyMgr.Instance.GetTruePayPoint(GameGoodsID.VIPGift),
            SdkSys.GetSDKPosition(SdkSys.SDKPosition.mainWindow),
            LevelPatternMgr.Instance.GetNormalLevelID(),
            0
        );
    }

    #region GameModeClick

    /// <summary>
    /// Turns the hero around the vertical axis by the negative horizontal drag: a drag of 10 to the
    /// right turns it by -10 degrees.
    /// </summary>
    private void RotatePlayer(GameObject go, Vector2 delta)
    {
        heroParent.transform.Rotate(0.0f, -delta.x, 0.0f);
    }

    /// <summary>
    /// Mode entry. Story mode opens at once. Treasure, endless and PVP modes first check the unlock
    /// with true as the second argument. For endless and PVP, a new user gets a random-name request
    /// instead, answered by OnRandNameCallBack; otherwise endless opens its select screen and PVP
    /// either starts the one-time guide or fetches active info first.
    /// </summary>
    private void OnClickGameType(GameObject go)
    {

        if (!GameTypeDict.ContainsKey(go))
            return;

        var type = GameTypeDict[go];
        switch (type)
        {
            case GameMode.StoryMode:
                {
                    curPlayer.UnInitialize();
                    SoundMgr.Instance.PlayClip("Click");
                    UIManager.Instance.BlockInput(true);
                    UIStoryLevelMgr.Instance.LoadUI(CloseMain);
                    break;
                }
            case GameMode.ChaMode:
                {
                    SoundMgr.Instance.PlayClip("Click");
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Treasure_Type, true))
                    {
                        curPlayer.UnInitialize();
                        UIManager.Instance.BlockInput(true);
                        ModeArderSelectMgr.Instance.LoadUI(CloseMain);
                    }
                    break;
                }
            case GameMode.AthMode:
                {
                    SoundMgr.Instance.PlayClip("Click");
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_Endless_Type, true))
                    {
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 });
                        }
                        else
                        {
                            curPlayer.UnInitialize();
                            UIManager.Instance.BlockInput(true);
                            UIChallengeModeSelectMgr.Instance.LoadUI(CloseMain);
                        }
                    }
                    break;
                }
            case GameMode.PvpMode:
                {
                    SoundMgr.Instance.PlayClip("Click");
                    if (LevelTypeMgr.IsModeUnLock(LevelType.Level_PVP_Type, true))
                    {
                        if (UserMgr.Instance.IsNewUser())
                        {
                            HttpHelper.HH.SendMsg(CSCmdType.CS_RAND_NAME_REQ, new CSRandNameReq() { Sex = 1 });
                        }
                        else
                        {
                            StorageModel guidePVP = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_PVPGuide);
                            // Any stored value other than "false" counts as the first PVP entry,
                            // so the guide runs once and the flag is written before it starts.
                            bool bPVPFirst = guidePVP.SaveValue != "false";
                            if (bPVPFirst)        //新手引导
                            {
                                guidePVP.SaveValue = "false";
                                guidePVP.Save();                      //设置pvp已经进入过
                                GuidePVPActive();
                            }
                            else
                            {
                                RequestPVPActive();
                            }
                        }
                    }

                    break;
                }
        }
    }
    /// <summary>
    /// Dispatches by the clicked object's name. Shop, weapon, task and role open screens at once;
    /// the shop and weapon buttons also log the click, unload the hero and block input first.
    /// Equipment and sign need a server reply first, and setting opens its screen without a close
    /// callback.
    /// </summary>
    private void OnClickOther(GameObject go)
    {

        switch (go.name)
        {
            case "btn_equipment":
                {
                    SoundMgr.Instance.PlayClip("Click");
                    // The equipment button asks for gamble active info; ReceivePVPActive handles
                    // both this reply and the PVP one by switching on active_type.
                    HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
                    rallario.CSGetActiveInfoReq msg = new rallario.CSGetActiveInfoReq();
                    msg.active_type = (int)rallario.ACTIVE_TYPE.ACTIVE_TYPE_GAMBLE;
                    HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, msg);
                    break;
                }
            case "btn_shop":
                {
                    DataStatistics.StatisticsClikButton(go.name);
                    curPlayer.UnInitialize();
                    SoundMgr.Instance.PlayClip("Click");
                    UIManager.Instance.BlockInput(true);
                    UIShopMgr.Instance.LoadUI(CloseMain);
                    break;
                }
            case "btn_weapon":
                {
                    DataStatistics.StatisticsClikButton(go.name);
                    curPlayer.UnInitialize();
                    SoundMgr.Instance.PlayClip("Click");
                    UIManager.Instance.BlockInput(true);
                    StorageMgr.Instance.LoadUI(CloseMain, 0);
                    break;
                }
            case "btn_setting":
                {
                    SoundMgr.Instance.PlayClip("Click");
                    MainSettingMgr.Instance.LoadUI();
                    break;
                }
            case "btn_sign":
                {
                    SoundMgr.Instance.PlayClip("Click");
                    DataStatistics.StatisticsActivityButton("sign");
                    var req = new GetServerTimeReq();
                    // Uses its own handler SeverTime rather than RequestSeverTimes, so it does not
                    // replace a pending OnGetTimeSuccCall.
                    HttpHelper.HH.AddListener(CSCmdType.GET_SERVER_TIME_RES, SeverTime);
                    HttpHelper.HH.SendMsg(CSCmdType.GET_SERVER_TIME_REQ, req);
                    break;
                }
            case "btn_task":
                {
                    TaskMgr.Instance.DectDailyTask();
                    SoundMgr.Instance.PlayClip("Click");
                    UIJobsMgr.Instance.LoadUI(CloseMain);
                    break;
                }
            case "btn_role":
                SoundMgr.Instance.PlayClip("Click");
                UIRoleMgr.Instance.LoadUI(CloseMain,0);
                break;
        }
    }

    /// <summary>
    /// On success it stores the center data with the reply timestamp, passes the whole message on,
    /// and then opens the activity screen; failures show the network tip for the code.
    /// </summary>
    private void ReceiveActiveCenter(Message msg)
    {
        if (msg == null)
            return;

        CSGetActiveCenterRes response = msg.Body<CSGetActiveCenterRes>();
        if (response == null)
            return;
        if (response.RetCode == 0)
        {
            OperateCenter.Instance.SetActiveCenter(response, msg.Head.timestamp);
            UIActivityMgr.Instance.SetSimpleActiveMessage(msg);

            curPlayer.UnInitialize();
            UIManager.Instance.BlockInput(true);
            UIActiveMgr.Instance.LoadUI(CloseMain);
        }
        else
        {
            TipMgr.Instance.SetNetTipInfo(response.RetCode);
        }
    }
    /// <summary>
    /// Bound to the task update message in OnEnable, so the task dot follows TaskMgr's claimable
    /// count without reopening the menu.
    /// </summary>
    public void UpDataTaskGetCount()
    {
       bool canGetTask = TaskMgr.Instance.canGetCount > 0;
       transform.Find("base/btn_task/dot").gameObject.SetActive(canGetTask);
    }

    /// <summary>
    /// Gives the server date to SignMgr before loading its page. The listener is removed on every
    /// path, including a null message.
    /// </summary>
    private void SeverTime(Message msg)
    {
        if (msg != null)
        {
            GetServerTimeRes res = msg.Body<GetServerTimeRes>();
            if (res != null && res.RetCode == 0)
            {
                SignMgr.Instance.SetToday(UnGfx.ConvertIntDateTime(res.cur_timestamp_ins));
                SignMgr.Instance.LoadUI();
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        else
        {
            HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, SeverTime);
            return;
        }

        HttpHelper.HH.RemoveListener(CSCmdType.GET_SERVER_TIME_RES, SeverTime);
    }

    /// <summary>
    /// Re-runs the purchase, gun and red dot checks on each data update, then forces all three
    /// grids to lay out again because button visibility may have changed. CheckLeftIcons comes last
    /// so it sees the new visibility.
    /// </summary>
    private void OnDataUpdate()
    {
        this.btnVipGift.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.VIPGift));
        this.btnNewGift.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.FirstPayGift));
        this.btnLeishen.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.RazorGift));
        this.btnHeilong.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.BlackDragonGift));
        this.btnDuhuang.SetActive(BuyMgr.Instance.CanBuyGoods(GameGoodsID.StormGun));
        this.btnBingSha.SetActive(UIGunLuckyDrawMgr.Instance.IsInActiveTime());
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);

        giftGrid.repositionNow = true;
        giftGrid.Reposition();
        giftGrid_2.repositionNow = true;
        giftGrid_2.Reposition();
        giftGrid_3.repositionNow = true;
        giftGrid_3.Reposition();
        bool bCanCompound = GunMgr.Instance.CanCompoundGun() || GunMgr.Instance.CanPremiumOrUpgrade();  //是否可以合成
        weapon.transform.Find("dot").gameObject.SetActive(bCanCompound);
        btnSevenDay.transform.Find("Dot").gameObject.SetActive(TaskMgr.Instance.GetTotalActiveCanGet() > 0);
        btnBingSha.transform.Find("Dot").gameObject.SetActive(UIGunLuckyDrawMgr.Instance.RefreshRedDot());
        CheckLeftIcons();
    }

    private void OnQueryRankRes(Message msg)
    {
        if (msg == null)
            return;
        CSQueryRankRes res = msg.Body<CSQueryRankRes>();
        if (res != null && res.RetCode == 0)
        {
            if (res.rank_type == 1)
            {
                curPlayer.UnInitialize();
                UIManager.Instance.BlockInput(true);
                PVPRankMgr.Instance.LoadUI(CloseMain, res, msg.Head.timestamp);
            }
        }
        else if (res != null)
        {
            TipMgr.Instance.SetNetTipInfo(res.RetCode);
        }
    }

    /// <summary>
    /// Reply to the random-name request sent for new users from the mode buttons; success opens the
    /// change-name popup filled with the server's name.
    /// </summary>
    private void OnRandNameCallBack(Message msg)
    {
        if (msg == null) return;

        CSRandNameRes response = msg.Body<CSRandNameRes>();

        if (response != null && response.RetCode == 0)
        {
            POPMgr.POPWindow(POPMgr.POPTYPE.ChangeName, response.Name);
        }
        else if (response != null)
        {
            TipMgr.Instance.SetNetTipInfo(response.RetCode);
        }
    }

    /// <summary>
    /// One-time PVP guide. It clears gun slots 1 to 4, equips the gun with weapon ID 1101, adds the
    /// gun with weapon ID 1401 using its config order and quality if the player lacks it, then
    /// equips that gun too. It stores "1" as the last battle gun and schedules the PVP message 0.2
    /// seconds later, one time, before loading the guide scene.
    /// </summary>
    private void GuidePVPActive()
    {
        GuideMgr.Instance.startpvp();
        GuideMgr.Instance.start(GuideMgr.GuideID.PVPStart, "guide_PVP");
        for (int i = 1; i <= 4; i++)
        {
            GunMgr.Instance.UninstallGun(i);
        }
        int r_gunID = 1401;
        int o_gunID = 1101;
        GunData regular = GunMgr.Instance.GetGunByWeaponID(o_gunID);
        GunMgr.Instance.ReplaceGun((int)regular.UniqueID);
        if (!GunMgr.Instance.HaveGun(r_gunID))
        {
            WeaponConfig baojiword = DataCenter.Instance.WeaponConfigDB[r_gunID];
            GunMgr.Instance.AddGun(r_gunID, 1, baojiword.weaponOrder, baojiword.weaponQuality);
        }
        GunData regula = GunMgr.Instance.GetGunByWeaponID(r_gunID);
        GunMgr.Instance.ReplaceGun((int)regula.UniqueID);
        StorageModel model = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_LastBattleUseGun);
        model.SaveValue = "1";
        model.Save();
        Timer.Instance.Add(0.2f, 1, () =>
        {
            Messenger.Broadcast<string>(MSG_DEFINE.MSG_PVP, MSG_DEFINE.MSG_PVP);
        });
        LevelSys.Instance.GotoScene(LevelID.normalL210301);
    }

    /// <summary>
    /// First step of the PVP chain: active info, then ReceivePVPActive stores it and asks for the
    /// player's ranks, and OnQueryMyRankRes opens the PVP select screen.
    /// </summary>
    private void RequestPVPActive()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
        CSGetActiveInfoReq msg = new CSGetActiveInfoReq();
        msg.active_type = (int)ACTIVE_TYPE.ACTIVE_TYPE_PVPSERVICERANK;
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_ACTIVEINFO_REQ, msg);
    }

    private void ReceivePVPActive(Net.Message msg)
    {
        if (msg != null)
        {
            CSGetActiveInfoRes res = msg.Body<CSGetActiveInfoRes>();
            if (res != null && res.RetCode == 0)
            {
                switch (res.active_type)
                {
                    // PVP replies continue the chain; gamble replies come from the equipment
                    // button and open the gamble screen directly. Other types are ignored, but the
                    // listener is still removed.
                    case (int)ACTIVE_TYPE.ACTIVE_TYPE_PVPSERVICERANK:
                        HallSys.Instance.SetPVPActiveInfo(res.pvp_rank_info);
                        RequestMyPVPRank();
                        break;
                    case (int)ACTIVE_TYPE.ACTIVE_TYPE_GAMBLE:
                        curPlayer.UnInitialize();
                        UIManager.Instance.BlockInput(true);
                        UIGambleMgr.Instance.LoadUI(CloseMain, msg, 1);
                        break;
                    default:
                        break;
                }
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_ACTIVEINFO_RES, ReceivePVPActive);
    }

    /// <summary>
    /// Asks for two rank types in one request; the reply's rank info goes to MatchDataMgr before
    /// the PVP select screen opens.
    /// </summary>
    private void RequestMyPVPRank()
    {
        HttpHelper.HH.AddListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
        CSQueryMyRankReq req = new CSQueryMyRankReq();
        req.rank_type.Add((int)RANK_TYPE.RANK_TYPE_COMPETITION);
        req.rank_type.Add((int)RANK_TYPE.RANK_TYPE_PVPSERVICEWEEK);
        HttpHelper.HH.SendMsg(CSCmdType.CS_QUERY_MYRANK_REQ, req);
    }

    private void OnQueryMyRankRes(Message msg)
    {
        if (msg != null)
        {
            CSQueryMyRankRes res = msg.Body<CSQueryMyRankRes>();
            if (res != null && res.RetCode == 0)
            {
                MatchDataMgr.Instance.SetNetData(res.my_rank_info);
                curPlayer.UnInitialize();
                UIManager.Instance.BlockInput(true);
                UIPVPSelectModeMgr.Instance.LoadUI(CloseMain);
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }

        HttpHelper.HH.RemoveListener(CSCmdType.CS_QUERY_MYRANK_RES, OnQueryMyRankRes);
    }
    #endregion

    /// <summary>
    /// Hides the level reward button when called from outside.
    /// </summary>
    public void HidelevelAction()
    {
        levelAction.SetActive(false);
    }

    public void OnClickOtherEquip(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        EquipMentMgr.Instance.LoadUI(CloseMain);
    }

    /// <summary>
    /// Sets sign-in visibility first, since the sign button is inside the first gift grid. If every
    /// child of that grid is inactive, the second grid is moved to the first grid's position so no
    /// empty gap shows; if any child is active, nothing moves.
    /// </summary>
    public void CheckLeftIcons()
    {
        sign.gameObject.SetActive(SignMgr.Instance.isShow);
        for (int i = 0; i < giftGrid.transform.childCount; i++)
        {
            if (giftGrid.transform.GetChild(i).gameObject.activeSelf)
            {
                return;
            }
        }
        giftGrid_2.transform.position = giftGrid.transform.position;
    }
    void ResponseBtn_UnicomVIP(GameObject go)//联通按钮
    {
        MonthCardMag.Instance.LoadUI(MonthCardMag.ChannelLevel.ordinary1);
    }
    /// <summary>
    /// Opens the month card screen at the given level; the three channel buttons all pass
    /// ordinary1.
    /// </summary>
    public void MonthCard(MonthCardMag.ChannelLevel channelLevel)
    {

        MonthCardMag.Instance.LoadUI(channelLevel);

    }
    #endregion

    /// <summary>
    /// Keys of GameTypeDict; OnClickGameType switches on these to pick the mode's entry path.
    /// </summary>
    private enum GameMode
    {
        StoryMode = 0,
        ChaMode = 1,
        AthMode = 2,
        PvpMode = 3,
    }
}
