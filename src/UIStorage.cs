/*
 * Runs a weapon storage screen. A row of type toggles filters the gun list, and a scrolling grid
 * of cloned item toggles shows the guns of that type. Clicking an item fills an info panel with
 * stats, costs and upgrade, advance, buy or compound buttons, and shows a rotating 3D model.
 * OnToggleType builds and orders the list, and createDownItems lays out the grid and usually
 * reselects an item through OnClickShow. OnClickShow stores the chosen id in weaponName, which the
 * action handlers parse back into a weapon id. Gold or diamond upgrades and advances, equipping
 * and compounding re-run OnToggleType with forbid set, so the list keeps its recorded order and
 * the same gun is shown again.
 */
using LuaInterface;
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIStorage : UIBase {
    private UIButton levelup;
    private UIButton levelupRMB;
    private UIButton advance;
    private UIButton advanceRMB;
    private UIButton btnClose;
    private UIButton btnRMBPremium;
    private UIButton weaponCreate;
    private UIButton buy;
    private UIButton btnPieceGet;
    private UIScrollView scrollView;
    private UIToggle itemToggle;
    /// <summary>
    /// Type toggles found under up_grid. Each toggle's GameObject name is parsed as a gun type, and
    /// type 0 asks GunMgr for guns of every type.
    /// </summary>
    private UIToggle[] weapons;
    private UIGrid itemGrid;
    private UIPanel m_panel;

    private UILabel m_nmaeT;        //枪线上的名字
    private UILabel lblLevel;
    private UILabel lblName;
    private UILabel lblAdvanceDiamondNum;
    private UILabel fightValue;
    private UILabel upPrice;
    private UILabel subTitleOne;
    private UILabel subTitleTwo;
    private UILabel lblGunDiscribe;
    private UILabel[] attrLabel;
    private UILabel[] attrLabel2;
    private UILabel[] attrLabel3;
    private UILabel m_AdvancedGoleNumT;     //品质进阶价格
    private UILabel m_notSaleDes;           //商店描述
    private UISprite max;
    private UISprite gold;
    private UISprite diamond;
    private UISprite RMB;
    private UISprite showLevel;

    private GameObject afterBuy;
    private GameObject objc;
    private GameObject objp;
    private GameObject objm;
    private GameObject btnGotoLottery;

    private GameObject forbidSell;
    private GameObject describe;
    private GameObject btnAdvanceDiamond;
    private GameObject m_InfoCloseB;
    private GameObject m_Info;
    private GameObject m_down_scrollview;
    private Transform dragWeapon;
    private Transform gunParent;

    /// <summary>
    /// Ordered weapon configs shown in the grid; entry i is drawn into itemList[i] by
    /// createDownItems.
    /// </summary>
    private List<WeaponConfig> weapon;
    /// <summary>
    /// Pool of cloned item toggles. It only grows; entries past the current count are hidden rather
    /// than destroyed.
    /// </summary>
    private List<UIToggle> itemList;
    /// <summary>
    /// Weapon ids in the order computed at the last type change. Refreshes of the same type rebuild
    /// the list from these ids without sorting again, so a gun whose combat power just rose keeps
    /// its slot.
    /// </summary>
    private List<int> weaponsSorted = new List<int>();
    private UITop uitop;
    private UIGun uiGun;
    private PremiumSucc succ;
    /// <summary>
    /// Starts at -1, which matches no toggle name, so the first OnToggleType call always sorts.
    /// </summary>
    private int lastType = -1;
    /// <summary>
    /// Set by OnClickDress to the equipped weapon's id. It is read once by createDownItems to
    /// reselect that item and then cleared.
    /// </summary>
    private string DressWeaponName = string.Empty;
    /// <summary>
    /// Id string of the gun shown in the info panel, empty until the first OnClickShow. The action
    /// handlers int.Parse it, so they depend on a selection having been made.
    /// </summary>
    private string weaponName = string.Empty;
    private object weaponIntro;

    /// <summary>
    /// While false, the next OnToggleType call plays no click sound and does not hide the info
    /// panel, then sets it true. Refresh paths reset it to keep programmatic rebuilds silent.
    /// </summary>
    private bool firstSubTypeclick = false;
    /// <summary>
    /// While false, the next OnClickShow plays no click sound. createDownItems and ShowGunById
    /// reset it before selecting an item in code.
    /// </summary>
    private bool firstShowclick = false;
    /// <summary>
    /// Set before a refresh rebuild. OnToggleType then keeps the info panel open, and
    /// createDownItems reselects the previous or equipped gun instead of the first one. It is
    /// cleared at the end of createDownItems, inside the branch that runs when SelectType is 0 and
    /// the list is not empty.
    /// </summary>
    private bool forbid = false;
    /// <summary>
    /// True only when the type changed, so createDownItems resets the scroll position on a type
    /// switch but keeps it on a refresh.
    /// </summary>
    private bool needRePos = false;
    private bool isRefresh = false;

    /// <summary>
    /// First renderer of the current model that has neither an Animator nor a ParticleSystem. Its
    /// bounds centre is the pivot for the spin in Update.
    /// </summary>
    Renderer curGunRenderer = null;

    /// <summary>
    /// InitComp ends by calling OnToggleType, which queries GunMgr and StorageMgr, so those
    /// managers must be ready when this object wakes.
    /// </summary>
    private void Awake() {
        base.Awake();
        InitComp();
    }

    /// <summary>
    /// The success popup starts hidden; the advance, create and buy paths switch it on later.
    /// </summary>
    private void Start() {
        base.Start();
        uitop.Awake();
        uitop.SetReturn(Return);
        succ.gameObject.SetActive(false);
    }
    /// <summary>
    /// Listeners are added on enable and removed in OnDisable, so each add has a matching remove
    /// and a hidden screen reacts to no consume or buy messages.
    /// </summary>
    void OnEnable() {
        Messenger.AddListener<bool>("MSG_CONSUME_UPDATE", OnDataUpdate);
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    void OnDisable() {
        Messenger.RemoveListener<bool>("MSG_CONSUME_UPDATE", OnDataUpdate);
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
        if (weaponIntro != null && Timer.Instance != null) {
            Timer.Instance.Remove(weaponIntro);
        }
    }

    /// <summary>
    /// Spins the model 0.7 degrees per frame around a vertical axis through the pivot renderer's
    /// bounds centre. The speed therefore follows the frame rate: at 60 fps that is 42 degrees a
    /// second.
    /// </summary>
    private void Update() {
        if (uiGun != null && uiGun.CurGunModel != null && curGunRenderer != null) {
            uiGun.CurGunModel.transform.RotateAround(curGunRenderer.bounds.center, Vector3.up, 0.7f);
        }
    }

    /// <summary>
    /// 初始化UI组件
    /// </summary>
    private void InitComp() {
        // These lookups follow a fixed child hierarchy. A renamed or moved child makes Find return
        // null, and reading .gameObject then throws during Awake.
        objc = transform.Find("info/attr").gameObject;
        objp = transform.Find("info/underInfo/price").gameObject;
        objm = transform.Find("info/underInfo/upMat").gameObject;
        afterBuy = transform.Find("info/underInfo/afterBuy").gameObject;
        describe = transform.Find("show_item/describe").gameObject;
        forbidSell = transform.Find("info/underInfo/spr_F").gameObject;
        btnAdvanceDiamond = transform.Find("info/underInfo/afterBuy/advance/btnDiamond").gameObject;
        btnGotoLottery = transform.Find("Fail/btn_goRMB").gameObject;
        m_InfoCloseB = transform.Find("info/tag/Close").gameObject;
        m_Info = transform.Find("info").gameObject;
        m_down_scrollview = transform.Find("down_scrollview").gameObject;
        dragWeapon = transform.Find("drag_weapon");
        gunParent = transform.SubComponentGet<Transform>("show_item/model/gun");

        // There is one attribute row per child of info/attr, and each row must hold lbl_level,
        // lbl_change and lbl_max children. OnClickShow writes indexes 0 to 4, so at least five
        // rows are needed.
        int attrCount = objc.transform.childCount;
        attrLabel = new UILabel[attrCount];
        attrLabel2 = new UILabel[attrCount];
        attrLabel3 = new UILabel[attrCount];

        itemList = new List<UIToggle>();
        // The gun model holder wraps show_item/model/gun; models are loaded into it later by
        // OnClickShow.
        uiGun = new UIGun(gunParent);
        levelup = transform.SubComponentGet<UIButton>("info/underInfo/afterBuy/levelup/Ubtn_noob");
        levelupRMB = transform.SubComponentGet<UIButton>("info/underInfo/afterBuy/levelup/Ubtn_RMBer");
        advance = transform.SubComponentGet<UIButton>("info/underInfo/afterBuy/advance/Abtn_noob");
        advanceRMB = transform.SubComponentGet<UIButton>("info/underInfo/afterBuy/advance/Abtn_RMBer");
        weaponCreate = transform.SubComponentGet<UIButton>("info/underInfo/btn_create");
        buy = transform.SubComponentGet<UIButton>("info/underInfo/btn_buy");
        btnPieceGet = transform.Find("info/underInfo/upMat/btn_add").GetComponent<UIButton>();
        btnClose = transform.SubComponentGet<UIButton>("Fail/btn_close");
        btnRMBPremium = transform.SubComponentGet<UIButton>("Fail/btn_RMBup");
        m_nmaeT = transform.Find("info/tag/Nmae").GetComponent<UILabel>();
        subTitleOne = transform.SubComponentGet<UILabel>("info/subtitle1");
        subTitleTwo = transform.SubComponentGet<UILabel>("info/subtitle2");
        lblLevel = transform.SubComponentGet<UILabel>("show_item/lbl_levelup");
        lblName = transform.Find("show_item/spr_name/lbl_name").GetComponent<UILabel>();
        lblGunDiscribe = transform.SubComponentGet<UILabel>("show_item/describe/content");
        fightValue = transform.SubComponentGet<UILabel>("show_item/lbl_fight");
        lblAdvanceDiamondNum = transform.Find("info/underInfo/afterBuy/advance/btnDiamond/lblNum").GetComponent<UILabel>();
        upPrice = objp.transform.Find("lbl_num").GetComponent<UILabel>();
        m_AdvancedGoleNumT = transform.Find("info/underInfo/afterBuy/advance/Abtn_noob/lblNum").GetComponent<UILabel>();
        m_notSaleDes = transform.Find("info/underInfo/spr_F/notSaleDes").GetComponent<UILabel>();
        for (int i = 0; i < attrCount; i++) {
            attrLabel[i] = objc.transform.GetChild(i).Find("lbl_level").GetComponent<UILabel>();
            attrLabel2[i] = objc.transform.GetChild(i).Find("lbl_change").GetComponent<UILabel>();
            attrLabel3[i] = objc.transform.GetChild(i).Find("lbl_max").GetComponent<UILabel>();
        }

        uitop = transform.SubComponentGet<UITop>("Top");
        succ = transform.SubComponentGet<PremiumSucc>("Success");
        m_panel = GetComponent<UIPanel>();
        itemToggle = transform.SubComponentGet<UIToggle>("down_scrollview/down_grid/type_item");
        weapons = transform.Find("up_grid").GetComponentsInChildren<UIToggle>();
        scrollView = transform.SubComponentGet<UIScrollView>("down_scrollview");
        itemGrid = transform.SubComponentGet<UIGrid>("down_scrollview/down_grid");
        showLevel = transform.SubComponentGet<UISprite>("show_item/rank");
        gold = objp.transform.Find("spr_gold").GetComponent<UISprite>();
        diamond = objp.transform.Find("spr_diamond").GetComponent<UISprite>();
        RMB = objp.transform.Find("spr_RMB").GetComponent<UISprite>();
        max = transform.SubComponentGet<UISprite>("info/underInfo/afterBuy/spr_max");


        // Buttons on the Fail popup and the buy and create buttons under the info panel.
        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseFailPanel);
        UIHelper.AddClickCallbackSelf(btnRMBPremium.transform, PremiumMax);
        UIHelper.AddClickCallbackSelf(weaponCreate.transform, OnClickCreate);
        UIHelper.AddClickCallbackSelf(buy.transform, OnClickBuy);

        // All five upgrade and advance buttons share OnClickUp, which dispatches on the clicked
        // GameObject's name. Renaming Ubtn_noob, Ubtn_RMBer, Abtn_noob, Abtn_RMBer or btnDiamond
        // silently disables that button's action.
        UIHelper.AddClickCallbackSelf(levelup.transform, OnClickUp);
        UIHelper.AddClickCallbackSelf(levelupRMB.transform, OnClickUp);
        UIHelper.AddClickCallbackSelf(advance.transform, OnClickUp);
        UIHelper.AddClickCallbackSelf(advanceRMB.transform, OnClickUp);
        UIHelper.AddClickCallbackSelf(btnAdvanceDiamond.transform, OnClickUp);
        UIHelper.AddClickCallbackSelf(btnPieceGet.transform, OnClickUpGetPiece);
        UIHelper.AddClickCallbackSelf(btnGotoLottery.transform, GotoLottery);

        // Tapping the model drag area or the info close button hides the info panel and brings
        // back the list.
        UIEventListener.Get(dragWeapon.gameObject).onClick = DescribeSwitch;
        UIEventListener.Get(m_InfoCloseB.gameObject).onClick = ResponseClose;

        for (int i = 0; i < weapons.Length; i++) {
            UIHelper.AddClickCallbackSelf(weapons[i].transform, OnToggleType);
        }
        // weapons[0] is marked on first, but OnToggleType(weapons[1]) then finds weapons[1] off,
        // turns every toggle off including weapons[0], and turns weapons[1] on. The screen
        // therefore opens on the type named by the second toggle. firstSubTypeclick is false here,
        // so this first call makes no sound and does not hide the info panel.
        weapons[0].startsActive = true;
        weapons[0].Set(true);
        firstSubTypeclick = false;

        OnToggleType(weapons[1].gameObject);
    }


    /// <summary>
    /// 点击返回按钮的DO
    /// </summary>
    private void Return() {
        // The model is unloaded before the storage and piece screens are closed.
        uiGun.UnInitialize();
        StorageMgr.Instance.CloseStorage();
        PieceMgr.Instance.Close();
    }
    /// <summary>
    /// Handles the result of a purchase pushed by this screen. Only successful results for
    /// MaxGunLevel or MaxGunQuality do anything. Both cases act on the gun currently named by
    /// weaponName, so a callback that arrives with no selection throws in int.Parse.
    /// </summary>
    private void OnBuyCallBack(int goodsID, bool result) {
        if (result == true) {
            GunData gunData = GunMgr.Instance.GetGunByWeaponID(int.Parse(weaponName));
            switch (goodsID) {
                case (int)GameGoodsID.MaxGunLevel: {
                        DataStatistics.changeType = ChangeType.StrenghtGun;
                        DataStatistics.changeItemName = gunData.WeaponConfig.weaponName;

                        // Raises the gun straight to its top level, then replays the upgrade
                        // effect and refreshes the combat display.
                        GunMgr.Instance.UpgradeGunToMax((int)gunData.UniqueID);
                        SoundMgr.Instance.PlayClip("UI_levelup_wpn");

                        // Stop before Play restarts the particle effect from its start even if a
                        // previous burst is still running.
                        transform.Find("ef_qianghua").GetComponent<ParticleSystem>().Stop();
                        transform.Find("ef_qianghua").GetComponent<ParticleSystem>().Play();

                        uitop.RefreshCombat();
                        break;
                    }
                case (int)GameGoodsID.MaxGunQuality: {
                        DataStatistics.changeType = ChangeType.RisingGun;
                        DataStatistics.changeItemName = gunData.WeaponConfig.weaponName;
                        SoundMgr.Instance.PlayClip("UI_levelup_wpn");

                        // The success popup is shown and handed gunData before PremiumGunToMax
                        // runs on the same gun.
                        succ.gameObject.SetActive(true);
                        succ.SetCurGunData(gunData);

                        GunMgr.Instance.PremiumGunToMax((int)gunData.UniqueID);
                        uitop.RefreshCombat();
                        break;
                    }
            }
        }
    }

    /// <summary>
    /// Input is blocked while the lottery UI loads. The callback unloads the model, closes storage
    /// and the piece screen, and then unblocks input.
    /// </summary>
    private void GotoLottery(GameObject go) {
        System.Action finishCallback = () => {
            uiGun.UnInitialize();
            StorageMgr.Instance.CloseSelf();
            PieceMgr.Instance.Close();
            UIManager.Instance.BlockInput(false);
        };

        //打开抽奖界面
        UIManager.Instance.BlockInput(true);
        UIGambleMgr.Instance.LoadUI(finishCallback, null, 2);
    }

    /// <summary>
    /// 点击小碎片加号的DO
    /// </summary>
    private void OnClickUpGetPiece(GameObject go) {
        // Opens the piece source screen for the gun shown in the info panel.
        SoundMgr.Instance.PlayClip("Click");
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(int.Parse(weaponName)));
    }

    /// <summary>
    /// 点击合成枪械小碎片加号的DO
    /// </summary>
    private void OnClickGetPiece(GameObject go) {
        // The add button sits at item/mat/btn_add, so its grandparent is the grid item, whose name
        // createDownItems sets to the weapon id.
        SoundMgr.Instance.PlayClip("Click");
        PieceMgr.Instance.LoadUI(GunMgr.Instance.GetGunById(int.Parse(go.transform.parent.parent.name)));
    }

    /// <summary>
    /// 展示描述
    /// </summary>
    /// <param name="go"></param>
    private void DescribeSwitch(GameObject go) {
        // Hides the info panel and shows the list again.
        SetInfoUI(false);
    }

    /// <summary>
    /// 失败弹出框中直接购买满阶
    /// </summary>
    /// <param name="go"></param>
    private void PremiumMax(GameObject go) {
        // The Fail popup is closed first, then a max-quality purchase is pushed. On success,
        // OnBuyCallBack's MaxGunQuality case applies it when the buy callback message arrives.
        transform.Find("Fail").gameObject.SetActive(false);
        DataStatistics.buyPointType = BuyPointType.Develop;
        BuyMgr.Instance.Push(GameGoodsID.MaxGunQuality, SdkSys.GetSDKPosition(SdkSys.SDKPosition.weaponWindow));
    }

    /// <summary>
    /// 关闭失败弹出框
    /// </summary>
    /// <param name="go"></param>
    private void CloseFailPanel(GameObject go) {
        transform.Find("Fail").gameObject.SetActive(false);
    }

    /// <summary>
    /// 合成武器
    /// </summary>
    /// <param name="go"></param>
    private void OnClickCreate(GameObject go) {
        // Compounds the selected gun from pieces, then broadcasts the resulting gun data. The loop
        // rebuilds the active type with forbid set and firstSubTypeclick cleared, so the same gun
        // is selected again and now shows its owned layout.
        GunMgr.Instance.CompoundGun(int.Parse(weaponName));
        succ.gameObject.SetActive(true);
        Messenger.Broadcast("MSG_CREATE_WEAPON", GunMgr.Instance.GetGunByWeaponID(int.Parse(weaponName)));
        for (int i = 0; i < weapons.Length; i++) {
            if (weapons[i].value) {
                forbid = true;
                firstSubTypeclick = false;
                OnToggleType(weapons[i].gameObject);
                break;
            }
        }
    }

    /// <summary>
    /// 强化武器
    /// </summary>
    /// <param name="go"></param>
    private void OnClickUp(GameObject go) {
        // Every case acts on the gun in weaponName; the buttons that reach here appear only in the
        // owned-gun layout of OnClickShow.
        GunData gunData = GunMgr.Instance.GetGunByWeaponID(int.Parse(weaponName));
        SoundMgr.Instance.PlayClip("Click");

        switch (go.name) {
            //红色(RMB)强化按钮
            case "Ubtn_RMBer": {
                    // Pushes the max-level purchase; OnBuyCallBack completes it.
                    DataStatistics.buyPointType = BuyPointType.Develop;
                    BuyMgr.Instance.Push(GameGoodsID.MaxGunLevel, SdkSys.GetSDKPosition(SdkSys.SDKPosition.weaponWindow));
                    break;
                }
            //白色(gold)强化按钮
            case "Ubtn_noob": {
                    // Gold path. The gold is spent before the upgrade, and OnDataUpdate(true)
                    // rebuilds the list and info panel so the new level, cost and stat deltas
                    // appear.
                    if (CurrencyMgr.Instance.CanCostGold(gunData.LevelUpCostNum)) {
                        DataStatistics.changeType = ChangeType.StrenghtGun;
                        DataStatistics.changeItemName = gunData.WeaponConfig.weaponName;

                        CurrencyMgr.Instance.UseGold(gunData.LevelUpCostNum);
                        GunMgr.Instance.UpgradeGun((int)gunData.UniqueID);
                        uitop.RefreshGold((float)CurrencyMgr.Instance.Gold);
                        transform.Find("ef_qianghua").GetComponent<ParticleSystem>().Stop();
                        transform.Find("ef_qianghua").GetComponent<ParticleSystem>().Play();
                        OnDataUpdate(true);
                        SoundMgr.Instance.PlayClip("UI_levelup_wpn");

                        uitop.RefreshCombat();
                    }
                    else {
                        //前往商店而买Gold
                        DataStatistics.buyPointType = BuyPointType.Develop;
                        // Not enough gold opens a purchase for the Gold29 goods instead.
                        BuyMgr.Instance.Buy(GameGoodsID.Gold29, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
                    }
                    break;
                }
            //红色(RMB)进阶按钮
            case "Abtn_RMBer": {
                    // Pushes the max-quality purchase; OnBuyCallBack completes it.
                    DataStatistics.buyPointType = BuyPointType.Develop;
                    BuyMgr.Instance.Push(GameGoodsID.MaxGunQuality, SdkSys.GetSDKPosition(SdkSys.SDKPosition.weaponWindow));
                    break;
                }
            //白色(节操)进阶按钮
            case "Abtn_noob": {
                    // Materials are checked before gold. Missing materials open the Fail popup
                    // with the gun's name and picture. Enough materials but too little gold opens
                    // a pay popup for Gold29. Only when both checks pass does PremiumGun run,
                    // followed by a full refresh.
                    if (GoodsFactory.CanCostGoods((int)gunData.curAttr.weaponQualityCostNum)) {
                        if (CurrencyMgr.Instance.CanCostGold((int)gunData.curAttr.GoldCost)) {
                            succ.gameObject.SetActive(true);
                            succ.SetCurGunData(gunData);
                            DataStatistics.changeType = ChangeType.RisingGun;
                            DataStatistics.changeItemName = gunData.WeaponConfig.weaponName;
                            GunMgr.Instance.PremiumGun((int)gunData.UniqueID);
                            OnDataUpdate(true);
                            SoundMgr.Instance.PlayClip("UI_levelup_wpn");

                            uitop.RefreshCombat();
                        }
                        else {
                            DataStatistics.buyPointType = BuyPointType.MainUI;
                            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Gold29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID());
                            //前往商店而买Gold
                        }
                    }
                    else {
                        // Fills the Fail popup, whose buttons lead to PremiumMax, the lottery or
                        // closing the popup.
                        transform.Find("Fail").gameObject.SetActive(true);
                        transform.Find("Fail/title/Label").GetComponent<UILabel>().text = gunData.WeaponConfig.weaponName;
                        UIHelper.SetTexture(transform.Find("Fail/weapon_icon").GetComponent<UITexture>(), gunData.WeaponConfig.weaponPic);
                    }
                    break;
                }

            //按钮点开进阶所需钻石
            case "btnDiamond": {
                    //钻石足够
                    if (CurrencyMgr.Instance.CanCostDiamond((int)gunData.curAttr.DiamondCost)) {
                        // Diamond path to advance the gun. It is reached when CanPremiumGun is
                        // false and OnClickShow shows btnDiamond instead of the gold advance
                        // button; too few diamonds opens a Diamond29 pay popup.
                        succ.gameObject.SetActive(true);
                        succ.SetCurGunData(gunData);
                        DataStatistics.changeType = ChangeType.RisingGun;
                        DataStatistics.changeItemName = gunData.WeaponConfig.weaponName;
                        GunMgr.Instance.PremiumGunToDiamond((int)gunData.UniqueID);
                        OnDataUpdate(true);
                        SoundMgr.Instance.PlayClip("UI_levelup_wpn");

                        uitop.RefreshCombat();
                        break;
                    }
                    else {
                        DataStatistics.buyPointType = BuyPointType.MainUI;
                        SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID());
                        break;
                    }
                }
        }
    }

    /// <summary>
    /// 购买武器
    /// </summary>
    /// <param name="go"></param>
    private void OnClickBuy(GameObject go) {
        // The config is looked up by the id in weaponName, so the buy button works only after an
        // unowned gun has been shown.
        WeaponConfig config = DataCenter.Instance.WeaponConfigDB[int.Parse(weaponName)];
        DataStatistics.buyPointType = BuyPointType.Develop;
        // When StorageMgr reports the weapon cannot be bought, only a tip text is shown and
        // nothing is purchased.
        if (StorageMgr.Instance.CanBuyThis(config.id) == false) {
            TipMgr.Instance.setTipInfo("活动暂未开放,敬请期待!");
        }
        else {
            Goods goods = DataCenter.Instance.GoodsDB[config.goodsId];
            if (goods != null) {
                // Goods with unit 8, the unit OnClickShow marks with the RMB icon, go through
                // Push. Every other unit goes through Buy together with the config's pushGift
                // value.
                if (goods.unit == 8) {
                    BuyMgr.Instance.Push(config.goodsId, SdkSys.GetSDKPosition(SdkSys.SDKPosition.weaponWindow));
                }
                else {
                    BuyMgr.Instance.Buy(config.goodsId, SdkSys.GetSDKPosition(SdkSys.SDKPosition.weaponWindow), config.pushGift);
                }

            }
        }
    }

    /// <summary>
    /// 左边标签点击刷新枪枪栏的DO
    /// </summary>
    /// <param name="obj"></param>
    private void OnToggleType(GameObject obj) {
        // Makes the type toggles behave as a radio group. If the clicked toggle is off, all
        // toggles are turned off and then only the clicked one is turned on.
        if (!obj.GetComponent<UIToggle>().value) {
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i].value) {
                    weapons[i].Set(false); //如果其他按键是按下时,释放其按键
                }
            }
            obj.GetComponent<UIToggle>().Set(true);
        }

        if (!firstSubTypeclick) {
            //Enter Storage the first time
            firstSubTypeclick = true;
        }
        else {
            // A user switch of type plays the click sound and hides the info panel, unless forbid
            // marks this as a refresh that should keep the panel open.
            SoundMgr.Instance.PlayClip("Click");
            if (!forbid)
                SetInfoUI(false);
        }

        // The toggle's name is the type, for example a toggle named 2 lists GunMgr's type-2 guns
        // and a toggle named 0 lists all guns.
        int type = int.Parse(obj.name);

        // On a type change, for example 1 to 2, the guns are fetched and ordered by OrderWeapon,
        // and their ids are recorded in weaponsSorted. Clicking the same type again or any refresh
        // skips the sort and rebuilds weapon from the recorded ids, so equipping or upgrading a
        // gun does not make the list jump.
        if (lastType != type) {//if the gun type is changed, re-order the gun list
            needRePos = true;
            lastType = type;
            if (type == 0)
                weapon = OrderWeapon(GunMgr.Instance.GetAllGunByType());
            else
                weapon = OrderWeapon(GunMgr.Instance.GetAllGunByType(type));

            weaponsSorted.Clear();
            for (int i = 0; i < weapon.Count; i++)
                weaponsSorted.Add(weapon[i].id);
        }
        else {//use record ID to re-order the gunlist
            // Refills from the recorded ids through GunMgr, so each entry is the config held by
            // the current gun data.
            weapon.Clear();
            needRePos = false;
            for (int i = 0; i < weaponsSorted.Count; i++) {
                weapon.Add(GunMgr.Instance.GetGunById(weaponsSorted[i]).WeaponConfig);
            }
        }

        // Draws the grid for the new list; that call also decides which item, if any, gets
        // auto-selected.
        createDownItems(weapon.Count);
    }

    /// <summary>
    /// 点击枪枪一栏,切换信息
    /// </summary>
    /// <param name="go"></param>
    private void OnClickShow(GameObject go) {
        // Ensures the clicked item is on; createDownItems leaves every item off before selection.
        if (!go.GetComponent<UIToggle>().value) {
            go.GetComponent<UIToggle>().Set(true);
        }

        if (!firstShowclick) {
            //Enter Storage the first time
            firstShowclick = true;
        }
        else {
            SoundMgr.Instance.PlayClip("Click");
        }
        int id = int.Parse(go.name);
        // Hides the max sprite, the price block with its three currency icons, and spr_S, so only
        // the parts the branches below enable are visible.
        ItemInit();
        WeaponConfig cfg = DataCenter.Instance.WeaponConfigDB[id];
        GunData gun = GunMgr.Instance.GetGunByWeaponID(cfg.id);

        // The model is swapped only when a different gun is chosen. A refresh of the same gun
        // keeps the loaded model and its current rotation.
        if (weaponName != go.name) {
            weaponName = go.name;

            lblGunDiscribe.text = cfg.weaponIntroduce;

            uiGun.ChangeGun(cfg.weaponModel, 500);
            // The config's uiCameraY and uiCameraX become the model's local y and z positions.
            uiGun.CurGunModel.transform.localPosition = new Vector3(0f, cfg.uiCameraY, cfg.uiCameraX);

            // Picks the rotation pivot: the first renderer that carries neither an Animator nor a
            // ParticleSystem.
            Renderer[] rends = uiGun.CurGunModel.GetComponentsInChildren<Renderer>();
            for (int i = 0; i < rends.Length; i++) {
                if (rends[i].GetComponent<Animator>() == null && rends[i].GetComponent<ParticleSystem>() == null) {
                    curGunRenderer = rends[i];
                    break;
                }
            }

            // Renderers with a ParticleSystem or Animator get a UIEffectRenderQueue bound to this
            // screen's UIPanel, and one is added when missing.
            for (int i = 0; i < rends.Length; i++) {
                if (rends[i].GetComponent<ParticleSystem>() || rends[i].GetComponent<Animator>()) {
                    UIEffectRenderQueue rendererQueue = rends[i].GetComponent<UIEffectRenderQueue>();
                    if (rendererQueue) {
                        rendererQueue.panel = m_panel;
                    }
                    else {
                        rendererQueue = rends[i].gameObject.AddComponent<UIEffectRenderQueue>();
                        rendererQueue.panel = m_panel;
                    }
                }
            }
        }

        // Maps weaponOrder 1 to 4 onto rank sprite names; any other order hides the rank sprite.
        if (cfg.weaponOrder == 1) {
            showLevel.spriteName = "c";
        }
        else if (cfg.weaponOrder == 2) {
            showLevel.spriteName = "B";
        }
        else if (cfg.weaponOrder == 3) {
            showLevel.spriteName = "a";
        }
        else if (cfg.weaponOrder == 4) {
            showLevel.spriteName = "s";
        }
        else {
            showLevel.gameObject.SetActive(false);
        }

        // Owned gun: the info panel shows level, stats, upgrade and advance controls and hides
        // buy, create and spr_F.
        if (gun != null) {
            //get a owned gun
            subTitleOne.text = "枪械进阶";
            subTitleTwo.text = "枪械升级";
            buy.gameObject.SetActive(false);
            weaponCreate.gameObject.SetActive(false);
            forbidSell.SetActive(false);

            objm.transform.parent.Find("fuck").gameObject.SetActive(false);
            lblLevel.text = "Lv." + gun.WeaponLv;
            lblLevel.gameObject.SetActive(true);
            fightValue.text = gun.curCombatPower + "";
            lblName.text = SetStringColor(cfg.weaponName, (int)gun.WeaponQualityGrade);
            m_nmaeT.text = lblName.text;
            // Below max level, each stat shows next minus current. For example, firePower 120 with
            // next 130 shows 10 with an arrow, and a zero difference hides both. Crit is passed as
            // a percent.
            if ((int)gun.WeaponLv < (int)gun.WeaponMaxLv) {
                ShowOrHideTheFuckingAttr(attrLabel2[0], gun.nextAttr.firePower - gun.curAttr.firePower);
                ShowOrHideTheFuckingAttr(attrLabel2[1], (int)gun.nextAttr.magazineSize - (int)gun.curAttr.magazineSize);
                ShowOrHideTheFuckingAttr(attrLabel2[2], gun.nextAttr.crit - gun.curAttr.crit, true);
                ShowOrHideTheFuckingAttr(attrLabel2[3], gun.nextAttr.fireRate - gun.curAttr.fireRate);
                ShowOrHideTheFuckingAttr(attrLabel2[4], gun.nextAttr.reloadSpeed - gun.curAttr.reloadSpeed);
                gold.gameObject.SetActive(true);
                // When the gold cost is unaffordable, the price gets the [FF0000] colour tag
                // prefix; otherwise it is the plain number.
                upPrice.text = CurrencyMgr.Instance.CanCostGold(gun.LevelUpCostNum) ? gun.LevelUpCostNum + "" : "[FF0000]" + gun.LevelUpCostNum;
                afterBuy.transform.Find("levelup").gameObject.SetActive(true);
                objp.SetActive(true);
            }
            else {
                // At max level, the five delta labels and arrows are hidden, the max sprite is
                // shown, and the level-up block and price are removed.
                for (int i = 0; i < 5; i++) {
                    attrLabel2[i].gameObject.SetActive(false);
                    attrLabel2[i].transform.parent.Find("arrow").gameObject.SetActive(false);
                }
                max.gameObject.SetActive(true);
                afterBuy.transform.Find("levelup").gameObject.SetActive(false);
                objp.SetActive(false);
            }
            // Below max quality, the slider shows owned against needed advance materials, taken
            // from the first cost entry. For example, 30 owned of 20 needed gives 1.5, clamped to
            // 1, with labels 30 and 20.
            if ((int)gun.WeaponQualityGrade < (int)gun.WeaponMaxQualityGrade) {
                objm.transform.Find("slider/lbl_left").GetComponent<UILabel>().text = ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods((int)gun.curAttr.weaponQualityCostNum)[0].GoodsID) + "";
                objm.transform.Find("slider/lbl_right").GetComponent<UILabel>().text = GoodsFactory.GetCostGoods((int)gun.curAttr.weaponQualityCostNum)[0].Number + "";
                float temp = (float)ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods((int)gun.curAttr.weaponQualityCostNum)[0].GoodsID) / (int)GoodsFactory.GetCostGoods((int)gun.curAttr.weaponQualityCostNum)[0].Number;
                if (temp > 1) temp = 1;
                objm.transform.Find("slider").GetComponent<UISlider>().value = temp;
                objm.SetActive(true);
                afterBuy.transform.Find("advance").gameObject.SetActive(true);
                afterBuy.transform.Find("spr_S").gameObject.SetActive(false);
            }
            else {
                afterBuy.transform.Find("advance").gameObject.SetActive(false);
                afterBuy.transform.Find("spr_S").gameObject.SetActive(true);
                objm.SetActive(false);
            }
            afterBuy.SetActive(true);

            attrLabel[0].text = gun.curAttr.firePower + "";
            attrLabel[1].text = gun.curAttr.magazineSize + "";
            attrLabel[2].text = gun.curAttr.crit.ToString("0.0%");
            attrLabel[3].text = gun.curAttr.fireRate + "";
            attrLabel[4].text = gun.curAttr.reloadSpeed + "";
            attrLabel3[0].text = gun.maxAttr.firePower + "";
            attrLabel3[1].text = gun.maxAttr.magazineSize + "";
            attrLabel3[2].text = gun.maxAttr.crit.ToString("0.0%");
            attrLabel3[3].text = gun.maxAttr.fireRate + "";
            attrLabel3[4].text = gun.maxAttr.reloadSpeed + "";
            // The item's dot and the level-up button's sprite follow GunMgr's CanUpgradeGun
            // result.
            if (!GunMgr.Instance.CanUpgradeGun((int)gun.UniqueID)) {
                go.transform.Find("dot").gameObject.SetActive(false);
                levelup.transform.Find("Sprite").gameObject.SetActive(false);
            }
            else {
                go.transform.Find("dot").gameObject.SetActive(true);
                levelup.transform.Find("Sprite").gameObject.SetActive(GunMgr.Instance.CanUpgradeGun((int)gun.UniqueID));
            }

            // When CanPremiumGun is true, the gold advance button is shown with its cost in white
            // or red by affordability. Otherwise the diamond button takes its place, with the
            // diamond cost coloured the same way.
            if (GunMgr.Instance.CanPremiumGun((int)gun.UniqueID)) {
                advance.gameObject.SetActive(true);
                if (CurrencyMgr.Instance.CanCostGold((int)gun.curAttr.GoldCost)) {
                    advance.transform.Find("Sprite").gameObject.SetActive(true);
                    m_AdvancedGoleNumT.color = Color.white;
                }
                else {
                    advance.transform.Find("Sprite").gameObject.SetActive(false);
                    m_AdvancedGoleNumT.color = Color.red;
                }
                btnAdvanceDiamond.SetActive(false);
                m_AdvancedGoleNumT.text = ConstStringTable.GetNumIntern((int)gun.curAttr.GoldCost);
            }
            else {
                advance.gameObject.SetActive(false);
                advance.transform.Find("Sprite").gameObject.SetActive(false);
                btnAdvanceDiamond.SetActive(true);
                lblAdvanceDiamondNum.text = ConstStringTable.GetNumIntern((int)gun.curAttr.DiamondCost);
                if (CurrencyMgr.Instance.CanCostDiamond((int)gun.curAttr.DiamondCost)) {
                    lblAdvanceDiamondNum.color = Color.white;
                }
                else {
                    lblAdvanceDiamondNum.color = Color.red;
                }
            }
        }
        else {
            // Unowned gun: the panel shows how to buy or compound it.
            subTitleOne.text = "枪械合成";
            subTitleTwo.text = "枪械获取";

            // notSale 1 replaces the buy button with spr_F and the config's notSaleDes text.
            if (cfg.notSale == 1) {
                forbidSell.SetActive(true);
                buy.gameObject.SetActive(false);
                m_notSaleDes.text = cfg.notSaleDes;
            }
            else {
                forbidSell.SetActive(false);
                buy.gameObject.SetActive(true);
                // The price icon follows goods.unit: 8 shows the RMB sprite, 2 the gold sprite,
                // and 1 the diamond sprite. Any other unit shows no icon and logs a message,
                // though the price is still written.
                Goods goods = DataCenter.Instance.GoodsDB[cfg.goodsId];
                if (goods != null) {
                    if (goods.unit == 8) {
                        RMB.gameObject.SetActive(true);
                    }
                    else if (goods.unit == 2) {
                        gold.gameObject.SetActive(true);
                    }
                    else if (goods.unit == 1) {
                        diamond.gameObject.SetActive(true);
                    }
                    else {
                        LuaInterface.Debugger.Log("Please enter the true kind of price in DataBase!");

                    }
                    upPrice.text = goods.price + "";
                    objp.SetActive(true);
                }
            }
            afterBuy.SetActive(false);
            lblLevel.gameObject.SetActive(false);
            // GunMgr is relied on to return gun data for a gun that is not owned, giving its base
            // combat power, quality and attributes.
            GunData data = GunMgr.Instance.GetGunById(cfg.id);
            fightValue.text = data.curCombatPower + "";
            lblName.text = SetStringColor(cfg.weaponName, (int)data.WeaponQualityGrade);
            m_nmaeT.text = lblName.text;
            // Piece progress comes from the first cost entry of weaponPieces. For example, 15 of
            // 40 pieces gives a slider value of 0.375.
            float left = ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods(data.WeaponConfig.weaponPieces)[0].GoodsID);
            float right = (int)GoodsFactory.GetCostGoods(data.WeaponConfig.weaponPieces)[0].Number;
            objm.transform.Find("slider/lbl_left").GetComponent<UILabel>().text = left + "";
            objm.transform.Find("slider/lbl_right").GetComponent<UILabel>().text = right + "";
            float num = left / right;
            if (num > 1) num = 1;
            objm.transform.Find("slider").GetComponent<UISlider>().value = num;

            // The create button appears only when owned pieces reach the required number; below
            // that, the object named fuck is shown instead.
            if (left < right) {
                objm.transform.parent.Find("fuck").gameObject.SetActive(true);
                weaponCreate.gameObject.SetActive(false);
            }
            else {
                objm.transform.parent.Find("fuck").gameObject.SetActive(false);
                weaponCreate.gameObject.SetActive(true);
            }
            objm.SetActive(true);

            attrLabel[0].text = data.curAttr.firePower + "";
            attrLabel[1].text = data.curAttr.magazineSize + "";
            attrLabel[2].text = data.curAttr.crit.ToString("0.0%");
            attrLabel[3].text = data.curAttr.fireRate + "";
            attrLabel[4].text = data.curAttr.reloadSpeed + "";
            // Unowned guns have no next level, so the delta labels and arrows are hidden.
            for (int i = 0; i < 5; i++) {
                attrLabel2[i].gameObject.SetActive(false);
                attrLabel2[i].transform.parent.Find("arrow").gameObject.SetActive(false);
            }
            attrLabel3[0].text = data.maxAttr.firePower + "";
            attrLabel3[1].text = data.maxAttr.magazineSize + "";
            attrLabel3[2].text = data.maxAttr.crit.ToString("0.0%");
            attrLabel3[3].text = data.maxAttr.fireRate + "";
            attrLabel3[4].text = data.maxAttr.reloadSpeed + "";
        }
    }

    /// <summary>
    /// 装配选中的武器枪枪栏中的DO
    /// </summary>
    /// <param name="go"></param>
    private void OnClickDress(GameObject go) {
        // btn_dress is a direct child of the grid item, so its parent's name is the weapon id.
        // DressWeaponName is stored so that the refresh below selects the newly equipped gun.
        DressWeaponName = go.transform.parent.name;
        GunData gun = GunMgr.Instance.GetGunByWeaponID(int.Parse(DressWeaponName));
        GunMgr.Instance.ReplaceGun((int)gun.UniqueID);
        uitop.RefreshCombat();
        for (int i = 0; i < weapons.Length; i++) {
            if (weapons[i].value) {
                forbid = true;
                firstSubTypeclick = false;
                OnToggleType(weapons[i].gameObject);
                break;
            }
        }

    }

    /// <summary>
    /// Bound to the info panel's close button; same effect as DescribeSwitch.
    /// </summary>
    private void ResponseClose(GameObject go) {
        SetInfoUI(false);
    }

    /// <summary>
    /// 切换信息面板显示属性信息
    /// </summary>
    /// <param name="isInfo"></param>
    private void SetInfoUI(bool isInfo) {
        // true shows the info panel and description and hides the scroll list; false does the
        // reverse.
        if (isInfo == true) {
            m_Info.SetActive(isInfo);
            describe.SetActive(isInfo);
            m_down_scrollview.SetActive(!isInfo);
        }
        else {
            m_Info.SetActive(isInfo);
            describe.SetActive(isInfo);
            m_down_scrollview.SetActive(!isInfo);
        }
    }

    /// <summary>
    /// 数据更新
    /// </summary>
    /// <param name="isBool">是否进阶</param>
    private void OnDataUpdate(bool isBool) {
        // Both paths rebuild the active type with forbid set, so the list keeps its order and the
        // previous gun stays selected. With true, firstSubTypeclick is also cleared so the rebuild
        // is silent. With false, the click sound plays if a type was clicked before.
        if (isBool == true) {
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i].value) {
                    forbid = true;
                    firstSubTypeclick = false;
                    OnToggleType(weapons[i].gameObject);
                    break;
                }
            }
        }
        else {
            for (int i = 0; i < weapons.Length; i++) {
                if (weapons[i].value) {
                    forbid = true;
                    OnToggleType(weapons[i].gameObject);
                    break;
                }
            }
        }
    }


    /// <summary>
    /// 对武器进行排序
    /// 顺序是 已装备的武器==》已拥有的武器==》可合成的武器==》其他武器
    /// </summary>
    /// <param name="needSortList"></param>
    /// <returns></returns>
    public static List<WeaponConfig> OrderWeapon(List<WeaponConfig> needSortList) {
        // Splits the list into equipped, owned, compoundable and remaining guns, in that order,
        // each sorted by combat power from high to low. The caller's list is modified and ends up
        // holding only the remaining group. The loops run backwards so RemoveAt does not skip
        // entries. For example, equipped A, owned B 300, owned C 500, compoundable D and other E
        // give A, C, B, D, E.
        List<WeaponConfig> equipList = new List<WeaponConfig>();
        List<WeaponConfig> hasList = new List<WeaponConfig>();
        List<WeaponConfig> canList = new List<WeaponConfig>();

        for (int i = needSortList.Count - 1; i >= 0; --i) {
            if (GunMgr.Instance.IsEquipGun(needSortList[i].id)) {
                equipList.Add(needSortList[i]);
                needSortList.RemoveAt(i);
            }
        }
        equipList.Sort(CompareFight);

        for (int i = needSortList.Count - 1; i >= 0; --i) {
            if (GunMgr.Instance.HaveGun(needSortList[i].id)) {
                hasList.Add(needSortList[i]);
                needSortList.RemoveAt(i);
            }
        }
        hasList.Sort(CompareFight);

        for (int i = needSortList.Count - 1; i >= 0; --i) {
            if (GunMgr.Instance.CanCompoundGun(needSortList[i].id)) {
                canList.Add(needSortList[i]);
                needSortList.RemoveAt(i);
            }
        }
        canList.Sort(CompareFight);


        needSortList.Sort(CompareFight);

        for (int i = 0; i < hasList.Count; ++i) {
            equipList.Add(hasList[i]);
        }

        for (int i = 0; i < canList.Count; ++i) {
            equipList.Add(canList[i]);
        }

        for (int i = 0; i < needSortList.Count; ++i) {
            equipList.Add(needSortList[i]);
        }

        return equipList;
    }

    /// <summary>
    /// Orders guns by combat power from high to low, comparing values after an int cast, so 10.2
    /// and 10.9 count as equal. List.Sort is not stable, so equal entries may appear in any order.
    /// </summary>
    public static int CompareFight(WeaponConfig left, WeaponConfig right) {
        if ((int)GunMgr.Instance.GetGunById(left.id).curCombatPower > (int)GunMgr.Instance.GetGunById(right.id).curCombatPower) {
            return -1;
        }
        else if ((int)GunMgr.Instance.GetGunById(left.id).curCombatPower == (int)GunMgr.Instance.GetGunById(right.id).curCombatPower) {
            return 0;
        }
        else {
            return 1;
        }
    }

    /// <summary>
    /// 设置枪械品质图片
    /// </summary>
    public static void SetGunQualityTexture(UITexture tex, int quality) {
        // Sets the item frame texture for each of the five quality grades; any other value leaves
        // the texture as it was.
        switch (quality) {
            case (int)GunQualityGrade.White:
                UIHelper.SetTexture(tex, "UI/Texture/dikuang");
                break;
            case (int)GunQualityGrade.Green:
                UIHelper.SetTexture(tex, "UI/Texture/dikuang1");
                break;
            case (int)GunQualityGrade.Blue:
                UIHelper.SetTexture(tex, "UI/Texture/dikuang2");
                break;
            case (int)GunQualityGrade.Purple:
                UIHelper.SetTexture(tex, "UI/Texture/dikuang4");
                break;
            case (int)GunQualityGrade.Gold:
                UIHelper.SetTexture(tex, "UI/Texture/dikuang3");
                break;
        }
    }

    /// <summary>
    /// Prefixes the name with a colour tag for its quality grade; an unknown grade returns the name
    /// unchanged.
    /// </summary>
    private string SetStringColor(string str, int quality) {
        switch (quality) {
            case (int)GunQualityGrade.White:
                return "[FFFFFF]" + str;
            case (int)GunQualityGrade.Green:
                return "[00FF3C]" + str;
            case (int)GunQualityGrade.Blue:
                return "[1f84e3]" + str;
            case (int)GunQualityGrade.Purple:
                return "[ff49fa]" + str;
            case (int)GunQualityGrade.Gold:
                return "[FFAA00]" + str;
        }
        return str;
    }


    /// <summary>
    /// 生成枪枪栏中的武器图表
    /// </summary>
    /// <param name="count"></param>
    private void createDownItems(int count) {
        // Grows the pool when the list is longer than it, for example from 6 to 9 items by cloning
        // 3 copies of the template toggle into the grid at 0.85 scale. Each clone's click first
        // runs OnClickShow and then switches to the info panel.
        if (count > itemList.Count) {
            int newToggleNum = count - itemList.Count;

            for (int i = 0; i < newToggleNum; i++) {
                UIToggle item = NGUITools.AddChild(itemGrid.gameObject, itemToggle.gameObject).GetComponent<UIToggle>();
                item.transform.localScale = Vector3.one * 0.85f;

                itemList.Add(item);
                UIEventListener.Get(item.gameObject).onClick = OnClickShow;
                UIEventListener.Get(item.gameObject).onClick += (obj) => {
                    SetInfoUI(true);
                };
                UIHelper.AddClickCallbackSelf(item.transform.Find("btn_dress"), OnClickDress);
            }
        }

        // Per item, the dress button and dot are reset to hidden, then filled from weapon[i] and
        // its gun data.
        for (int i = 0; i < count; i++) {
            //当朝强度加载项的信息
            itemList[i].transform.Find("btn_dress").gameObject.SetActive(false);
            itemList[i].transform.Find("dot").gameObject.SetActive(false);

            //强度id
            itemList[i].name = weapon[i].id + "";
            itemList[i].transform.Find("lbl_name").GetComponent<UILabel>().text = weapon[i].weaponName;

            UISprite attri = itemList[i].transform.Find("attributeTag").GetComponent<UISprite>();
            attri.gameObject.SetActive(true);
            // The attribute tag is switched on each pass and set from attr 1 to 5; any other value
            // hides it.
            if (weapon[i].attr == 1)
                attri.spriteName = "ggj_icon";
            else if (weapon[i].attr == 2)
                attri.spriteName = "gbj_icon";
            else if (weapon[i].attr == 3)
                attri.spriteName = "gjz_icon";
            else if (weapon[i].attr == 4)
                attri.spriteName = "fwsh_icon";
            else if (weapon[i].attr == 5)
                attri.spriteName = "js_icon";
            else
                attri.gameObject.SetActive(false);

            UISprite level = itemList[i].transform.Find("spr_level").GetComponent<UISprite>();
            // Rank sprite from weaponOrder 1 to 4, with the same names the info panel uses; any
            // other value hides it.
            if (weapon[i].weaponOrder == 1)
                level.spriteName = "c";
            else if (weapon[i].weaponOrder == 2)
                level.spriteName = "B";
            else if (weapon[i].weaponOrder == 3) {
                level.spriteName = "a";
            }
            else if (weapon[i].weaponOrder == 4) {
                level.spriteName = "s";
            }
            else
                level.gameObject.SetActive(false);

            SetGunQualityTexture(itemList[i].transform.GetComponent<UITexture>(), (int)GunMgr.Instance.GetGunById(weapon[i].id).WeaponQualityGrade);

            UISprite type = itemList[i].transform.Find("spr_type").GetComponent<UISprite>();
            // Type sprite from weaponType 1 to 4; any other value hides it.
            if (weapon[i].weaponType == 1)
                type.spriteName = "tu";
            else if (weapon[i].weaponType == 2)
                type.spriteName = "zhong";
            else if (weapon[i].weaponType == 3)
                type.spriteName = "ke";
            else if (weapon[i].weaponType == 4) {
                type.spriteName = "ju";
            }
            else
                type.gameObject.SetActive(false);

            GunData gun = GunMgr.Instance.GetGunById(weapon[i].id);
            bool have = GunMgr.Instance.HaveGun(weapon[i].id);
            bool isEquip = GunMgr.Instance.IsEquipGun(gun);

            // The undress button shows only for the equipped gun. The dress button shows only for
            // owned guns that are not equipped.
            itemList[i].transform.Find("btn_undress").gameObject.SetActive(isEquip);
            if (have == true) {
                itemList[i].transform.Find("btn_dress").gameObject.SetActive(!isEquip);
                itemList[i].transform.Find("mat").gameObject.SetActive(false);
                // An owned gun gets a dot when it can be advanced or upgraded.
                if (GunMgr.Instance.CanPremiumGun((int)gun.UniqueID) || GunMgr.Instance.CanUpgradeGun((int)gun.UniqueID))
                    itemList[i].transform.Find("dot").gameObject.SetActive(true);
            }
            else {
                // An unowned gun shows its piece progress, gets a dot when it can be compounded,
                // and its add button opens the piece source for that item's id.
                itemList[i].transform.Find("mat").gameObject.SetActive(true);
                if (GunMgr.Instance.CanCompoundGun((int)gun.WeaponID))
                    itemList[i].transform.Find("dot").gameObject.SetActive(true);
                float left = ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].GoodsID);
                float right = (int)GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].Number;
                itemList[i].transform.Find("mat/slider/lbl_left").GetComponent<UILabel>().text = left + "";
                itemList[i].transform.Find("mat/slider/lbl_right").GetComponent<UILabel>().text = right + "";
                float num = left / right;
                if (num > 1) num = 1;
                itemList[i].transform.Find("mat/slider").GetComponent<UISlider>().value = num;
                UIHelper.AddClickCallbackSelf(itemList[i].transform.Find("mat/btn_add"), OnClickGetPiece);
            }


            UIHelper.SetTexture(itemList[i].transform.Find("txt_icon").GetComponent<UITexture>(), weapon[i].weaponPic);
            itemList[i].transform.Find("lbl_fight").GetComponent<UILabel>().text = gun.curCombatPower + "";

            itemList[i].gameObject.SetActive(true);
            // Every item is left off; the selection below, or the user's click, turns one on.
            itemList[i].Set(false);
        }

        // Pooled items beyond the current count are hidden, not removed.
        for (int i = count; i < itemList.Count; i++) {
            itemList[i].gameObject.SetActive(false);

        }


        // The scroll position resets only on a type change; the grid is repositioned every time.
        if (needRePos) {
            scrollView.ResetPosition();
        }

        itemGrid.Reposition();

        // Auto-selection happens only when SelectType is 0 and the list is not empty. Without
        // forbid, the first item is shown. With forbid, the item named by DressWeaponName is
        // shown, or the one named by weaponName when no dress id is stored.
        if (StorageMgr.Instance.SelectType == 0 && count != 0) {
            if (!forbid) //选中相应的加载项
            {
                firstShowclick = false;
                OnClickShow(itemList[0].gameObject);
            }
            else {
                if (DressWeaponName != string.Empty) {
                    for (int i = 0; i < itemList.Count; i++) {
                        if (itemList[i].name == DressWeaponName) {
                            firstShowclick = false;
                            DressWeaponName = string.Empty;
                            OnClickShow(itemList[i].gameObject);
                            break;
                        }
                    }
                }
                else {
                    for (int i = 0; i < itemList.Count; i++) {
                        if (itemList[i].name == weaponName) {
                            firstShowclick = false;
                            OnClickShow(itemList[i].gameObject);
                            break;
                        }
                    }
                }
            }
            // forbid is cleared only here, so the next plain type click hides the panel and
            // selects the first item again.
            forbid = false;
        }
    }

    public void ShowGunById(int id) {

        // Looks for a grid item named with the id. If none exists, the list is rebuilt for the
        // type named by weapons[0] and searched again. SelectType is set to 0 before the gun is
        // shown.
        var item = transform.Find("down_scrollview/down_grid/" + id);
        if (item == null) {
            OnToggleType(weapons[0].gameObject);
            item = transform.Find("down_scrollview/down_grid/" + id);
        }
        if (item != null) {
            firstShowclick = false;
            StorageMgr.Instance.SelectType = 0;
            OnClickShow(item.gameObject);
        }
    }

    private void ShowOrHideTheFuckingAttr(UILabel label, float value, bool percent = false) {
        // A zero difference hides the label and its sibling arrow. Any other value shows both, as
        // a percent when asked, for example 0.05 becomes 5.0%.
        if (value == 0f) {
            label.gameObject.SetActive(false);
            label.transform.parent.Find("arrow").gameObject.SetActive(false);
        }
        else {
            label.gameObject.SetActive(true);
            label.transform.parent.Find("arrow").gameObject.SetActive(true);
            if (percent)
                label.text = value.ToString("0.0%");
            else
                label.text = value.ToString();
        }
    }

    /// <summary>
    /// Resets the parts of the info panel that only one of OnClickShow's branches turns on, so
    /// nothing left from the previous gun stays visible.
    /// </summary>
    private void ItemInit() {
        max.gameObject.SetActive(false);
        objp.SetActive(false);
        RMB.gameObject.SetActive(false);
        gold.gameObject.SetActive(false);
        diamond.gameObject.SetActive(false);
        afterBuy.transform.Find("spr_S").gameObject.SetActive(false);
    }
}
