/*
 * Drives the role screen: a scrolling list of roles built from RoleMgr, a rotatable model of the
 * shown role, and a skill panel with three talent slots that can be levelled with skill points and
 * gold or through a purchase. Row, model and slot clicks lead through OnClickShow, ClickPlayer,
 * ShowRoleSkill and RefreshCurTalent. These share selectGo (the chosen row, whose name is the role
 * id), selectPlayer and talentsDic. InitComp must run first to resolve every child path and build
 * the list, and ShowRoleSkill must fill talentsDic before any slot is refreshed. Purchase results
 * arrive later through the MSG_BUY_CALLBACK message, but only while the object is enabled.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using LuaInterface;

public partial class UIRole : UIBase
{
    /// <summary>
    /// Selects which of the two mutually exclusive panels SetTog shows: Skill is the talent panel
    /// and Rolelist is the role list.
    /// </summary>
    public enum Tog
    {
        Skill=0,
        Rolelist=1,
    }
    private GameObject dragPlayer;
    private GameObject heroParent;
    private GameObject selectGo;


    private GameObject btnRoleAttribute;

    private GameObject roleAttribute;
    private GameObject RoleAttributHig;

    private UILabel showDescribe;
    private UILabel curHP;
    private UILabel curDefence;

    private UIToggle itemToggle;
    private UIPlayer curPlayer;

    private UITop uitop;
    private UIGrid itemGrid;

    private PlayerDataComp selectPlayer;

    private Animation desDownAnim;
    private Animation desUpAnim;

    /// <summary>
    /// True until the first OnToggleType call; after that, the list keeps the order captured in
    /// roleSorted.
    /// </summary>
    private bool needSorted = true;
    /// <summary>
    /// Lets the first OnClickShow after each list rebuild stay silent; CreateDownItems resets it to
    /// false.
    /// </summary>
    private bool firstShowclick = false;

    private List<PlayerDataComp> roles;
    private List<UIToggle> itemList;
    public int clickUpToggle;
    /// <summary>
    /// Set only on the first, sorted build, so the scroll view is reset and the grid repositioned
    /// once.
    /// </summary>
    private bool needRepos;

    /// <summary>
    /// Role ids in the sorted order of the first build; every later build recreates roles from
    /// these ids in this order.
    /// </summary>
    private List<int> roleSorted = new List<int>();

    private GameObject roleSkillInfo;
    private GameObject btnShowSkill;
    private GameObject RoleSkillHig;
    /// <summary>
    /// The three talent slot objects skill1..skill3 at indexes 0..2, also used as the keys of
    /// talentsDic.
    /// </summary>
    private GameObject[] curTalents;
    private GameObject[] curTalentsBlack;

    private GameObject btnLevelUp;
    private GameObject btnRMBUpMax;
    private GameObject sprMAX;
    private GameObject sprClose;
    private GameObject particleObj;

    private GameObject redDot;

    private UILabel curTalentName;
    private UILabel curTalentLevel;
    private UILabel[] curTalentsLevel;
    private UILabel skillPoints;

    private UITexture[] curTalentsTxt;
    private UITexture curTalentTxt;

    private UIRoleSkillEffect talentEffects;

    /// <summary>
    /// Config of the slot last refreshed; its spcost and upcost drive the upgrade checks and the
    /// red dot.
    /// </summary>
    private TalentItem curItem;

    private ParticleSystem[] particles;
    /// <summary>
    /// Maps each slot object to the talent data of the selected role; filled by ShowRoleSkill.
    /// </summary>
    private Dictionary<GameObject, StorageTalentModelData> talentsDic;
    private Tog curTog;

    /// <summary>
    /// Name of the row whose model is shown; OnClickShow compares against it to avoid reloading the
    /// same model.
    /// </summary>
    private string playerName = string.Empty;
    /// <summary>
    /// Forces ClickPlayer on the first OnClickShow, when selectGo may already equal the row because
    /// CreateDownItems preselected it.
    /// </summary>
    private bool onlyOnce = true;

    void Awake()
    {
        base.Awake();
        InitComp();
    }

	/// <summary>
	/// uitop.Awake is called explicitly before SetReturn, so the top bar is set up when the return
	/// handler is attached.
	/// </summary>
	void Start () 
    {
        base.Start();
        uitop.Awake();
        uitop.SetReturn(Return);
	}

    void Return()
    {
        UIRoleMgr.Instance.CloseRole();
    }

    /// <summary>
    /// The listener is added and removed with the enable state, so purchase results reach
    /// OnBuyCallBack only while the screen is active.
    /// </summary>
    void OnEnable()
    {
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    #region 初始化控件

    /// <summary>
    /// Resolves every child by path, so renaming a node in the prefab breaks the matching lookup.
    /// It wires the click, drag and slot handlers and loads the current player's model with the
    /// equipped regular gun. It then builds the role list and opens the role-list tab.
    /// </summary>
    void InitComp()
    {
        itemList = new List<UIToggle>();
        curTalents = new GameObject[3];
        curTalentsTxt = new UITexture[3];
        curTalentsBlack = new GameObject[3];
        curTalentsLevel = new UILabel[3];
        curPlayer = new UIPlayer();
        talentsDic = new Dictionary<GameObject, StorageTalentModelData>();

        redDot = transform.Find("roleInfo/skill/btnLevelUp/Sprite").gameObject;
        roleSkillInfo = transform.Find("roleInfo/skill").gameObject;
        roleAttribute = transform.Find("roleInfo/rolelist").gameObject;
        btnShowSkill = transform.Find("btnRoleSkill").gameObject;
        RoleSkillHig = transform.Find("btnRoleSkill/highlighted").gameObject;
        btnLevelUp = transform.Find("roleInfo/skill/btnLevelUp").gameObject;
        btnRMBUpMax = transform.Find("roleInfo/skill/btnRMB").gameObject;
        sprMAX = transform.Find("roleInfo/skill/MAX").gameObject;
        sprClose = transform.Find("roleInfo/skill/Close").gameObject;
        particleObj = transform.Find("roleInfo/skill/items/ef_qianghua").gameObject;
        dragPlayer = transform.Find("container").gameObject;
        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
        btnRoleAttribute = UIHelper.Child(transform, "btnRoleAttribute").gameObject;
        RoleAttributHig = UIHelper.Child(transform, "btnRoleAttribute/highlighted").gameObject;

        // Slot paths are built as roleInfo/skill/items/skill1..skill3; for example, i = 1 gives
        // skill2 and its icon, Black and Level children.
        for (int i = 0; i < 3; i++)
        {
            string skillItemPath = StringBuilderCache.GetStringAndRelease(
                StringBuilderCache.Acquire(256).Append("roleInfo/skill/items/skill").Append(i + 1));
            string icon = StringBuilderCache.GetStringAndRelease(
                StringBuilderCache.Acquire(256).Append("roleInfo/skill/items/skill").Append(i + 1).Append("/icon"));
            string black = StringBuilderCache.GetStringAndRelease(
                StringBuilderCache.Acquire(256).Append("roleInfo/skill/items/skill").Append(i + 1).Append("/Black"));
            string level = StringBuilderCache.GetStringAndRelease(
                StringBuilderCache.Acquire(256).Append("roleInfo/skill/items/skill").Append(i + 1).Append("/Level"));
            curTalents[i] = transform.Find(skillItemPath).gameObject;
            curTalentsTxt[i] = transform.Find(icon).GetComponent<UITexture>();
            curTalentsBlack[i] = transform.Find(black).gameObject;
            curTalentsLevel[i] = transform.Find(level).GetComponent<UILabel>();
            // Every slot click goes straight to RefreshCurTalent, which reads talentsDic for that
            // slot.
            UIEventListener.Get(curTalents[i]).onClick = RefreshCurTalent;
        }

        skillPoints = transform.Find("roleInfo/skill/skillCount/Label").GetComponent<UILabel>();

        showDescribe = transform.Find("describe1/content").GetComponent<UILabel>();
        curHP = transform.Find("describe2/title").GetComponent<UILabel>();
        curDefence = transform.Find("describe2/title2").GetComponent<UILabel>();

        curTalentName = transform.Find("roleInfo/skill/curSkill/name").GetComponent<UILabel>();
        curTalentLevel = transform.Find("roleInfo/skill/curSkill/level").GetComponent<UILabel>();
        curTalentTxt = transform.Find("roleInfo/skill/curSkill/icon").GetComponent<UITexture>();
        talentEffects = transform.Find("roleInfo/skill/skillDes").GetComponent<UIRoleSkillEffect>();

        // Particles of the upgrade effect, replayed after each successful level-up;
        // RefreshCurTalent moves the effect object onto the active slot.
        particles = transform.Find("roleInfo/skill/items/ef_qianghua").GetComponentsInChildren<ParticleSystem>();

   

        uitop = transform.Find("Top").GetComponent<UITop>();
        itemGrid = transform.Find("roleInfo/rolelist/down_scrollview/down_grid").GetComponent<UIGrid>();
        itemToggle = transform.Find("roleInfo/rolelist/down_scrollview/down_grid/type_item").GetComponent<UIToggle>();
        desDownAnim = transform.Find("describe1").GetComponent<Animation>();
        desUpAnim = transform.Find("describe2").GetComponent<Animation>();


        // The model starts from DataCenter's current player data; ChangeModel replaces it when
        // another row is shown.
        PlayerDataComp curPlayerData = DataCenter.Instance.GetPlayerDataComp();
        curPlayer.Initialize(curPlayerData.GetConfigID(), heroParent, curPlayerData, 500);
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);

        talentEffects.Awake();

        UIEventListener.Get(btnShowSkill).onClick = ShowRoleSkill;
        UIEventListener.Get(btnRoleAttribute).onClick = ShowAttribute;
        UIEventListener.Get(btnLevelUp).onClick = UpCurTalent;
        UIEventListener.Get(btnRMBUpMax).onClick = UpCurTalent;
        UIEventListener.Get(dragPlayer).onDrag = DragPlayer;
        UIEventListener.Get(dragPlayer).onClick = ClickPlayer;

        // The list must exist before any row is selected; the screen then opens on the role-list
        // tab.
        OnToggleType();
        SetTog(Tog.Rolelist);
    }
    #endregion

    #region 点击逻辑

    /// <summary>
    /// Failed results change nothing. Goods 51 sets the toggled slot straight to that slot's cap
    /// (20, 10 or 5, the same caps RefreshCurTalent checks), replays the effect and relabels the
    /// slot. Goods 1, 8, 47 or 68 refresh role data and rebuild the list, which keeps its first
    /// sorted order.
    /// </summary>
    private void OnBuyCallBack(int goodsId, bool result)
    {
        if (result)
        {
            if (goodsId == 51)
            {
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].Stop();
                    particles[i].Play();
                }
                SoundMgr.Instance.PlayClip("UI_levelup_wpn");
                // Only the toggled slot is upgraded; the loop stops at the first one found.
                for (int i = 0; i < curTalents.Length; i++)
                {
                    if (curTalents[i].GetComponent<UIToggle>().value)
                    {
                        switch (curTalents[i].name)
                        {
                            case "skill1":
                                // selectGo's name is the role id, set by CreateDownItems.
                                RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 20, curItem.mid);
                                break;
                            case "skill2":
                                RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 10, curItem.mid);
                                break;
                            case "skill3":
                                RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), 5, curItem.mid);
                                break;
                        }
                        RefreshCurTalent(curTalents[i]);
                        curTalentsLevel[i].text = StringBuilderCache.GetStringAndRelease(
                            StringBuilderCache.Acquire(256).Append("Lv.").Append((int)talentsDic[curTalents[i]].level));
                        break;
                    }
                }
            }
            else if (goodsId == 1 || goodsId == 8 || goodsId == 47 || goodsId == 68)
            {
                RoleTalentMgr.Instance.RefreshRole();
                OnToggleType();
            }
        }
    }


    /// <summary>
    /// 点击角色
    /// </summary>
    private void ClickPlayer(GameObject go)
    {
        // With no role chosen yet, OnClickShow on the current row sets selectPlayer; that call
        // re-enters this method once, with selectPlayer already set.
        if (selectPlayer == null)
        {
            OnClickShow(selectGo);
        }

        // Clicking the model returns to the role-list tab and fills the two description panels
        // before replaying their animations.
        SetTog(Tog.Rolelist);

        showDescribe.text = selectPlayer.GetPlayerConfigAttr().heroDescribe;
        curHP.text = "血量:" + selectPlayer.GetCombat().ToString();
        curDefence.text = "防御力:" + selectPlayer.GetCurDefense().ToString();

        desDownAnim.Play("ef_wuqijieshao_x");
        desUpAnim.Play("renwu");
    }
    /// <summary>
    /// 展示属性
    /// </summary>
    private void ShowAttribute(GameObject go)
    {
        SetTog(Tog.Rolelist);
    }
    /// <summary>
    /// 展示角色技能信息
    /// </summary>
    private void ShowRoleSkill(GameObject go)
    {
        // go is expected to be btnShowSkill; its toggle is forced on so the tab looks selected
        // even when this runs from code.
        SetTog(Tog.Skill);
        if (!go.GetComponent<UIToggle>().value)
        {
            go.GetComponent<UIToggle>().Set(true, true);
        }
        // Talent i fills slot i, so the selected role's talent list is expected to hold no more
        // than three entries.
        int roleId = int.Parse(selectGo.name);
        List<StorageTalentModelData> roleTalentsTemp = RoleTalentMgr.Instance.GetRoleTalents(roleId);
        for (int i = 0; i < roleTalentsTemp.Count; i++)
        {
            // A locked talent has level 0, but its config is looked up at level 1 so its icon and
            // unlock level are available.
            int level = 1;
            if (roleTalentsTemp[i].level != 0)
            {
                level = (int)roleTalentsTemp[i].level;
            }
            TalentItem item = RoleTalentMgr.QueryEquipConfig((int)roleTalentsTemp[i].mid, level);
            UIHelper.SetTexture(curTalentsTxt[i], item.pic, false);

            // A locked talent shows the dark overlay and text such as "5级解锁" built from unlockLv;
            // an unlocked one hides the overlay and shows, for example, "Lv.3" for level 3.
            if (roleTalentsTemp[i].level == 0)
            {
                curTalentsBlack[i].SetActive(true);
                curTalentsLevel[i].text = StringBuilderCache.GetStringAndRelease(
                   StringBuilderCache.Acquire(256).Append(item.unlockLv).Append("级解锁"));
            }
            else
            {
                curTalentsBlack[i].SetActive(false);
                curTalentsLevel[i].text = StringBuilderCache.GetStringAndRelease(
                    StringBuilderCache.Acquire(256).Append("Lv.").Append((int)roleTalentsTemp[i].level));
            }

            // The first call adds the three keys. After that, each call overwrites the entry for
            // the same slot, so the map follows the currently selected role.
            if (talentsDic.Count < 3)
            {
                talentsDic.Add(curTalents[i], roleTalentsTemp[i]);
            }
            else
            {
                talentsDic[curTalents[i]] = roleTalentsTemp[i];
            }
        }
        // The panel opens with the first slot selected.
        RefreshCurTalent(curTalents[0]);
    }
    /// <summary>
    /// 升级技能
    /// </summary>
    private void UpCurTalent(GameObject go)
    {
        // The RMB button starts a purchase whose result returns through OnBuyCallBack; the level
        // button spends resources here.
        SoundMgr.Instance.PlayClip("Click");

        if (go.name.Equals(btnRMBUpMax.name))
        {
            BuyMgr.Instance.Push(GameGoodsID.MaxSkill, SdkSys.GetSDKPosition(SdkSys.SDKPosition.roleWindow));
            selectGo.transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(int.Parse(selectGo.name)));
        }
        else
        {
            GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.RoleSkillTimes, 1);

            // Both item 4001 (shown as skill points) and gold must be sufficient. If so, both are
            // spent and the level is set to curItem.level + 1.
            if (ItemMgr.Instance.CanCostItem(4001, curItem.spcost) && CurrencyMgr.Instance.CanCostGold(curItem.upcost))  //技能点，货币，升级消耗
            {
                ItemMgr.Instance.UseItem(4001, curItem.spcost);
                CurrencyMgr.Instance.UseGold(curItem.upcost);
                RoleTalentMgr.Instance.UpTalentLevel(int.Parse(selectGo.name), curItem.level + 1, curItem.mid);
                for (int i = 0; i < particles.Length; i++)
                {
                    particles[i].Stop();
                    particles[i].Play();
                }
                SoundMgr.Instance.PlayClip("UI_levelup_wpn");
                selectGo.transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(int.Parse(selectGo.name)));
                // Refreshes the toggled slot and relabels it from its talentsDic entry.
                for (int i = 0; i < curTalents.Length; i++)
                {
                    if (curTalents[i].GetComponent<UIToggle>().value)
                    {
                        RefreshCurTalent(curTalents[i]);
                        curTalentsLevel[i].text = StringBuilderCache.GetStringAndRelease(
                            StringBuilderCache.Acquire(256).Append("Lv.").Append((int)talentsDic[curTalents[i]].level));
                        break;
                    }
                }
            }
            else if (ItemMgr.Instance.CanCostItem(4001, curItem.spcost)) //金币不足
            {
                BuyMgr.Instance.Buy(GameGoodsID.Gold29, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), GameGoodsID.None);
            }
            else //购买技能点
            {
                UIBuyConfirmMgr.Instance.LoadUI("是否消耗200钻石购买5个技能点");
                UIBuyConfirmMgr.Instance.OnClickCall = CostDiamond;
            }
        }
    }

    /// <summary>
    /// Confirm handler of the skill point dialog. With at least 200 diamonds, it trades them for 5
    /// of item 4001 and refreshes the toggled slot so the point count and red dot update. Otherwise
    /// it requests a diamond purchase. The dialog closes in both cases.
    /// </summary>
    private void CostDiamond(GameObject go)
    {
        if (CurrencyMgr.Instance.CanCostDiamond(200))
        {
            CurrencyMgr.Instance.UseDiamond(200);
            ItemMgr.Instance.AddItem(4001, 5);
            for (int i = 0; i < curTalents.Length; i++)
            {
                if (curTalents[i].GetComponent<UIToggle>().value)
                {
                    RefreshCurTalent(curTalents[i]);
                    break;
                }
            }
        }
        else
        {
            SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), 
                SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney),
                LevelPatternMgr.Instance.GetNormalLevelID(), 0);
        }
        UIBuyConfirmMgr.Instance.CloseSelf();
    }
    /// <summary>
    /// 刷新技能
    /// </summary>
    private void RefreshCurTalent(GameObject go)
    {
        if (!go.GetComponent<UIToggle>().value)
        {
            go.GetComponent<UIToggle>().Set(true, true);
        }
        particleObj.transform.position = go.transform.position;
        if ((int)talentsDic[go].level == 0)
        {
            curItem = RoleTalentMgr.QueryEquipConfig((int)talentsDic[go].mid, 1);
            curTalentLevel.text = "Lv.1";
            sprClose.SetActive(true);
            talentEffects.curSkillCost.SetActive(false);
            btnLevelUp.SetActive(false);
            btnRMBUpMax.SetActive(false);
            sprMAX.SetActive(false);
        }
        else
        {
            sprClose.SetActive(false);
            curItem = RoleTalentMgr.QueryEquipConfig((int)talentsDic[go].mid, (int)talentsDic[go].level);
            // Caps are chosen by slot name: skill1 is 20, skill2 is 10 and any other is 5. For
            // example, skill2 at level 10 shows MAX, while at level 9 it shows the upgrade
            // buttons.
            int maxLevel = 0;
            if (go.name.Equals("skill1"))
            {
                maxLevel = 20;
            }
            else if (go.name.Equals("skill2"))
            {
                maxLevel = 10;
            }
            else
            {
                maxLevel = 5;
            }
            if ((int)talentsDic[go].level == maxLevel)//已达到上限
            {
                talentEffects.curSkillCost.SetActive(false);
                btnLevelUp.SetActive(false);
                btnRMBUpMax.SetActive(false);
                sprMAX.SetActive(true);
            }
            else 
            {
                talentEffects.curSkillCost.SetActive(true);
                btnRMBUpMax.SetActive(true);
                sprMAX.SetActive(false);
                btnLevelUp.SetActive(true);
                // The red dot on the level button shows when the next upgrade is affordable with
                // both skill points and gold.
                redDot.SetActive(ItemMgr.Instance.CanCostItem(4001, curItem.spcost) && CurrencyMgr.Instance.CanCostGold(curItem.upcost));
            }
            curTalentLevel.text = StringBuilderCache.GetStringAndRelease(
                   StringBuilderCache.Acquire(256).Append("Lv.").Append((int)talentsDic[go].level));
        }
        talentEffects.SetCurData(talentsDic[go], go.name);
        UIHelper.SetTexture(curTalentTxt, curItem.pic, false);
        curTalentName.text = curItem.des;
        skillPoints.text = StringBuilderCache.GetStringAndRelease(
                   StringBuilderCache.Acquire(256).Append(ItemMgr.Instance.GetItemNum(4001)).Append("点"));
    }
    /// <summary>
    /// Plays a click sound except on the first call after a list rebuild, and reloads the model
    /// only when the row changes. Runs ClickPlayer when the selection changes or on the very first
    /// call. Finally it toggles the row and opens the skill tab through ShowRoleSkill, so the
    /// screen ends on the skill panel.
    /// </summary>
    public void OnClickShow(GameObject obj)
    {
        if (!firstShowclick)
        {
            firstShowclick = true;
        }
        else
        {
            SoundMgr.Instance.PlayClip("Click");
        }

        int id = int.Parse(obj.name);

        PlayerDataComp curShowRole = RoleMgr.Instance.GetRole(id);
        if (playerName != obj.name)
        {
            playerName = obj.name;
            ChangeModel(curShowRole);
            selectPlayer = curShowRole;
        }
        if (onlyOnce)
        {
            onlyOnce = false;
            ClickPlayer(null);
        }
        if (selectGo != obj)
        {
            selectGo = obj;
            ClickPlayer(null);
        }

        obj.GetComponent<UIToggle>().Set(true, true);
        ShowRoleSkill(btnShowSkill);
    }

    /// <summary>
    /// Dress button on a row; its parent is the row, named by role id. Makes that role current and
    /// equips it through RoleMgr, then refreshes the combat value and the list. It reloads the
    /// model even if the same role was shown.
    /// </summary>
    private void OnClickDress(GameObject obj)
    {
        int id = int.Parse(obj.transform.parent.name);
        selectGo = obj.transform.parent.gameObject;

        if (selectPlayer == null)
        {
            OnClickShow(selectGo);
        }

        if (selectPlayer.GetPlayerConfigAttr().id != id)
        {
            selectPlayer = RoleMgr.Instance.GetRole(id);
        }
        ClickPlayer(null);

        RoleMgr.Instance.UseRole(id);
        uitop.RefreshCombat();
        OnToggleType();
        playerName = selectGo.name;
        ChangeModel(RoleMgr.Instance.GetRole(id));
    }

    /// <summary>
    /// Buy button on a row: selects the row's role and pushes its goods_id for purchase; the result
    /// arrives through OnBuyCallBack.
    /// </summary>
    private void OnBuyRole(GameObject go)
    {
        if (selectPlayer == null)
        {
            OnClickShow(selectGo);
        }

        int id = int.Parse(go.transform.parent.name);
        selectGo = go.transform.parent.gameObject;

        if (selectPlayer.GetPlayerConfigAttr().id != id)
        {
            selectPlayer = RoleMgr.Instance.GetRole(id);
        }
        ClickPlayer(null);

        BuyMgr.Instance.Push(selectPlayer.GetPlayerConfigAttr().goods_id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.roleWindow));
    }

    /// <summary>
    /// A horizontal drag turns the model about the vertical axis by -delta.x degrees; a drag of 10
    /// to the right turns it by -10 degrees.
    /// </summary>
    private void DragPlayer(GameObject go, Vector2 delta)
    {
        heroParent.transform.Rotate( 0, -delta.x, 0);
    }

    /// <summary>
    /// Public because UIRoleMgr.TurnSelectItem calls it to rebuild the list.
    /// </summary>
    public void OnToggleType()
    {
        // The first call fetches all roles, sorts them when there are two or more, and records the
        // id order. Later calls rebuild roles by id in that order, so rows keep their positions
        // and the scroll is not reset.
        if (needSorted)
        {
            needSorted = false;
            needRepos = true;
            roles = RoleMgr.Instance.GetAllRole();
            if (roles.Count >= 2)
            {
                roles = UIBagCommonMgr.CompareRoles(roles);
            }
            for (int i = 0; i < roles.Count; i++)
            {
                roleSorted.Add(roles[i].GetPlayerConfigAttr().id);
            }
        }
        else
        {
            roles.Clear();
            needRepos = false;
            for (int i = 0; i < roleSorted.Count; i++)
            {
                roles.Add(RoleMgr.Instance.GetRole(roleSorted[i]));
            }
        }
        CreateDownItems(roles.Count);
    }

    /// <summary>
    /// Reuses row objects and clones only count - itemList.Count new rows from itemToggle. For
    /// example, 5 roles with 3 rows clones 2; with fewer roles no rows are cloned and the extra
    /// rows are hidden below.
    /// </summary>
    private void CreateDownItems(int count)
    {
        int n = count - itemList.Count;
        for (int i = 0; i < n; i++)
        {
            UIToggle tog = NGUITools.AddChild(itemGrid.gameObject, itemToggle.gameObject).GetComponent<UIToggle>();
            itemList.Add(tog);
            // Handlers are attached only when a row is created; reused rows keep theirs.
            UIHelper.AddClickCallbackSelf(tog.transform, OnClickShow);
            UIHelper.AddClickCallbackSelf(tog.transform.Find("btn_dress"), OnClickDress);
            UIHelper.AddClickCallbackSelf(tog.transform.Find("btnBuy"), OnBuyRole);
        }

        for (int i = 0; i < count; i++)
        {

            // btn_dress is hidden first and shown below only for an owned role that is not
            // equipped.
            itemList[i].transform.Find("btn_dress").gameObject.SetActive(false);
            // The row's name becomes the role id; int.Parse(selectGo.name) elsewhere and
            // UIRoleMgr's path lookup depend on this.
            itemList[i].gameObject.name = roles[i].GetPlayerConfigAttr().id.ToString();
            itemList[i].transform.Find("lbl_name").GetComponent<UILabel>().text = roles[i].GetPlayerConfigAttr().heroName;

            //红点
            itemList[i].transform.Find("redDot").gameObject.SetActive(RoleTalentMgr.Instance.CanUpTalents(roles[i].GetPlayerConfigAttr().id));
            //常态属性
            itemList[i].transform.Find("roleInfo/maxFight").GetComponent<UILabel>().text = "最高战斗力:" + roles[i].GetMaxHP().ToString();
            itemList[i].transform.Find("roleInfo/maxHP").GetComponent<UILabel>().text = "最高生命值:" + roles[i].GetMaxHP().ToString();
            itemList[i].transform.Find("roleInfo/maxDefense").GetComponent<UILabel>().text = "最高防御力:" + roles[i].GetMaxDefense().ToString();

            //按钮逻辑
            bool have = RoleMgr.Instance.HaveRole(roles[i].GetPlayerConfigAttr().id);
            bool isEquip = RoleMgr.Instance.isEquipRole(roles[i].GetPlayerConfigAttr().id);
            itemList[i].transform.Find("btn_undress").gameObject.SetActive(isEquip);
            itemList[i].transform.Find("btnBuy").gameObject.SetActive(!have);
            // Owned rows choose between dress and undress; unowned rows show the goods price
            // followed by 元.
            if (have)
            {
                itemList[i].transform.Find("btn_dress").gameObject.SetActive(!isEquip);
            }
            else
            {
                Goods goods = BuyMgr.Instance.GetGoodsData(roles[i].GetPlayerConfigAttr().goods_id);
                itemList[i].transform.Find("btnBuy/lblNum").GetComponent<UILabel>().text = StringBuilderCache.GetStringAndRelease(
                      StringBuilderCache.Acquire(256).Append(goods.price).Append("元"));
            }

            UIHelper.SetTexture(itemList[i].transform.Find("txt_icon").GetComponent<UITexture>(), roles[i].GetPlayerConfigAttr().pic, true);
            UIHelper.SetTexture(itemList[i].transform.Find("diban").GetComponent<UITexture>(), roles[i].GetPlayerConfigAttr().pic_dikuang, false);
            itemList[i].transform.Find("lbl_fight").GetComponent<UILabel>().text = roles[i].GetCombat().ToString();
            itemList[i].gameObject.SetActive(true);
            // Each row is untoggled here; OnClickShow toggles the chosen one afterwards.
            itemList[i].Set(false, true);
        }
        for (int i = count; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }
        if (needRepos)
        {
            itemGrid.transform.parent.GetComponent<UIScrollView>().ResetPosition();
            itemGrid.Reposition();
        }
        // The next OnClickShow plays no click sound.
        firstShowclick = false;
        // With no pending selection from UIRoleMgr, the first row becomes the default, and only if
        // nothing was selected before.
        if (UIRoleMgr.Instance.NeedSelect == 0 && selectGo == null)
        {
            selectGo = itemList[0].gameObject;
        }
    }
    #endregion

    private void ChangeModel(PlayerDataComp playerData)
    {
        curPlayer.ChangePlayer(playerData.GetConfigID(), heroParent.transform, playerData, 500);
    }

    /// <summary>
    /// Shows one panel with its tab highlight and hides the other pair.
    /// </summary>
    private void SetTog(Tog tog)
    {
        curTog = tog;
        switch (tog)
        {
            case Tog.Skill:
                roleAttribute.SetActive(false);
                roleSkillInfo.SetActive(true);
                RoleAttributHig.SetActive(false);
                RoleSkillHig.SetActive(true);
                break;
            case Tog.Rolelist:
                roleAttribute.SetActive(true);
                roleSkillInfo.SetActive(false);
                RoleAttributHig.SetActive(true);
                RoleSkillHig.SetActive(false);
                break;
        }
    }
}
