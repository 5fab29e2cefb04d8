/*
 * Drives the equipment screen, with four part slots around a rotatable character model and an info
 * panel for whichever part is selected. Awake finds every widget by path, fills the slot grid
 * through InitEquip and selects the Head part. Each later change runs the same steps: change
 * stored equipment levels, then call InitEquip to redraw the slots and SetSelectData to rebuild
 * the panel, which in turn calls SetLabel for the stat rows. Gold and diamond upgrades happen
 * right away on click. Whole-part and all-part maxing are pushed to BuyMgr and finish in
 * OnBuyCallBack, which listens for purchase messages only while the component is enabled.
 */
using LuaInterface;
using UnityEngine;

public class UIEquipMent : UIBase
{
    public UITop uiTop;
    private UnityEngine.Transform dragPlayer;

    private UIPlayer curPlayer;
    private GameObject heroParent;

    private UISprite head;
    private UISprite gloves;
    private UISprite shoot;
    private UISprite cloth;

    private UILabel headLevel;
    private UILabel glovesLevel;
    private UILabel shootLevel;
    private UILabel clothLevel;


    private UISprite headQua;
    private UISprite glovesQua;
    private UISprite shootQua;
    private UISprite clothQua;

    private UISprite selectEquipQuality;
    private UISprite selectEquip;
    private UILabel selectEquipName;
    private UILabel selectEquipDiscript;
    private UILabel selectEquipFight;
    private UILabel selectEquipFightAddValue;
    private UILabel selectEquipFightMaxValue;
    private UILabel selectEquipBlood;
    private UILabel selectEquipBloodAddValue;
    private UILabel selectEquipBloodMaxValue;
    private UILabel selectEquipDefence;
    private UILabel selectEquipDefenceAddValue;
    private UILabel selectEquipDefenceMaxValue;
    private UILabel selectEquipProperty;
    private UILabel selectEquipPropertyAddValue;
    private UILabel selectEquipPropertyMaxValue;

    private UISprite up;
    private UISprite trans;
    private UISprite upMax;

    private UISprite upNext;
    private UISprite transNextDiamon;

    private UILabel transNextDiamonCost;
    private GameObject btnTransNext;
    private UILabel transNextCost;

    /// <summary>
    /// The three material slots used by a transformation step, found under the paths mater1 to
    /// mater3 in Awake; their GameObject names must stay mater1 to mater3 because ShowPiece
    /// switches on them.
    /// </summary>
    private GameObject[] transObjs = new GameObject[3];

    private UITexture[] transCostMaters = new UITexture[3];

    private UILabel[] transCosts = new UILabel[3];

    private UILabel[] transNames = new UILabel[3];

    private UILabel upCost;

    /// <summary>
    /// The part record shown in the info panel; the upgrade clicks and purchase callbacks read its
    /// type and level to decide which part to change.
    /// </summary>
    private StorageEquipModelData nowSelectData;

    private GameObject btnUpToMax;

    /// <summary>
    /// One array of particle systems per part slot, in the order gloves, head, cloth, shoot;
    /// upgrade code indexes it by part type minus one, so type 1 plays the gloves effect.
    /// </summary>
    private ParticleSystem[][] particles;
    private GameObject objMax;

    private GameObject levelUpDot;

    void Awake()
    {
        // Base setup runs first, before any child lookups or data reads.
        base.Awake();
        uiTop = transform.Find("Top").GetComponent<UITop>();
        particles = new ParticleSystem[4][];
        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;

        curPlayer = new UIPlayer();
        PlayerDataComp curRole = DataCenter.Instance.GetPlayerDataComp();
        // Builds the preview character under panel_charactor from the player's config ID and data,
        // with 550 passed through to UIPlayer as given.
        curPlayer.Initialize(curRole.GetConfigID(), heroParent, curRole, 550);
        // Shows the model holding the gun equipped in the Regula slot.
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);
        dragPlayer = transform.Find("drag_player");


        // Dragging the drag_player area turns the model; onDrag is assigned, not added, so it
        // replaces any earlier handler.
        UIEventListener.Get(dragPlayer.gameObject).onDrag = RotatePlayer;

        head = transform.Find("dresEquip/head").GetComponent<UISprite>();
        gloves = transform.Find("dresEquip/gloves").GetComponent<UISprite>();
        shoot = transform.Find("dresEquip/shoot").GetComponent<UISprite>();
        cloth = transform.Find("dresEquip/cloth").GetComponent<UISprite>();

        // The rows are filled in the order gloves, head, cloth, shoot, which must match the part
        // type numbering used for type minus one indexing elsewhere.
        particles[0] = gloves.transform.Find("ef_qianghua").GetComponentsInChildren<ParticleSystem>();
        particles[1] = head.transform.Find("ef_qianghua").GetComponentsInChildren<ParticleSystem>();
        particles[2] = cloth.transform.Find("ef_qianghua").GetComponentsInChildren<ParticleSystem>();
        particles[3] = shoot.transform.Find("ef_qianghua").GetComponentsInChildren<ParticleSystem>();

        headQua = transform.Find("dresEquip/head/bg").GetComponent<UISprite>();
        glovesQua = transform.Find("dresEquip/gloves/bg").GetComponent<UISprite>();
        shootQua = transform.Find("dresEquip/shoot/bg").GetComponent<UISprite>();
        clothQua = transform.Find("dresEquip/cloth/bg").GetComponent<UISprite>();

        headLevel = transform.Find("dresEquip/head/level").GetComponent<UILabel>();
        glovesLevel = transform.Find("dresEquip/gloves/level").GetComponent<UILabel>();
        shootLevel = transform.Find("dresEquip/shoot/level").GetComponent<UILabel>();
        clothLevel = transform.Find("dresEquip/cloth/level").GetComponent<UILabel>();

        // All four slots share one click handler, which tells them apart by GameObject name.
        UIEventListener.Get(head.gameObject).onClick += ClickItemEquipMent;
        UIEventListener.Get(gloves.gameObject).onClick += ClickItemEquipMent;
        UIEventListener.Get(shoot.gameObject).onClick += ClickItemEquipMent;
        UIEventListener.Get(cloth.gameObject).onClick += ClickItemEquipMent;


        selectEquipQuality = transform.Find("info/selectEquipBg").GetComponent<UISprite>();
        selectEquip = transform.Find("info/selectEquipBg/selectEquip").GetComponent<UISprite>();
        selectEquipName = transform.Find("info/selectEquipBg/equipName/name").GetComponent<UILabel>();
        selectEquipDiscript = transform.Find("info/selectEquipBg/equipDes/discription").GetComponent<UILabel>();
        selectEquipFight = transform.Find("info/selectEquipBg/fight").GetComponent<UILabel>();
        selectEquipFightAddValue = transform.Find("info/selectEquipBg/fight/addValue").GetComponent<UILabel>();
        selectEquipFightMaxValue = transform.Find("info/selectEquipBg/fight/maxValue").GetComponent<UILabel>();
        selectEquipBlood = transform.Find("info/selectEquipBg/blood").GetComponent<UILabel>();
        selectEquipBloodAddValue = transform.Find("info/selectEquipBg/blood/addValue").GetComponent<UILabel>();
        selectEquipBloodMaxValue = transform.Find("info/selectEquipBg/blood/maxValue").GetComponent<UILabel>();
        selectEquipDefence = transform.Find("info/selectEquipBg/defence").GetComponent<UILabel>();
        selectEquipDefenceAddValue = transform.Find("info/selectEquipBg/defence/addValue").GetComponent<UILabel>();
        selectEquipDefenceMaxValue = transform.Find("info/selectEquipBg/defence/maxValue").GetComponent<UILabel>();
        selectEquipProperty = transform.Find("info/selectEquipBg/exp").GetComponent<UILabel>();
        selectEquipPropertyAddValue = transform.Find("info/selectEquipBg/exp/addValue").GetComponent<UILabel>();
        selectEquipPropertyMaxValue = transform.Find("info/selectEquipBg/exp/maxValue").GetComponent<UILabel>();
        upMax = transform.Find("upFull").GetComponent<UISprite>();

        up = transform.Find("info/up").GetComponent<UISprite>();
        trans = transform.Find("info/transform").GetComponent<UISprite>();
        upNext = transform.Find("info/up/upNext").GetComponent<UISprite>();
        transNextDiamon = transform.Find("info/transform/transFull").GetComponent<UISprite>();
        btnTransNext = transform.Find("info/transform/trans/trans").gameObject;
        transNextDiamonCost = transform.Find("info/transform/transFull/transCost").GetComponent<UILabel>();
        transNextCost = transform.Find("info/transform/trans/transCost").GetComponent<UILabel>();
        btnUpToMax = transform.Find("upSomeOne").gameObject;

        // All five upgrade buttons share ClickUpGameObject, which picks the action from the
        // clicked object's name; btnTransNext is matched by the final else branch.
        UIEventListener.Get(upMax.gameObject).onClick += ClickUpGameObject;
        UIEventListener.Get(btnUpToMax).onClick += ClickUpGameObject;
        UIEventListener.Get(upNext.gameObject).onClick += ClickUpGameObject;
        UIEventListener.Get(transNextDiamon.gameObject).onClick += ClickUpGameObject;
        UIEventListener.Get(btnTransNext).onClick += ClickUpGameObject;


        upCost = transform.Find("info/up/cost").GetComponent<UILabel>();
        objMax = transform.Find("info/max").gameObject;
        levelUpDot = transform.Find("info/up/upNext/Sprite").gameObject;
        for (int i = 0; i < 3; i++)
        {
            // Builds info/transform/mater1, mater2 and mater3 for i = 0, 1, 2; the child lookups
            // for icon, number and name reuse that path.
            string nameObject = StringBuilderCache.GetStringAndRelease(StringBuilderCache.Acquire(256).Append("info/transform/mater").Append(i + 1)); transObjs[i] = transform.Find(nameObject).gameObject;
            transCostMaters[i] = transform.Find(nameObject + "/icon").GetComponent<UITexture>();
            transCosts[i] = transform.Find(nameObject + "/number").GetComponent<UILabel>();
            transNames[i] = transform.Find(nameObject + "/name").GetComponent<UILabel>();
        }

        // Fills the slot levels and frames before the panel is built, because SetSelectData only
        // touches the info panel.
        InitEquip();

        // Marks the head slot as selected and loads the Head part so the panel has content when
        // the screen first opens.
        head.GetComponent<UIToggle>().Set(true);
        SetSelectData(EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Head));
    }

    public void InitEquip()
    {
        // Runs the top bar's own setup again on every refresh, including after each upgrade.
        uiTop.Awake();
        // The local names do not match the widgets: the Leg part is shown in the gloves slot, Head
        // in the head slot and Arm in the shoot slot; ClickItemEquipMent uses the same
        // slot-to-part pairing.
        StorageEquipModelData headEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Leg);
        StorageEquipModelData clothEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Cloth);
        StorageEquipModelData gearEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Head);
        StorageEquipModelData bootsEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Arm);
        headLevel.text = gearEquip.level.ToString();
        shootLevel.text = bootsEquip.level.ToString();
        clothLevel.text = clothEquip.level.ToString();
        glovesLevel.text = headEquip.level.ToString();
        // The config for the part's current type and level supplies its quality border name and
        // its level cap.
        EquipConfig gear = EquipDataMgr.Instance.GetEquipConfig((int)gearEquip.type, (int)gearEquip.level);
        SetSprite(headQua, gear.border);
        EquipConfig cloth = EquipDataMgr.Instance.GetEquipConfig((int)clothEquip.type, (int)clothEquip.level);
        SetSprite(clothQua, cloth.border);
        EquipConfig gloves = EquipDataMgr.Instance.GetEquipConfig((int)headEquip.type, (int)headEquip.level);
        SetSprite(glovesQua, gloves.border);
        EquipConfig boots = EquipDataMgr.Instance.GetEquipConfig((int)bootsEquip.type, (int)bootsEquip.level);
        SetSprite(shootQua, boots.border);
        // The max-all button is hidden once all four parts are at their level caps; nothing here
        // makes it visible again.
        if (gearEquip.level == gear.maxLevel && bootsEquip.level == boots.maxLevel && clothEquip.level == cloth.maxLevel && headEquip.level == gloves.maxLevel)
        {
            upMax.gameObject.SetActive(false);
        }

    }


    /// <summary>
    /// Maps a config border name to a quality frame sprite; a name that matches none of the five
    /// leaves the sprite unchanged. The fourth name maps to pinzi_5 and the fifth to pinzi_4.
    /// </summary>
    public void SetSprite(UISprite sprite, string name)
    {
        if (name.Equals("白色"))
        {
            sprite.spriteName = "pinzi_1";
        }
        else if (name.Equals("绿色"))
        {
            sprite.spriteName = "pinzi_2";
        }
        else if (name.Equals("蓝色"))
        {
            sprite.spriteName = "pinzi_3";
        }
        else if (name.Equals("紫色"))
        {
            sprite.spriteName = "pinzi_5";
        }else if (name.Equals("橙色")) {
            sprite.spriteName = "pinzi_4";
        }
    }

    /// <summary>
    /// Rebuilds the info panel for one part. It stores the record, reads the configs for the
    /// current level, the cap and the next level, works out the per-level gains, fills the combat
    /// row, hands the other rows to SetLabel, and then shows one of three footers: level-up,
    /// transformation, or max.
    /// </summary>
    public void SetSelectData(StorageEquipModelData data)
    {
        nowSelectData = data;
        EquipConfig config = EquipDataMgr.Instance.GetEquipConfig((int)data.type, (int)data.level);
        selectEquipName.text = config.name;
        // The level line is built from the stored record's level, not from the config.
        selectEquipDiscript.text = StringBuilderCache.Acquire(256).Append("LV: ").Append((int)data.level).ToString();
        SetSprite(selectEquipQuality, config.border);
        // The single-part max button is shown only while the part is below its cap.
        btnUpToMax.SetActive(data.level < config.maxLevel); 
        // The cap config supplies every Max. value in the panel.
        EquipConfig max = EquipDataMgr.Instance.GetEquipConfig((int)data.type, config.maxLevel);
        int addfight = 0;
        int addHp = 0;
        int addf = 0;
        float property = 0;
        EquipConfig next = null;
        // The next-level config and its gains exist only below the cap. At the cap next stays
        // null, every gain stays 0 and the add labels end up empty.
        if (config.level < max.level)
        {
            next = EquipDataMgr.Instance.GetEquipConfig((int)data.type, config.level + 1);
            // Each gain is next minus current; for example addfight 100 at this level and 130 at
            // the next gives 30, which is shown beside the combat value.
            addfight = next.addfight - config.addfight;
            addHp = next.addHp - config.addHp;
            addf = next.addf - config.addf;
            // Part type numbers 1 to 3 pick reloadspeed, precision and magazineSize, and any other
            // type picks speed. SetLabel pairs the same stats with Leg, Head and Cloth.
            if ((int)data.type == 1)
            {
                property = next.reloadspeed - config.reloadspeed;
            }
            else if ((int)data.type == 2)
            {
                property = next.precision - config.precision;
            }
            else if ((int)data.type == 3)
            {
                property = next.magazineSize - config.magazineSize;
            }
            else {
                property = next.speed - config.speed;
            }

        }

        // Number of visible stat rows: 4, minus one if this level gives no HP, minus one if it
        // gives no defence. Only 4 and 3 have branches in SetLabel, so with both at zero the rows
        // keep whatever they showed before.
        int count = 4;
        if (config.addHp == 0)
        {
            count--;
        }
        if (config.addf == 0)
        {
            count--;
        }
        selectEquipFight.text = StringBuilderCache.Acquire(256).Append("战    力:").Append(config.addfight).ToString();
        selectEquipFightMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(max.addfight).ToString();
        if (addfight == 0)
        {
            selectEquipFightAddValue.text = string.Empty;
        }
        else
        {
            selectEquipFightAddValue.text = StringBuilderCache.Acquire(256).Append(addfight).ToString();
        }
        // The arrow sprite under the add label appears only when the next level adds combat power.
        selectEquipFightAddValue.transform.Find("Sprite").gameObject.SetActive(addfight != 0);
        SetLabel(count, property, config, max, addHp, addf);
        if (next != null)
        {
            // The same equipID at the next level means a plain gold level-up. A different one
            // means the item changes, so the transformation footer with its diamond and material
            // costs is shown instead.
            if (next.equipID == config.equipID)
            {
                trans.gameObject.SetActive(false);
                up.gameObject.SetActive(true);
                upCost.text = next.upCost.ToString();
                // The dot on the level-up button appears when the player has enough gold for the
                // next step.
                levelUpDot.SetActive(CurrencyMgr.Instance.CanCostGold(next.upCost));
            }
            else
            {
                trans.gameObject.SetActive(true);
                up.gameObject.SetActive(false);
                transNextDiamonCost.text = next.DiamondCost.ToString();
                transNextCost.text = next.upCost.ToString();
                // The diamond price turns red when the player cannot afford it.
                if (CurrencyMgr.Instance.CanCostDiamond(next.DiamondCost))
                {
                    transNextDiamonCost.color = Color.white;
                }
                else
                {
                    transNextDiamonCost.color = Color.red;
                }
                if (!CurrencyMgr.Instance.CanCostGold(next.upCost) && GoodsFactory.CanCostGoods(next.cost))
                {
                    transNextCost.color = Color.red;
                }
                else
                {
                    transNextCost.color = Color.white;
                }
                // Material costs for the transformation are looked up from the next level's cost
                // ID.
                GoodsFactory.GoodsStandard[] goods = GoodsFactory.GetCostGoods(next.cost);


                // Fills one slot per required material, up to the three slots in transObjs. It
                // records each goods ID for ShowPiece and shows owned/needed counts, with the name
                // in red when the player holds fewer than needed.
                for (int i = 0; i < goods.Length; i++)
                {
                    transObjs[i].SetActive(true);
                    itemsID[i] = (int)goods[i].GoodsID;
                    UIEventListener.Get(transObjs[i]).onClick = ShowPiece;

                    UIHelper.SetTexture(transCostMaters[i], GoodsFactory.GetIconName(goods[i]));
                    transCosts[i].text = StringBuilderCache.Acquire(256).Append(ItemMgr.Instance.GetItemNum((int)goods[i].GoodsID)).Append("/").Append((int)goods[i].Number).ToString();

                    if (ItemMgr.Instance.GetItemNum((int)goods[i].GoodsID) < (int)goods[i].Number)
                        transNames[i].color = Color.red;
                    else
                        transNames[i].color = Color.white;

                    transNames[i].text = GoodsFactory.GetGoodsName(goods[i]);
                }

                // Hides the unused slots from the end; for one material, i = 0 and 1 hide slots 2
                // and 1.
                for (int i = 0; i < 3 - goods.Length; i++)
                {
                    transObjs[2 - i].SetActive(false);
                }
            }
            // Below the cap the max marker is hidden whichever footer is shown.
            objMax.SetActive(false);
        }
        else
        {
            // At the cap neither footer is shown, only the max marker.
            trans.gameObject.SetActive(false);
            up.gameObject.SetActive(false);
            objMax.SetActive(true);
        }
    }


    /// <summary>
    /// Goods IDs for the three material slots, written by SetSelectData and read by ShowPiece,
    /// index 0 for mater1 and so on.
    /// </summary>
    private int[] itemsID = new int[3];
    /// <summary>
    /// Opens the piece UI for the material whose slot was clicked, looking the item up in ItemsDB
    /// by the ID stored for that slot. Any other object name does nothing.
    /// </summary>
    private void ShowPiece(GameObject go)
    {
        switch (go.name)
        {
            case "mater1":
                PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[itemsID[0]]);
                break;
            case "mater2":
                PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[itemsID[1]]);
                break;
            case "mater3":
                PieceMgr.Instance.LoadUI(DataCenter.Instance.ItemsDB[itemsID[2]]);
                break;
        }
    }


    /// <summary>
    /// A horizontal drag turns the character around the vertical axis, one degree per unit of
    /// delta.x with the sign reversed; dragging 10 units right turns it by -10 degrees.
    /// </summary>
    private void RotatePlayer(GameObject go, Vector2 delta)
    {
        heroParent.transform.Rotate(0, -delta.x, 0f);
    }


    private void PlayerShowAnimtion(GameObject go)
    {
        curPlayer.PlayUIAnimation(this);
    }

    /// <summary>
    /// Loads the clicked slot's part into the info panel. The match is by GameObject name, so the
    /// four slots need distinct names; anything that matches none of the first three falls to the
    /// cloth branch.
    /// </summary>
    public void ClickItemEquipMent(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        if (go.gameObject.name.Equals(this.head.gameObject.name))
        {
            StorageEquipModelData headEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Head);
            SetSelectData(headEquip);

        }
        else if (go.gameObject.name.Equals(this.gloves.gameObject.name))
        {
            // The gloves slot shows the Leg part, as in InitEquip.
            StorageEquipModelData glovesEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Leg);
            SetSelectData(glovesEquip);

        }
        else if (go.gameObject.name.Equals(this.shoot.gameObject.name))
        {
            // The shoot slot shows the Arm part.
            StorageEquipModelData shootEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Arm);
            SetSelectData(shootEquip);

        }
        else
        {
            StorageEquipModelData cloathEquip = EquipDataMgr.Instance.GetTypeEquipMent((int)EquipPartType.Cloth);
            SetSelectData(cloathEquip);

        }
    }

    /// <summary>
    /// Handles the five upgrade buttons by comparing the clicked object's name with each field's
    /// name, so these names must be distinct. The two max buttons only start a purchase. The other
    /// three spend currency directly and then refresh.
    /// </summary>
    public void ClickUpGameObject(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // Starts the purchase that maxes every part; the levels change later in OnBuyCallBack, if
        // the purchase succeeds.
        if (go.gameObject.name.Equals(this.upMax.gameObject.name))
        {
            SoundMgr.Instance.PlayClip("UI_levelup_wpn");
            // The statistics fields are set before each purchase or spend call, so those calls see
            // the matching change and buy-point types.
            DataStatistics.changeType = ChangeType.UpEquip;
            DataStatistics.buyPointType = BuyPointType.Equip;
            BuyMgr.Instance.Push(GameGoodsID.MaxAllEquip, SdkSys.GetSDKPosition(SdkSys.SDKPosition.equipmentWindow));
        }
        else if (go.gameObject.name.Equals(this.btnUpToMax.name))
        {
            SoundMgr.Instance.PlayClip("UI_levelup_wpn");
            DataStatistics.changeType = ChangeType.OneEquipMax;
            DataStatistics.buyPointType = BuyPointType.Equip;
            BuyMgr.Instance.Push(GameGoodsID.MaxEquitPart, SdkSys.GetSDKPosition(SdkSys.SDKPosition.equipmentWindow));
        }
        else if (go.gameObject.name.Equals(this.upNext.gameObject.name))
        {
            // The cost of the next level lives in that level's config, so the lookup uses level +
            // 1.
            EquipConfig config = EquipDataMgr.Instance.GetEquipConfig((int)nowSelectData.type, (int)nowSelectData.level + 1);
            int cost = config.upCost;
            if (CurrencyMgr.Instance.CanCostGold(cost))
            {
                // Restarts every particle system of this part's effect; Stop before Play makes the
                // effect replay from the start even if it is still running.
                for (int i = 0; i < particles[(int)nowSelectData.type - 1].Length; i++)
                {
                    particles[(int)nowSelectData.type - 1][i].Stop();
                    particles[(int)nowSelectData.type - 1][i].Play();

                }
                SoundMgr.Instance.PlayClip("UI_levelup_wpn");
                DataStatistics.changeType = ChangeType.UpEquip;
                // The gold is spent before the level is raised. The part record is then read again
                // from EquipDataMgr, so the panel shows the stored data after the change.
                CurrencyMgr.Instance.UseGold(cost);

                EquipDataMgr.Instance.UpEquipLevel((int)nowSelectData.type, ((int)nowSelectData.level + 1));
                StorageEquipModelData selectData = EquipDataMgr.Instance.GetTypeEquipMent((int)nowSelectData.type);
                // InitEquip refreshes the slot grid and SetSelectData refreshes the panel; both
                // are needed because each draws a different part of the screen.
                InitEquip();
                SetSelectData(selectData);
                GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.EquipMentTimes, 1);
                uiTop.RefreshCombat();
            }
            else
            {
                DataStatistics.changeType = ChangeType.UpEquip;
                DataStatistics.buyPointType = BuyPointType.Equip;
                // When gold is short the player is offered a gold pack; a successful buy comes
                // back as Gold29 in OnBuyCallBack, which redraws the panel.
                BuyMgr.Instance.Buy(GameGoodsID.Gold29, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
            }
        }
        else if (go.gameObject.name.Equals(this.transNextDiamon.gameObject.name))
        {
            // A diamond transformation pays only the next level's DiamondCost and skips the
            // material and gold cost.
            EquipConfig config = EquipDataMgr.Instance.GetEquipConfig((int)nowSelectData.type, (int)nowSelectData.level + 1);
            if (CurrencyMgr.Instance.CanCostDiamond(config.DiamondCost))
            {
                for (int i = 0; i < particles[(int)nowSelectData.type - 1].Length; i++)
                {
                    particles[(int)nowSelectData.type - 1][i].Stop();
                    particles[(int)nowSelectData.type - 1][i].Play();

                }
                SoundMgr.Instance.PlayClip("UI_levelup_wpn");
                DataStatistics.changeType = ChangeType.TansEquipDiamond;
                CurrencyMgr.Instance.UseDiamond(config.DiamondCost);
                EquipDataMgr.Instance.UpEquipLevel((int)nowSelectData.type, ((int)nowSelectData.level + 1));
                StorageEquipModelData selectData = EquipDataMgr.Instance.GetTypeEquipMent((int)nowSelectData.type);
                InitEquip();
                SetSelectData(selectData);
                uiTop.RefreshCombat();
            }
            else
            {
                DataStatistics.changeType = ChangeType.TansEquipDiamond;
                DataStatistics.buyPointType = BuyPointType.Equip;
                // When diamonds are short, a diamond pack pop-up is requested with the current
                // normal level ID; success comes back as Diamond29.
                SdkSys.Instance.RequestPop(BuyMgr.Instance.GetTruePayPoint(GameGoodsID.Diamond29), SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney), LevelPatternMgr.Instance.GetNormalLevelID());
            }
        }
        else
        {
            // The final branch is the material transformation button, which needs both the next
            // level's goods and its gold cost.
            EquipConfig next = EquipDataMgr.Instance.GetEquipConfig((int)nowSelectData.type, (int)nowSelectData.level + 1);
            bool costgoods = GoodsFactory.CanCostGoods(next.cost);
            bool costgold = CurrencyMgr.Instance.CanCostGold(next.upCost);
            // The upgrade goes ahead only when both the materials and the gold can be paid. The
            // materials are spent first, then the gold, then the level is raised.
            if (costgoods && costgold != false)
            {
                DataStatistics.changeType = ChangeType.TansEquip;
                for (int i = 0; i < particles[(int)nowSelectData.type - 1].Length; i++)
                {
                    particles[(int)nowSelectData.type - 1][i].Stop();
                    particles[(int)nowSelectData.type - 1][i].Play();

                }
                SoundMgr.Instance.PlayClip("UI_levelup_wpn");
                GoodsFactory.CostGoodsByCostID(next.cost);
                CurrencyMgr.Instance.UseGold(next.upCost);
                EquipDataMgr.Instance.UpEquipLevel((int)nowSelectData.type, (int)nowSelectData.level + 1);
                StorageEquipModelData selectData = EquipDataMgr.Instance.GetTypeEquipMent((int)nowSelectData.type);
                InitEquip();
                SetSelectData(selectData);
                uiTop.RefreshCombat();
            }
            else
            {
                // Only a gold shortage leads to the gold purchase offer. If gold is enough but
                // materials are short, the click does nothing.
                if (!costgold)
                {
                    DataStatistics.changeType = ChangeType.UpEquip;
                    DataStatistics.buyPointType = BuyPointType.Equip;
                    BuyMgr.Instance.Buy(GameGoodsID.Gold29, SdkSys.GetSDKPosition(SdkSys.SDKPosition.noMoney));
                }
            }
        }
    }

    /// <summary>
    /// The purchase listener exists only while the component is enabled, so results that arrive
    /// while the screen is inactive are not handled here.
    /// </summary>
    private void OnDisable()
    {
        Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }
    void OnEnable()
    {
        Messenger.AddListener<int, bool>("MSG_BUY_CALLBACK", OnBuyCallBack);
    }

    /// <summary>
    /// Applies a successful purchase result; failed results and unlisted goods IDs change nothing.
    /// </summary>
    private void OnBuyCallBack(int goodsID, bool result)
    {
        if (result)
        {
            switch (goodsID)
            {
                case (int)GameGoodsID.MaxAllEquip:
                    // Plays the upgrade effect on all four slots, since every part is maxed.
                    for (int j = 0; j < particles.Length; j++)
                    {
                        for (int i = 0; i < particles[j].Length; i++)
                        {
                            particles[j][i].Stop();
                            particles[j][i].Play();

                        }
                    }
                    // Raises part types 1 to 4 to their caps, taking each cap from the part's
                    // level 1 config.
                    var headConfig =  EquipDataMgr.Instance.GetEquipConfig(1, 1);
                    EquipDataMgr.Instance.UpEquipLevel(1, headConfig.maxLevel);
                    var clothConfig =  EquipDataMgr.Instance.GetEquipConfig(2, 1);
                    EquipDataMgr.Instance.UpEquipLevel(2, clothConfig.maxLevel);
                    var handConfig =  EquipDataMgr.Instance.GetEquipConfig(3, 1);
                    EquipDataMgr.Instance.UpEquipLevel(3, handConfig.maxLevel);
                    var footConfig = EquipDataMgr.Instance.GetEquipConfig(4, 1);
                    EquipDataMgr.Instance.UpEquipLevel(4, footConfig.maxLevel);
                    // The selected part is read again after the raise, so the panel shows the new
                    // level.
                    StorageEquipModelData selectData = EquipDataMgr.Instance.GetTypeEquipMent((int)nowSelectData.type);
                    InitEquip();
                    SetSelectData(selectData);
                    uiTop.RefreshCombat();
                    GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.EquipMentTimes, 1);
                    break;
                case (int)GameGoodsID.MaxEquitPart:
                    for (int i = 0; i < particles[(int)nowSelectData.type - 1].Length; i++)
                    {
                        particles[(int)nowSelectData.type - 1][i].Stop();
                        particles[(int)nowSelectData.type - 1][i].Play();

                    }
                    // The cap comes from the config for the current level, and the selected part
                    // is raised straight to it.
                    EquipConfig config = EquipDataMgr.Instance.GetEquipConfig((int)nowSelectData.type, (int)nowSelectData.level);
                    EquipDataMgr.Instance.UpEquipLevel((int)nowSelectData.type, config.maxLevel);
                    InitEquip();
                    SetSelectData(EquipDataMgr.Instance.GetTypeEquipMent((int)nowSelectData.type));
                    uiTop.RefreshCombat();
                    GuideRecordMgr.Instance.AddGuideRecordByType(GuideRecordSaveTypes.EquipMentTimes, 1);
                    break;
                case (int)GameGoodsID.Diamond29:
                    // Currency packs only change what the player can afford, so redrawing the
                    // current panel updates the cost colours and the level-up dot.
                    SetSelectData(nowSelectData);
                    break;
                case (int)GameGoodsID.Gold29:
                case (int)GameGoodsID.Diamond30:
                    SetSelectData(nowSelectData);
                    break;
            }
        }
    }

    /// <summary>
    /// Fills the non-combat stat rows from the row count computed in SetSelectData. With 4 rows the
    /// property row holds the part's own stat and the blood and defence rows hold HP and defence.
    /// With 3 rows the defence row holds the part's own stat, the blood row holds whichever of
    /// defence or HP is non-zero, and the property row is cleared. It also sets the large part
    /// icon.
    /// </summary>
    public void SetLabel(int count, float property, EquipConfig equipConfig, EquipConfig maxLevelConfig, int addHp, int addDefence)
    {


        if (count == 4)
        {
            // The Leg part's stat is reload speed, formatted with GetPercentNum for the current,
            // added and max values; the other parts show their raw numbers.
            if ((int)nowSelectData.type == (int)EquipPartType.Leg)
            {
                selectEquip.spriteName = "icon_humujing";
                // A stat that is still zero at this level shows a fixed placeholder text in place
                // of a value, and its add label is hidden.
                if (equipConfig.reloadspeed == 0)
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("换弹时间:").Append("改造后开放").ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("换弹时间:").Append(UIRoleSkillEffect.GetPercentNum(equipConfig.reloadspeed)).ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(true);
                    selectEquipPropertyAddValue.text = StringBuilderCache.Acquire(256).Append(UIRoleSkillEffect.GetPercentNum(property)).ToString();
                }
                selectEquipPropertyMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(UIRoleSkillEffect.GetPercentNum(maxLevelConfig.reloadspeed)).ToString();
            }
            else if ((int)nowSelectData.type == (int)EquipPartType.Head)
            {
                selectEquip.spriteName = "icon_toukui";
                if (equipConfig.precision == 0)
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("精 准 度:").Append("改造后开放").ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("精 准 度:").Append(equipConfig.precision).ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(true);
                    selectEquipPropertyAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipPropertyMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.precision).ToString();
            }
            else if ((int)nowSelectData.type == (int)EquipPartType.Cloth)
            {
                selectEquip.spriteName = "icon_yifu";
                if (equipConfig.magazineSize == 0)
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("弹夹容量:").Append("改造后开放").ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("弹夹容量:").Append(equipConfig.magazineSize).ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(true);
                    selectEquipPropertyAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipPropertyMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.magazineSize).ToString();
            }
            else
            {
                selectEquip.spriteName = "icon_xiezi";
                if (equipConfig.speed == 0)
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("速    度:").Append("改造后开放").ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipProperty.text = StringBuilderCache.Acquire(256).Append("速    度:").Append(equipConfig.speed).ToString();
                    selectEquipPropertyAddValue.gameObject.SetActive(true);
                    selectEquipPropertyAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipPropertyMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.speed).ToString();
            }
            // HP and defence show the current value, the cap value and the gain, with the gain's
            // text left empty when there is no gain.
            selectEquipBlood.text = StringBuilderCache.Acquire(256).Append("血    量:").Append(equipConfig.addHp).ToString();
            selectEquipBloodMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.addHp).ToString();
            if (addHp == 0)
                selectEquipBloodAddValue.text = string.Empty;
            else
                selectEquipBloodAddValue.text = StringBuilderCache.Acquire(256).Append(addHp).ToString();
            selectEquipBloodAddValue.transform.Find("Sprite").gameObject.SetActive(addHp != 0);
            selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("防    御:").Append(equipConfig.addf).ToString();
            selectEquipDefenceMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.addf).ToString();
            if (addDefence == 0)
                selectEquipDefenceAddValue.text = string.Empty;
            else
            {
                // Re-shows the defence add label, which the three-row layout may have hidden when
                // it used this row for a part stat.
                selectEquipDefenceAddValue.gameObject.SetActive(true);
                selectEquipDefenceAddValue.text = StringBuilderCache.Acquire(256).Append(addDefence).ToString();
            }
            selectEquipDefenceAddValue.transform.Find("Sprite").gameObject.SetActive(addDefence != 0);

            // With no gain for the part stat at this level, for example at the cap, its add text
            // is emptied and its arrow sprite hidden.
            if (property == 0)
                selectEquipPropertyAddValue.text = string.Empty;
            selectEquipPropertyAddValue.transform.Find("Sprite").gameObject.SetActive(property != 0);

        }
        else if (count == 3)
        {
            // In the three-row layout the defence row widgets hold the part's own stat, so the
            // same stat rules as the four-row case are applied to them here.
            if ((int)nowSelectData.type == (int)EquipPartType.Leg)
            {
                selectEquip.spriteName = "icon_humujing";
                if (equipConfig.reloadspeed == 0)
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("换弹时间:").Append("改造后开放").ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("换弹时间:").Append(UIRoleSkillEffect.GetPercentNum(equipConfig.reloadspeed)).ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(true);
                    selectEquipDefenceAddValue.text = StringBuilderCache.Acquire(256).Append(UIRoleSkillEffect.GetPercentNum(property)).ToString();
                }
                selectEquipDefenceMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(UIRoleSkillEffect.GetPercentNum(maxLevelConfig.reloadspeed)).ToString();
            }
            else if ((int)nowSelectData.type == (int)EquipPartType.Head)
            {
                selectEquip.spriteName = "icon_toukui";
                if (equipConfig.precision == 0)
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("精 准 度:").Append("改造后开放").ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("精 准 度:").Append(equipConfig.precision).ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(true);
                    selectEquipDefenceAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipDefenceMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.precision).ToString();
            }
            else if ((int)nowSelectData.type == (int)EquipPartType.Cloth)
            {
                selectEquip.spriteName = "icon_yifu";
                if (equipConfig.magazineSize == 0)
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("弹夹容量:").Append("改造后开放").ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("弹夹容量:").Append(equipConfig.magazineSize).ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(true);
                    selectEquipDefenceAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipDefenceMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.magazineSize).ToString();
            }
            else
            {
                selectEquip.spriteName = "icon_xiezi";
                if (equipConfig.speed == 0)
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("速    度:").Append("改造后开放").ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(false);
                }
                else
                {
                    selectEquipDefence.text = StringBuilderCache.Acquire(256).Append("速    度:").Append(equipConfig.speed).ToString();
                    selectEquipDefenceAddValue.gameObject.SetActive(true);
                    selectEquipDefenceAddValue.text = StringBuilderCache.Acquire(256).Append(property).ToString();
                }
                selectEquipDefenceMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.speed).ToString();
            }
            // Clears the gain text and arrow on the reused defence row when the part stat gains
            // nothing.
            if (property == 0)
                selectEquipDefenceAddValue.text = string.Empty;
            selectEquipDefenceAddValue.transform.Find("Sprite").gameObject.SetActive(property != 0);
            // Exactly one of HP and defence is zero when there are three rows, so the blood row
            // shows whichever one is non-zero, with its own label text.
            if (equipConfig.addHp == 0)
            {
                selectEquipBlood.text = StringBuilderCache.Acquire(256).Append("防    御:").Append(equipConfig.addf).ToString();
                selectEquipBloodMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.addf).ToString();
                if (addDefence == 0)
                    selectEquipBloodAddValue.text = string.Empty;
                else
                    selectEquipBloodAddValue.text = StringBuilderCache.Acquire(256).Append(addDefence).ToString();
                selectEquipBloodAddValue.transform.Find("Sprite").gameObject.SetActive(addDefence != 0);
            }
            else if (equipConfig.addf == 0)
            {
                selectEquipBlood.text = StringBuilderCache.Acquire(256).Append("血    量:").Append(equipConfig.addHp).ToString();
                selectEquipBloodMaxValue.text = StringBuilderCache.Acquire(256).Append("Max.").Append(maxLevelConfig.addHp).ToString();
                if (addHp == 0)
                    selectEquipBloodAddValue.text = string.Empty;
                else
                    selectEquipBloodAddValue.text = StringBuilderCache.Acquire(256).Append(addHp).ToString();
                selectEquipBloodAddValue.transform.Find("Sprite").gameObject.SetActive(addHp != 0);
            }

            // The property row is emptied, its arrow sprite included, because its stat has moved
            // up to the defence row.
            selectEquipProperty.text = string.Empty;
            selectEquipPropertyAddValue.text = string.Empty;
            selectEquipPropertyMaxValue.text = string.Empty;
            selectEquipPropertyAddValue.transform.Find("Sprite").gameObject.SetActive(false);
        }
    }
}
