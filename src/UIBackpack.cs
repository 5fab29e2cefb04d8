/*
 * Backpack screen that lists guns or items by sub-type, shows details of the selected entry and
 * equips entries. InitComp, run from Awake, finds the child widgets, builds the character model
 * and turns on the Gun category toggle. SelectType then builds the sub-type tabs, and
 * OnToggleSubType fills the lower grid through CreateDownItem. Show and Dress both move the single
 * selection held in curBagItem and update the model through ShowModel. Tabs and grid entries are
 * pooled in subTypeList and itemList and reused, with extras hidden rather than destroyed.
 */
using UnityEngine;
using System.Collections.Generic;

public class UIBackpack : UIBase
{   
    public UITop uiTop;
    
    private WeaponInfo weaponInfo;
    private BagWeapons bagWeapons;
    private GameObject roleInfo;
    private GameObject btns;
    private GameObject scrollBG;

    private UIGrid gridSubType;
    private UIGrid gridDown;
    private UISubtypeItem subTpyeItem;
    private UIBagItem bagItem;
    private List<UISubtypeItem> subTypeList;
    private List<UIBagItem> itemList;
    private UIBagItem curBagItem;
    private List<ActorDataComp> dataCompList;

    private UIToggle[] BagType;

    /// <summary>
    /// gunTxt holds five sub-type labels and itemTxt holds one; SelectType indexes both by sub-type
    /// number minus one.
    /// </summary>
    private string[] gunTxt = new string[] { "全部", "突击型", "重装型", "科幻型", "狙击型" };
    private string[] itemTxt = new string[] { "全部" };

    private UIPlayer curPlayer; //当前角色模型展示
    private GameObject heroParent;
    /// <summary>
    /// These flags let the first code-driven call of OnToggleSubType or Show skip the click sound;
    /// they are cleared again before each such call.
    /// </summary>
    private bool firstSubTypeclick; //第一次点击子类型阻止触发声音
    private bool firstShowclick;    //第一次点击展示阻止触发声音
    private int tempType;   //临时储存类型
    

    private void InitComp()
    {
        roleInfo = transform.Find("role_info").gameObject;
        btns = transform.Find("btns_left").gameObject;
        scrollBG = transform.Find("downBG").gameObject;

        weaponInfo = transform.Find("weapon_info").GetComponent<WeaponInfo>();
        bagWeapons = transform.Find("show_item").GetComponent<BagWeapons>();
        gridSubType = UIHelper.SubComponentGet<UIGrid>(this.transform, "up_grid");
        gridDown = UIHelper.SubComponentGet<UIGrid>(this.transform, "down_scrollview/down_grid");
        subTpyeItem = UIHelper.SubComponentGet<UISubtypeItem>(this.transform, "up_grid/sub_item");
        bagItem = UIHelper.SubComponentGet<UIBagItem>(this.transform, "down_scrollview/down_grid/type_item");
        BagType = transform.Find("btns_left").GetComponentsInChildren<UIToggle>();
        for (int i = 0; i < BagType.Length; i++)
        {
            UIHelper.AddClickCallbackSelf(BagType[i].transform, OnToggleType);
        }
        // Category toggles are indexed by BackPackType value, so the order of toggles under
        // btns_left must match the enum.
        BagType[(int)BackpackMgr.BackPackType.Gun].Set(true,true);

        subTypeList = new List<UISubtypeItem>();
        itemList = new List<UIBagItem>();

        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
        curPlayer = new UIPlayer();
        PlayerDataComp dataComp = DataCenter.Instance.GetPlayerDataComp();
        // The value 350 passed here is also passed by ShowModel when it swaps characters; the
        // model starts with the equipped regular gun.
        curPlayer.Initialize(dataComp.GetConfigID(), heroParent, dataComp, 350);
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);
    }

    private void OnToggleType(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        BackpackMgr.Instance.SetBackPackType(go.name);
    }
    /// <summary>
    /// 从外部选择小类型
    /// </summary>
    /// <param name="bpType"></param>
    /// <param name="subType"></param>
    /// <param name="subTypeCount"></param>
    public void SelectType(int bpType, int subType, int subTypeCount)
    {
        // Sub-types are numbered from 1. With bpType 0, up to five tabs can be built from gunTxt.
        // Any other bpType reads itemTxt, which has only one label, so subTypeCount must then be
        // 1.
        for (int i = 1; i <= subTypeCount; i++)
        {
            if (bpType == 0)
            {
                CreateSubTypeItem(i, gunTxt[i - 1], OnToggleSubType);
            }
            else
            {
                CreateSubTypeItem(i, itemTxt[i - 1], OnToggleSubType);
            }
        }
        // Pooled tabs beyond subTypeCount are hidden, and only the tab at subType (1-based) is
        // left selected.
        for (int i = subTypeCount; i < subTypeList.Count; i++)
        {
            subTypeList[i].gameObject.SetActive(false);
        }
        subTypeList[subType - 1].Set(true);

        for (int i = 0; i < subTypeList.Count; i++)
        {
            if (i != subType - 1)
            {
                subTypeList[i].Set(false);
            }
        }
        // Cleared so the following code-driven toggle plays no click sound while the grid is
        // filled for the chosen sub-type.
        firstSubTypeclick = false;
        OnToggleSubType(subTypeList[subType-1].gameObject);
    }

    /// <summary>
    /// 子类型刷新显示Item
    /// </summary>
    /// <param name="go"></param>
    /// 
    public void OnToggleSubType(GameObject go)
    {
        if (!firstSubTypeclick)
        {
            firstSubTypeclick = true;
        }
        else
        {
            SoundMgr.Instance.PlayClip("Click");
        }

        // The tab's object name is its sub-type number, as set by CreateSubTypeItem.
        int type = int.Parse(go.name);
        BackpackMgr.Instance.SetBackPackSubType(type);
        dataCompList = BackpackMgr.Instance.GetDatas(type);
        CreateDownItem(dataCompList.Count);
    }

    /// <summary>
    /// 创建子类型
    /// </summary>
    /// <param name="index"></param>
    /// <param name="name"></param>
    /// <param name="callback"></param>
    private void CreateSubTypeItem(int index,string name, UIEventListener.VoidDelegate callback)
    {
        int count = subTypeList.Count;
        UISubtypeItem item = null;
        // Reuses the pooled tab at index-1 when there is one, otherwise clones the template into
        // the grid. Indices must arrive in order from 1 so that a new tab lands at position
        // index-1.
        if (index - 1 < count)
        {
            item = subTypeList[index - 1];
        }
        else
        {
            GameObject go = NGUITools.AddChild(gridSubType.gameObject, subTpyeItem.gameObject);
            item = go.GetSafeComponent<UISubtypeItem>();
            subTypeList.Add(item);
        }
        item.gameObject.SetActive(true);
        item.SetClick(callback);
        item.gameObject.name = index.ToString();
        item.SetName(name);
    }

    /// <summary>
    /// 创建下面的显示item
    /// </summary>
    private void CreateDownItem(int count)
    {
        // Only the shortfall is cloned: with 4 pooled entries and 6 needed, 2 are added. When more
        // are pooled than needed, none are added and the extras are hidden below.
        int _count = count - itemList.Count;
        for (int i = 0; i < _count; i++)
        {
            GameObject go = NGUITools.AddChild(gridDown.gameObject, bagItem.gameObject);
            UIBagItem uiBagItem = go.GetSafeComponent<UIBagItem>();
            itemList.Add(uiBagItem);
        }


        for (int i = 0; i < count; i++)
        {
            itemList[i].gameObject.SetActive(true);
            // Each entry's object name is its data ID. Dress parses it back from the dress
            // button's parent, and the gun branch below compares it with the equipped gun's
            // UniqueID.
            itemList[i].gameObject.name = BackpackMgr.Instance.GetDataID(dataCompList[i]).ToString();
            itemList[i].SetData(dataCompList[i]);
            itemList[i].SetDressClick(Dress);
            itemList[i].SetShowClick(Show);
            
        }
        for (int i = count; i < itemList.Count; i++)
        {
            itemList[i].gameObject.SetActive(false);
        }

        gridDown.Reposition();
        gridDown.transform.parent.GetComponent<UIScrollView>().ResetPosition();            //非武器类型默认第一个武器被选中

        // Item categories select the first entry through Show without a sound. The gun category
        // selects the entry of the equipped gun for the current sub-type and switches its toggle
        // on.
        if(BackpackMgr.Instance.CurType != BackpackMgr.BackPackType.Gun)
        {
            firstShowclick = false;
            Show(itemList[0].gameObject);
        }
        else
        {
            GunData gunData = BackpackMgr.Instance.GetEquipDataByCurSubType() as GunData;
            if (gunData != null)
            {
                for (int i = 0; i < itemList.Count; i++)
                {
                    if (gunData.UniqueID == int.Parse(itemList[i].name))
                    {
                        curBagItem = itemList[i];
                        break;
                    }
                }
            }
            bagWeapons.gameObject.SetActive(true);
            roleInfo.SetActive(false);
            curBagItem.GetComponent<UIToggle>().Set(true, true);
        }
    }
    

    /// <summary>
    /// 展示触发
    /// </summary>
    /// <param name="go"></param>
    private void Show(GameObject go)
    {
        if (!firstShowclick)
        {
            firstShowclick = true;
        }
        else
        {
            SoundMgr.Instance.PlayClip("Click");
        }
        // Only one entry stays selected: the previous one is switched off before the new one is
        // switched on.
        if (curBagItem != null)
        {
            curBagItem.GetComponent<UIToggle>().Set(false,true);
        }

        curBagItem = go.GetComponent<UIBagItem>();
        curBagItem.GetComponent<UIToggle>().Set(true, true);
        // Guns open the weapon detail panel and hide the list widgets through
        // SetSomeUIState(false); other categories fill the role_info panel instead.
        if (BackpackMgr.Instance.CurType == BackpackMgr.BackPackType.Gun)
        {
            weaponInfo.gameObject.SetActive(true);
            SetSomeUIState(false);
            GunData gunData = curBagItem.Data as GunData;
            weaponInfo.SetGunData(gunData);
            ShowModel(curBagItem.Data);
        }
        else
        {
            
            ItemData itemData = curBagItem.Data as ItemData;
            bagWeapons.gameObject.SetActive(false);
            roleInfo.SetActive(true);
            roleInfo.transform.Find("showbg/equipped").gameObject.SetActive(BackpackMgr.Instance.IsEquip(curBagItem.Data));
            roleInfo.transform.Find("title/Label").GetComponent<UILabel>().text = "道具信息";
            // Entries whose data is not ItemData get the picture, the equipped mark and the
            // description cleared.
            if (itemData != null)
            {
                roleInfo.transform.Find("showbg/txt_player").gameObject.SetActive(true);
                roleInfo.transform.Find("infobg/describe").GetComponent<UILabel>().text = itemData.DataConfig.describe;
                UIHelper.SetTexture(roleInfo.transform.Find("showbg/txt_player").GetComponent<UITexture>(), BackpackMgr.Instance.GetIconName(curBagItem.Data), true);
                
            }
            else
            {
                roleInfo.transform.Find("showbg/txt_player").gameObject.SetActive(false);
                roleInfo.transform.Find("showbg/equipped").gameObject.SetActive(false);
                roleInfo.transform.Find("infobg/describe").GetComponent<UILabel>().text = string.Empty;

            }

            // Every child of infobg except describe is hidden, so item details show only the
            // description.
            for (int i = 0; i < roleInfo.transform.Find("infobg").childCount; i++)
            {
                if (roleInfo.transform.Find("infobg").GetChild(i).name != "describe")
                {
                    roleInfo.transform.Find("infobg").GetChild(i).gameObject.SetActive(false);
                }
            }
        }
    }

    public void Dress(GameObject go)
    {
        if (curBagItem != null)
        {
            curBagItem.GetComponent<UIToggle>().Set(false,true);
        }
        // The clicked object is the dress button; its parent is the entry, whose name holds the
        // data ID to equip.
        BackpackMgr.Instance.Equip(int.Parse(go.transform.parent.name));
        curBagItem = go.transform.parent.GetComponent<UIBagItem>();
        curBagItem.SetDressState(true);
        curBagItem.GetComponent<UIToggle>().Set(true, true);
        // Other entries with the same weapon type lose their dressed mark, so only one entry per
        // weapon type shows as dressed.
        for (int i = 0; i < itemList.Count; i++)
        {
            if(itemList[i].GetCurWeaponType() == curBagItem.GetCurWeaponType() && itemList[i].name != curBagItem.name)
            {
                itemList[i].SetDressState(false);
            }
        }
       
        // CurSubType is 1-based, while bagWeapons.RefreshUI takes a 0-based index.
        tempType = BackpackMgr.Instance.CurSubType - 1;
        bagWeapons.RefreshUI(tempType);

        // After equipping, the top bar's combat value and the shown model are refreshed.
        uiTop.RefreshCombat();
        ShowModel(curBagItem.Data);
    }

    public void SetSomeUIState(bool isBool)
    {
        btns.SetActive(isBool);
        scrollBG.SetActive(isBool);
        gridDown.transform.parent.gameObject.SetActive(isBool);
        gridSubType.gameObject.SetActive(isBool);
        bagWeapons.gameObject.SetActive(isBool);
    }
    public UIBagItem GetCurBagItem()
    {
        return curBagItem;
    }
    void ShowModel(ActorDataComp dataComp)
    {
        // Player data swaps the whole character and gun data swaps only the held gun; any other
        // data leaves the model unchanged.
        if (dataComp is PlayerDataComp)
        {
            PlayerDataComp playerData = dataComp as PlayerDataComp;
            curPlayer.ChangePlayer(playerData.GetConfigID(), heroParent.transform, playerData, 350);
        }
        else if(dataComp is GunData)
        {
            GunData gunData = dataComp as GunData;
            curPlayer.ChangeGun(gunData.WeaponConfig.weaponModel);
        }
        
    }


    private void Awake()
    {
        base.Awake();
        InitComp();
    }

    private void Start()
    {
        base.Start();
        uiTop.RefreshGold(CurrencyMgr.Instance.Gold);
        uiTop.RefreshDiamond(CurrencyMgr.Instance.Diamond);
        uiTop.SetReturn(Return);
        bagWeapons.RefreshUI(0);
    }
    
    private void Return()
    {
        // Releases the character model before BackpackMgr closes the screen.
        curPlayer.UnInitialize();
        BackpackMgr.Instance.CloseShop();
    }

    
}
