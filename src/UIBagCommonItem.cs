/*
 * One bag row that shows either a role (PlayerDataComp) or a gun (GunData) and handles its
 * buttons. SetData stores the data and calls the role or gun branch. That branch sets curType,
 * renames the GameObject to the role's config id or the weapon id, and switches the dress, buy,
 * strengthen, max and price widgets from ownership and upgrade state. The click handlers read
 * curType and parse the id back from the row's GameObject name, so that name must stay numeric.
 * Two static events let an owner react to the strengthen jump and to equipping.
 */
using UnityEngine;


public class UIBagCommonItem : MonoBehaviour {

    /// <summary>
    /// The last value passed to SetData; the branch helpers read this field, not their parameter.
    /// </summary>
    public ActorDataComp Data;
    /// <summary>
    /// 1 for a role and 2 for a gun; while it is still 0 the handlers skip their role and gun
    /// actions.
    /// </summary>
    private int curType;

    private UITexture txtSelf;
    private UISprite sprLevel;
    private UISprite sprType;
    private UILabel lblName;
    private UILabel lblFight;
    private UITexture txtIcon;
    private UILabel m_notSaleDes;

    private GameObject btnDress;
    private GameObject btnUndress;
    private GameObject btnBuy;
    private GameObject btnStrengthen;
    private GameObject sprMax;
    private GameObject objNoSale;

    private UILabel lblPrice;
    private UISprite sprPrice;

    private GameObject material;
    private UISlider slider;
    private UILabel lblLeft;
    private UILabel lblRight;

    private GameObject blackBG;

    private void Awake()
    {
        txtSelf = GetComponent<UITexture>();
        sprLevel = transform.Find("spr_level").GetComponent<UISprite>();
        sprType = transform.Find("spr_type").GetComponent<UISprite>();
        lblName = transform.Find("lbl_name").GetComponent<UILabel>();
        lblFight = transform.Find("lbl_fight").GetComponent<UILabel>();
        txtIcon = transform.Find("txt_icon").GetComponent<UITexture>();
        btnDress = transform.Find("btn_dress").gameObject;
        btnUndress = transform.Find("btn_undress").gameObject;
        btnBuy = transform.Find("btnBuy").gameObject;
        btnStrengthen = transform.Find("btnStrengthen").gameObject;
        lblPrice = transform.Find("btnBuy/lblPrice").GetComponent<UILabel>();
        sprPrice = transform.Find("btnBuy/Sprite").GetComponent<UISprite>();
        sprMax = transform.Find("sprMax").gameObject;
        objNoSale = transform.Find("sprFor").gameObject;

        material = transform.Find("mat").gameObject;
        slider = transform.Find("mat/slider").GetComponent<UISlider>();
        lblLeft = transform.Find("mat/slider/lbl_left").GetComponent<UILabel>();
        lblRight = transform.Find("mat/slider/lbl_right").GetComponent<UILabel>();
        m_notSaleDes = transform.Find("sprFor/Label").GetComponent<UILabel>();

        blackBG = transform.Find("bg").gameObject;

        // These are assignments, not +=, so each button ends up with exactly this one click
        // handler.
        UIEventListener.Get(btnDress).onClick = EquipGun;
        UIEventListener.Get(btnStrengthen).onClick = TurnOtherUI;
        UIEventListener.Get(btnBuy).onClick = BuyItem;
    }

    public delegate void ClickStrengthen();
    /// <summary>
    /// Raised by ClosePresent when the role or storage screen finishes loading, before input is
    /// unblocked.
    /// </summary>
    public static event ClickStrengthen ClosePresentMainUI;
    /// <summary>
    /// Raised after every equip click, for roles and guns alike.
    /// </summary>
    public static event ClickStrengthen DressPresentWeapon;

    public void SetData(ActorDataComp data)
    {
        Data = data;

        if (Data is PlayerDataComp)
            UiPlayerData(Data);
        else if (Data is GunData)
            UiGunData(Data);

        // With no dress button, the strengthen button or max mark sits at x 0; with a dress
        // button, it moves to x -80. When both are active, only the strengthen button moves.
        if ((btnStrengthen.activeSelf || sprMax.activeSelf) && !btnDress.activeSelf)
        {
            if (btnStrengthen.activeSelf)
                btnStrengthen.transform.localPosition = new Vector3(0, -114, 0);
            else
                sprMax.transform.localPosition = new Vector3(0, -114, 0);
        }
        else if ((btnStrengthen.activeSelf || sprMax.activeSelf) && btnDress.activeSelf)
        {
            if (btnStrengthen.activeSelf)
                btnStrengthen.transform.localPosition = new Vector3(-80, -114, 0);
            else
                sprMax.transform.localPosition = new Vector3(-80, -114, 0);
        }


    }

    private void UiPlayerData(ActorDataComp data)
    {
        curType = 1;
        blackBG.SetActive(false);
        objNoSale.SetActive(false);

        material.SetActive(false);
        PlayerDataComp temp = Data as PlayerDataComp;
        this.name = temp.GetPlayerConfigAttr().id.ToString();
        lblName.text = temp.GetPlayerConfigAttr().heroName;
        // An owned role shows strengthen if its talent can still be raised and the max mark
        // otherwise; an unowned role shows neither and gets a buy button with a price.
        bool isHaveRole = RoleMgr.Instance.HaveRole(temp.GetPlayerConfigAttr().id);

        if (isHaveRole)
        {
            if (RoleTalentMgr.Instance.CanUp(temp.GetPlayerConfigAttr().id))
            {
                btnStrengthen.SetActive(true);
                uiIntensify();
                sprMax.SetActive(false);
            }
            else
            {
                btnStrengthen.SetActive(false);
                material.SetActive(false);
                sprMax.SetActive(true);
            }
        }
        else
        {
            btnStrengthen.SetActive(false);
            sprMax.SetActive(false);
        }

        btnBuy.SetActive(!isHaveRole);

        if (isHaveRole)
        {
            bool isDress = RoleMgr.Instance.isEquipRole(temp.GetPlayerConfigAttr().id);
            SetDressState(isDress);
        }
        else
        {
            btnDress.SetActive(false);
            btnUndress.SetActive(false);
            sprPrice.gameObject.SetActive(true);
            lblPrice.gameObject.SetActive(true);
            // Units 8, 2 and 1 each pick their own price sprite, and unit 1 also rotates it 45
            // degrees; any other unit keeps the sprite a pooled row showed before.
            Goods goodDB = DataCenter.Instance.GoodsDB[temp.GetPlayerConfigAttr().goods_id];
            if (goodDB.unit == 8)
            {
                sprPrice.spriteName = "rmb";
                sprPrice.MakePixelPerfect();
                sprPrice.transform.rotation = Quaternion.identity;
            }
            else if (goodDB.unit == 2)
            {
                sprPrice.spriteName = "jinbi";
                sprPrice.SetDimensions(41, 41);
                sprPrice.transform.rotation = Quaternion.identity;
            }
            else if (goodDB.unit == 1)
            {
                sprPrice.spriteName = "zuanshi";
                sprPrice.SetDimensions(41, 41);
                sprPrice.transform.rotation = Quaternion.Euler(0, 0, 45);
            }
            lblPrice.text = goodDB.price.ToString();
        }
        lblFight.text = temp.GetCombat().ToString();

        UIHelper.SetTexture(txtIcon, temp.GetPlayerConfigAttr().pic, true);
        UIHelper.SetTexture(txtSelf, temp.GetPlayerConfigAttr().pic_dikuang, false);

        // Level and type badges are only for guns, so they are hidden for roles.
        sprLevel.gameObject.SetActive(false);
        sprType.gameObject.SetActive(false);

    }

    private void UiGunData(ActorDataComp data)
    {
        curType = 2;
        GunData temp = Data as GunData;
        this.name = temp.WeaponID.ToString();
        bool isHaveGun = GunMgr.Instance.HaveGun((int)temp.WeaponID);
        // Runs for every gun, owned or not, because isCompound also fills the piece labels and
        // slider.
        bool isCompoundGun = isCompound(temp);

        // Every widget is reset first because rows are pooled and may have shown a role or another
        // gun; the branches below turn on only what applies.
        sprMax.SetActive(false);
        btnStrengthen.SetActive(false);
        btnDress.SetActive(false);
        btnUndress.SetActive(false);
        btnBuy.SetActive(false);
        sprPrice.gameObject.SetActive(false);
        lblPrice.gameObject.SetActive(false);
        objNoSale.SetActive(false);

        blackBG.SetActive(false);
        material.SetActive(true);

        // An owned gun shows its real level and either the max mark or strengthen. An unowned gun
        // is dimmed by blackBG and shown at level 1. It then offers compound if enough pieces are
        // held, else a not-for-sale note when notSale is 1, else a price.
        if (isHaveGun)
        {
            uilevel(temp.WeaponConfig.weaponName, (int)temp.WeaponLv);

            if (GunMgr.Instance.isMaxAll((int)temp.UniqueID))
            {
                material.SetActive(false);
                sprMax.SetActive(true);
            }
            else
            {
                btnStrengthen.SetActive(true);
                uiIntensify();
            }
            SetDressState(GunMgr.Instance.IsEquipGun(temp));
        }
        else
        {
            blackBG.SetActive(true);
            uilevel(temp.WeaponConfig.weaponName, 1);
            if (isCompoundGun)
            {
                btnStrengthen.SetActive(true);
            }
            else if (temp.WeaponConfig.notSale == 1)
            {
                uinotSaleDes(temp);
            }
            else
            {
                isbuy(temp);
            }
        }

        UIHelper.SetTexture(txtIcon, temp.WeaponConfig.weaponPic, 320, 160);
        uiSprLevel(temp);
        UIStorage.SetGunQualityTexture(txtSelf, (int)temp.WeaponQualityGrade);
        uiSprType(temp);
        lblFight.text = temp.curCombatPower.ToString();
    }




    /// <summary>
    /// weaponOrder values 1 to 4 each pick a grade sprite; any other value hides the badge.
    /// </summary>
    private void uiSprLevel(GunData gun)
    {
        sprLevel.gameObject.SetActive(true);
        if (gun.WeaponConfig.weaponOrder == 1)
        {
            sprLevel.spriteName = "c";
        }
        else if (gun.WeaponConfig.weaponOrder == 2)
        {
            sprLevel.spriteName = "B";
        }
        else if (gun.WeaponConfig.weaponOrder == 3)
        {
            sprLevel.spriteName = "a";
        }
        else if (gun.WeaponConfig.weaponOrder == 4)
        {
            sprLevel.spriteName = "s";
        }
        else
        {
            sprLevel.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// weaponType values 1 to 4 each pick a type sprite; any other value hides the badge.
    /// </summary>
    private void uiSprType(GunData gun)
    {
        sprType.gameObject.SetActive(true);
        if (gun.WeaponConfig.weaponType == 1)
        {
            sprType.spriteName = "tu";
        }
        else if (gun.WeaponConfig.weaponType == 2)
        {
            sprType.spriteName = "zhong";
        }
        else if (gun.WeaponConfig.weaponType == 3)
        {
            sprType.spriteName = "ke";
        }
        else if (gun.WeaponConfig.weaponType == 4)
        {
            sprType.spriteName = "ju";
        }
        else
        {
            sprType.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// The buy widgets are switched on only when the goods lookup returns non-null; otherwise they
    /// stay hidden from UiGunData's reset.
    /// </summary>
    private void isbuy(GunData gun)
    {
        Goods goodDB = DataCenter.Instance.GoodsDB[gun.WeaponConfig.goodsId];
        if (goodDB != null)
        {
            sprPrice.gameObject.SetActive(true);
            lblPrice.gameObject.SetActive(true);
            btnBuy.SetActive(true);
            if (goodDB.unit == 8)
            {
                sprPrice.spriteName = "rmb";
                sprPrice.MakePixelPerfect();
                sprPrice.transform.rotation = Quaternion.identity;
            }
            else if (goodDB.unit == 2)
            {
                sprPrice.spriteName = "jinbi";
                sprPrice.SetDimensions(41, 41);
                sprPrice.transform.rotation = Quaternion.identity;
            }
            else if (goodDB.unit == 1)
            {
                sprPrice.spriteName = "zuanshi";
                sprPrice.SetDimensions(41, 41);
                sprPrice.transform.rotation = Quaternion.Euler(0, 0, 45);
            }
            lblPrice.text = goodDB.price.ToString();
        }
    }

    /// <summary>
    /// Reads the first cost entry of the weapon's pieces config for both the held count and the
    /// needed count.
    /// </summary>
    private bool isCompound(GunData gun)
    {
        bool isCompound = false;
        float numHave = ItemMgr.Instance.GetItemNum((int)GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].GoodsID);
        float numUseBuy = (int)GoodsFactory.GetCostGoods(gun.WeaponConfig.weaponPieces)[0].Number;
        lblLeft.text = numHave.ToString();
        lblRight.text = numUseBuy.ToString();

        // For example, 30 held of 50 needed gives a slider of 0.6 and false; 60 of 50 clamps to 1,
        // changes the strengthen label to the compound text and returns true.
        float val = numHave / numUseBuy;
        if (val >= 1)
        {
            val = 1;
            btnStrengthen.GetComponentInChildren<UILabel>().text = "合 成";
            isCompound = true;
        }
        slider.value = val;
        return isCompound;
    }

    private void uiIntensify()
    {
        btnStrengthen.GetComponentInChildren<UILabel>().text = "强 化";
    }

    /// <summary>
    /// For example, level 3 gives the name, two spaces, then "Lv.3".
    /// </summary>
    private void uilevel(string gunName, int level)
    {
        lblName.text = gunName + "  Lv." + level;
    }

    private void uinotSaleDes(GunData gun)
    {
        objNoSale.SetActive(true);
        m_notSaleDes.text = gun.WeaponConfig.notSaleDes;
    }

    /// <summary>
    /// 跳转界面相关方法
    /// </summary>
    private void TurnOtherUI(GameObject go)
    {
        // Input stays blocked until ClosePresent runs as the load callback of the role or storage
        // screen.
        UIManager.Instance.BlockInput(true);
        if (curType == 1)
            UIRoleMgr.Instance.LoadUI(ClosePresent, 1);
        else if (curType == 2)
            StorageMgr.Instance.LoadUI(ClosePresent,1);
    }
    private void ClosePresent()
    {
        if (ClosePresentMainUI != null)
            ClosePresentMainUI();
        UIManager.Instance.BlockInput(false);
        if (curType == 1)
        {
            // The row's name still holds the id SetData wrote, so the opened screen selects the
            // same role or gun.
            UIRoleMgr.Instance.TurnSelectItem(int.Parse(this.name));
        }
        else if (curType == 2)
        {
            StorageMgr.Instance.storage.ShowGunById(int.Parse(this.name));
        }
    }
    private void BuyItem(GameObject go)
    {
        if (curType == 1)
        {
            // The button sits directly under the row, so its parent's name is that id; roles
            // always go through Push whatever their unit.
            BuyMgr.Instance.Push(RoleMgr.Instance.GetRole(int.Parse(go.transform.parent.name)).GetPlayerConfigAttr().goods_id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
        }
        else if (curType == 2)
        {
            GunData gun = GunMgr.Instance.GetGunById(int.Parse(go.transform.parent.name));
            if( !StorageMgr.Instance.CanBuyThis((int)gun.WeaponID)){
                TipMgr.Instance.setTipInfo("活动暂未开放,敬请期待!");
                return;
            }

            Goods goodDB = DataCenter.Instance.GoodsDB[gun.WeaponConfig.goodsId];

            if (goodDB != null)
            {
                if (goodDB.unit == 8)
                {
                    BuyMgr.Instance.Push(goodDB.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow));
                }
                else
                {
                    // Unit 8 goes through Push; other units go through Buy with the gun's
                    // pushGift, found again by the same id.
                    BuyMgr.Instance.Buy(goodDB.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.levelWindow), GunMgr.Instance.GetGunById(int.Parse(go.transform.parent.name)).WeaponConfig.pushGift);
                }
            }
        }
    }
    private void EquipGun(GameObject go)
    {
        if (curType == 1)
        {
            RoleMgr.Instance.UseRole(int.Parse(go.transform.parent.name));
        }
        else if (curType == 2)
        {
            // For guns the row name is a weapon id, so it is turned into the unique id that
            // ReplaceGun takes.
            GunMgr.Instance.ReplaceGun((int)GunMgr.Instance.GetGunByWeaponID(int.Parse(go.transform.parent.name)).UniqueID);
        }
        if (DressPresentWeapon != null)
            DressPresentWeapon();
    }


    private void SetDressState(bool dress)
    {
        // Exactly one of the two shows: undress when equipped, dress otherwise.
        btnDress.SetActive(!dress);
        btnUndress.SetActive(dress);
    }

}
