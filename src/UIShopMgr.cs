/*
 * A lazily created singleton drives the shop screen. LoadUI loads the prefab once, OnLoadShop and
 * ShowUI open it on the Gift tab and subscribe the handlers, and ReturnMain closes it through
 * CloseSelf and HideUI, which unsubscribes them. Each tab change sets curShopType and
 * curShopSubType, then rebuilds the subtype tabs and then the goods list. Tab, goods and gift
 * views are pooled by index: existing ones are reused and extras are hidden, never destroyed.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

/// <summary>
/// 商店管理类
/// </summary>
public class UIShopMgr
{
    /// <summary>
    /// Created on first use of Instance, whose Init loads the full sell list once; allSellShop is
    /// not reloaded afterwards.
    /// </summary>
    private static UIShopMgr instance;

    /// <summary>
    /// 商店类型
    /// </summary>
    private enum ShopType
    {
        //none
        Null,
        //人物
        Role,
        //武器
        Gun,
        //道具
        Item,
        //金币
        Gold,
        //钻石
        Diamond,
        //礼包
        Gift
    }

    public static UIShopMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIShopMgr();
                instance.Init();
            }
            return instance;
        }
    }
    /// <summary>
    /// 加载结束的回调函数
    /// </summary>
    System.Action OnLoadFinish;

    /// <summary>
    /// 是否已经存在
    /// </summary>
    bool isExist = false;
    /// <summary>
    /// ui
    /// </summary>
    UIShop uishop;

    /// <summary>
    /// A label's position in its array is the subtype index. Index 0 ("全部") means no subtype
    /// filter, and any other index is matched against Shop.shopType. itemTxt feeds the Gift tab and
    /// supplyTxt the Item tab.
    /// </summary>
    string[] roleTxt = { "全部", "男", "女" };
    string[] gunTxt = { "全部", "突击型", "重装型", "科幻型", "狙击型"};
    string[] itemTxt = { "全部" };
    string[] supplyTxt = { "全部", "道具", "装备材料" };

    /// <summary>
    /// 当前出售列表
    /// </summary>
    List<Shop> allSellShop;
    /// <summary>
    /// A reused buffer: GetSubIndexSellList clears and returns it, so each result is valid only
    /// until the next call.
    /// </summary>
    List<Shop> sellList;

    /// <summary>
    /// 当前列表类型
    /// </summary>
    ShopType curShopType;
    /// <summary>
    /// 当前大类下的下标
    /// </summary>
    int curShopSubType;
    /// <summary>
    /// 商品列表
    /// </summary>
    List<UIShopItem> uiShopItemList;
    /// <summary>
    /// 标签
    /// </summary>
    List<UISubtypeItem> uiSubItemList;
    /// <summary>
    /// 礼包
    /// </summary>
    List<UIShopItem> uiGiftItemList;

    public void Init()
    {
        allSellShop = DataCenter.Instance.ShopDB.GetAllList();
        sellList = new List<Shop>();
    }

    /// <summary>
    /// The callback is stored on every call, but when the shop is already open it is not invoked.
    /// isExist is set before the asynchronous load, so a second call during loading does not start
    /// another load.
    /// </summary>
    public void LoadUI(System.Action finish)
    {
        OnLoadFinish = finish;
        if (isExist == true)
        {
            return;
        }
        isExist = true;
        UIManager.Instance.LoadUI("UI/Prefab/Shop", OnLoadShop);
    }

    /// <summary>
    /// ShowUI runs before the finish callback and the broadcast, so their listeners see a filled
    /// shop.
    /// </summary>
    void OnLoadShop(UIBase obj)
    {
        SdkSys.Instance.RequestSdkData();
        uishop = obj as UIShop;
        uishop.uiTop.SetReturn(ReturnMain);
        ShowUI();

        if (OnLoadFinish != null)
        {
            OnLoadFinish();
        }
        Messenger.Broadcast<string>("MSG_LOAD_SHOP_FINISH", "MSG_LOAD_SHOP_FINISH");

        SdkSys.Instance.RequestPush("shopPush", LevelPatternMgr.Instance.GetNormalLevelID());       
    }

    /// <summary>
    /// HideUI runs while uishop is still set, because it reads the toggles through it. isExist is
    /// cleared last so the next LoadUI loads a fresh prefab.
    /// </summary>
    void CloseSelf()
    {
        HideUI();
        if (uishop != null)
        {
            uishop.Close(20f);
            uishop = null;
        }
        isExist = false;
    }

    public void ReturnMain()
    {
        CloseSelf();
        HallSys.Instance.ShowMainUI(true);
    }

    /// <summary>
    /// Pools are recreated on each open because the prefab is reloaded. The click handlers are
    /// added with +=, and HideUI removes the same set, so each ShowUI must be paired with one
    /// HideUI.
    /// </summary>
    void ShowUI()
    {
        uishop.uiTop.Awake();

        uiShopItemList = new List<UIShopItem>();
        uiSubItemList = new List<UISubtypeItem>();
        uiGiftItemList = new List<UIShopItem>();
        curShopType = ShopType.Gift; ;
        curShopSubType = 0;
        uishop.tr_btnGift.Set(true, true);

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);

        UIEventListener.Get(uishop.tr_btnRole.gameObject).onClick += ShowRoleShop;
        UIEventListener.Get(uishop.tr_btnWeapon.gameObject).onClick += ShowGunShop;
        UIEventListener.Get(uishop.tr_btnItem.gameObject).onClick += ShowItemShop;
        UIEventListener.Get(uishop.tr_btnDiamond.gameObject).onClick += ShowDiamondShop;
        UIEventListener.Get(uishop.tr_btnGold.gameObject).onClick += ShowGoldShop;
        UIEventListener.Get(uishop.tr_btnGift.gameObject).onClick += ShowGiftShop;
        Messenger.AddListener("MSG_DATA_UPDATE", OnDataUpdate);
        PieceMgr.OnTurnCall += TurnEquipItem;
    }

    void HideUI()
    {
        UIEventListener.Get(uishop.tr_btnRole.gameObject).onClick -= ShowRoleShop;
        UIEventListener.Get(uishop.tr_btnWeapon.gameObject).onClick -= ShowGunShop;
        UIEventListener.Get(uishop.tr_btnItem.gameObject).onClick -= ShowItemShop;
        UIEventListener.Get(uishop.tr_btnDiamond.gameObject).onClick -= ShowDiamondShop;
        UIEventListener.Get(uishop.tr_btnGold.gameObject).onClick -= ShowGoldShop;
        UIEventListener.Get(uishop.tr_btnGift.gameObject).onClick -= ShowGiftShop;
        Messenger.RemoveListener("MSG_DATA_UPDATE", OnDataUpdate);
        PieceMgr.OnTurnCall -= TurnEquipItem;
    }

    /// <summary>
    /// Raised through PieceMgr.OnTurnCall. It jumps to the Item tab at subtype 2, the third
    /// supplyTxt label.
    /// </summary>
    void TurnEquipItem()
    {
        curShopType = ShopType.Item;
        curShopSubType = 2;
        uishop.tr_btnGift.Set(false, true);
        uishop.tr_btnItem.Set(true, true);

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    /// <summary>
    /// Rebuilds both lists for the current selection, so CanBuy and the shown data are evaluated
    /// again after a purchase or redeem.
    /// </summary>
    void OnDataUpdate()
    {
        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
        if (curShopType == ShopType.Role)
        {
            RoleTalentMgr.Instance.RefreshRole();
        }
    }

    /// <summary>
    /// All six tab handlers follow one pattern: mark only their own toggle, play the click sound,
    /// reset the subtype to 0 and rebuild.
    /// </summary>
    void ShowRoleShop(GameObject go)
    {
        uishop.tr_btnRole.Set(true, false);
        uishop.tr_btnWeapon.Set(false, false);
        uishop.tr_btnItem.Set(false, false);
        uishop.tr_btnDiamond.Set(false, false);
        uishop.tr_btnGold.Set(false, false);
        uishop.tr_btnGift.Set(false, false);
        SoundMgr.Instance.PlayClip("Click");

        curShopType = ShopType.Role;
        curShopSubType = 0;
        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    void ShowGunShop(GameObject go)
    {
        uishop.tr_btnRole.Set(false, false);
        uishop.tr_btnWeapon.Set(true, false);
        uishop.tr_btnItem.Set(false, false);
        uishop.tr_btnDiamond.Set(false, false);
        uishop.tr_btnGold.Set(false, false);
        uishop.tr_btnGift.Set(false, false);
        SoundMgr.Instance.PlayClip("Click");
        //开放所有类型的方式
        curShopType = ShopType.Gun;
        curShopSubType = 0;

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    void ShowItemShop(GameObject go)
    {
        uishop.tr_btnRole.Set(false, false);
        uishop.tr_btnWeapon.Set(false, false);
        uishop.tr_btnItem.Set(true, false);
        uishop.tr_btnDiamond.Set(false, false);
        uishop.tr_btnGold.Set(false, false);
        uishop.tr_btnGift.Set(false, false);
        SoundMgr.Instance.PlayClip("Click");
        curShopType = ShopType.Item;
        curShopSubType = 0;

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    void ShowDiamondShop(GameObject go)
    {
        uishop.tr_btnRole.Set(false, false);
        uishop.tr_btnWeapon.Set(false, false);
        uishop.tr_btnItem.Set(false, false);
        uishop.tr_btnDiamond.Set(true, false);
        uishop.tr_btnGold.Set(false, false);
        uishop.tr_btnGift.Set(false, false);
        SoundMgr.Instance.PlayClip("Click");
        curShopType = ShopType.Diamond;
        curShopSubType = 0;

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    void ShowGoldShop(GameObject go)
    {
        uishop.tr_btnRole.Set(false, false);
        uishop.tr_btnWeapon.Set(false, false);
        uishop.tr_btnItem.Set(false, false);
        uishop.tr_btnDiamond.Set(false, false);
        uishop.tr_btnGold.Set(true, false);
        uishop.tr_btnGift.Set(false, false);
        SoundMgr.Instance.PlayClip("Click");
        curShopType = ShopType.Gold;
        curShopSubType = 0;

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    void ShowGiftShop(GameObject go)
    {
        uishop.tr_btnRole.Set(false, false);
        uishop.tr_btnWeapon.Set(false, false);
        uishop.tr_btnItem.Set(false, false);
        uishop.tr_btnDiamond.Set(false, false);
        uishop.tr_btnGold.Set(false, false);
        uishop.tr_btnGift.Set(true, false);
        SoundMgr.Instance.PlayClip("Click");
        curShopType = ShopType.Gift;
        curShopSubType = 0;

        //显示子类型列表
        ShowSubTypeListView(curShopType);

        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    /// <summary>
    /// Reuses the pooled tab at this index or creates one. The GameObject name is set to the index
    /// so OnClickSubType can parse it back. Set(false) clears the highlight, and
    /// ShowSubTypeListView later highlights the current subtype.
    /// </summary>
    void CreateSubItems(int index, string name, UIEventListener.VoidDelegate callback)
    {
        int count = uiSubItemList.Count;
        UISubtypeItem item = null;
        if (index < count)
        {
            item = uiSubItemList[index];
        }
        else
        {
            item = uishop.CreateSubItem(index);
            uiSubItemList.Add(item);
        }
        item.gameObject.SetActive(true);
        //绑定点击事件
        item.SetClick(callback);
        //设置名称
        item.gameObject.name = index.ToString();
        item.SetName(name);
        item.Set(false);
    }

    /// <summary>
    /// 显示商品类型列表
    /// </summary>
    void ShowSubTypeListView(ShopType subType)
    {
        // Gold and Diamond leave subCount at 0, so every pooled tab is hidden for them.
        int subCount = 0;
        switch (subType)
        {

            case ShopType.Role:
                subCount = roleTxt.Length;
                ShowGridScroll();
                for (int i = 0; i < roleTxt.Length; i++)
                {
                    this.CreateSubItems(i, roleTxt[i], OnClickSubType);
                }
                break;

            case ShopType.Gun:
                subCount = gunTxt.Length;
                ShowGridScroll();
                for (int i = 0; i < gunTxt.Length; i++)
                {
                    this.CreateSubItems(i, gunTxt[i], OnClickSubType);
                }
                break;
            case ShopType.Item:
                subCount = supplyTxt.Length;
                ShowGridScroll();
                for (int i = 0; i < supplyTxt.Length; i++)
                {
                    this.CreateSubItems(i, supplyTxt[i], OnClickSubType);
                }
                break;
            case ShopType.Gold:
                ShowGridScroll();
                break;
            case ShopType.Diamond:
                ShowGridScroll();
                break;
            case ShopType.Gift:
                subCount = itemTxt.Length;
                ShowGiftScroll();
                for (int i = 0; i < itemTxt.Length; i++)
                {
                    this.CreateSubItems(i, itemTxt[i], OnClickSubType);
                }
                break;
        }
        // Hides pooled tabs past the current count; switching from Gun (5 labels) to Role (3)
        // hides indices 3 and 4.
        for (int i = subCount; i < uiSubItemList.Count; i++)
        {
            uiSubItemList[i].gameObject.SetActive(false);
        }
        // curShopSubType must be below the pool size. TurnEquipItem's 2 is valid because the Item
        // tab has three labels.
        uiSubItemList[curShopSubType].Set(true);
        uishop.gridSubType.Reposition();
    }

    void OnClickSubType(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // The name was set to the index in CreateSubItems.
        curShopSubType = int.Parse(go.name);
        //显示该子类型的所有商品
        ShowSubTypeSellGoods(curShopType, curShopSubType);
    }

    /// <summary>
    /// 显示商品信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    void CreateSellGood(int index, Shop data)
    {
        int count = uiShopItemList.Count;
        UIShopItem item = null;
        if (index < count)
        {
            item = uiShopItemList[index];
            item.gameObject.SetActive(true);
            item.UpdateItem(data, CanBuy(data.goodsId), data.price > -1);
        }
        else
        {
            item = uishop.CreateShopItem(data, CanBuy(data.goodsId), data.price > -1);
            uiShopItemList.Add(item);
        }
        UIEventListener.Get(item.btnBuy.gameObject).onClick = (go) =>
        {
            SoundMgr.Instance.PlayClip("Click");
            DataStatistics.buyPointType = BuyPointType.Shop;
            Goods buyGoods = DataCenter.Instance.GoodsDB[data.goodsId];
            if (buyGoods != null)
            {
                if (buyGoods.unit == 8)
                {
                    BuyMgr.Instance.Push(buyGoods.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.shopWindow));
                }
                else
                {
                    BuyMgr.Instance.Buy(buyGoods.id, SdkSys.GetSDKPosition(SdkSys.SDKPosition.shopWindow), data.pushGift);
                }
            }
        };

    }

    /// <summary>
    /// 获取某种类型的某个子类型的商品列表
    /// </summary>
    /// <param name="type"></param>
    /// <param name="subType"></param>
    /// <returns></returns>
    List<Shop> GetSubIndexSellList(ShopType type, int subType)
    {
        sellList.Clear();
        for (int i = 0; i < allSellShop.Count; i++)
        {
            if (allSellShop[i].type == (int)type)
            {
                sellList.Add(allSellShop[i]);
            }
        }
        if (subType != 0)
        {
            for (int i = sellList.Count - 1; i >= 0; i--)
            {
                if (sellList[i].shopType != subType)
                {
                    sellList.RemoveAt(i);
                }
            }
        }
        return sellList;
    }

    /// <summary>
    /// 点击按钮显示商品列表
    /// </summary>
    void ShowSubTypeSellGoods(ShopType curShopType, int subIndex)
    {
        if (curShopType == ShopType.Gift) { ShowGiftGoods(subIndex); return; }
        List<Shop> getList = this.GetSubIndexSellList(curShopType, subIndex);
        if (curShopType == ShopType.Role || curShopType == ShopType.Gun)
        {
            //按战斗力排序
            getList.Sort((x, y) => -x.maxFighting.CompareTo(y.maxFighting));
        }
        //显示在面板上
        int count = getList.Count;
        for (int i = 0; i < count; i++)
        {
            CreateSellGood(i, getList[i]);
        }
        //其他都设置成隐藏
        for (int i = count; i < uiShopItemList.Count; i++)
        {
            uiShopItemList[i].gameObject.SetActive(false);
        }
        // Scroll position is reset before the grid lays out the shown entries.
        uishop.gridScrollView.ResetPosition();
        uishop.gridDown.Reposition();
    }

    /// <summary>
    /// 该项商品是否可购买
    /// </summary>
    /// <param name="goodsID"></param>
    /// <returns></returns>
    bool CanBuy(int goodsID)
    {
        return BuyMgr.Instance.CanBuyGoods(goodsID);
    }


    /// <summary>
    /// 显示商品信息
    /// </summary>
    /// <param name="index"></param>
    /// <param name="data"></param>
    void CreateGiftGood(int index, Shop data)
    {
        int count = uiGiftItemList.Count;
        UIShopItem item = null;
        if (index < count)
        {
            item = uiGiftItemList[index];
            item.gameObject.SetActive(true);
            item.UpdateItem(data, CanBuy(data.goodsId), data.price > -1);
        }
        else
        {
            item = uishop.CreateGiftItem(data, CanBuy(data.goodsId), data.price > -1);
            uiGiftItemList.Add(item);
        }
        UIEventListener.Get(item.btnBuy.gameObject).onClick = (go) =>
        {
            SoundMgr.Instance.PlayClip("Click");
            DataStatistics.buyPointType = BuyPointType.Shop;
            BuyMgr.Instance.Push(data.goodsId, SdkSys.GetSDKPosition(SdkSys.SDKPosition.shopWindow));
        };

    }


    void ShowGiftGoods(int subIndex)
    {

        List<Shop> getList = this.GetSubIndexSellList(ShopType.Gift, subIndex);
        //显示在面板上
        int count = getList.Count;
        for (int i = 0; i < count; i++)
        {
            CreateGiftGood(i, getList[i]);
        }
        //其他都设置成隐藏
        for (int i = count; i < uiShopItemList.Count; i++)
        {
            uiShopItemList[i].gameObject.SetActive(false);
        }
        // Resets and lays out the gift scroll view, which ShowGiftScroll made the visible one.
        uishop.giftScrollView.ResetPosition();
        uishop.gridGift.Reposition();
    }

    /// <summary>
    /// This and ShowGiftScroll keep exactly one of the two scroll views active.
    /// </summary>
    void ShowGridScroll()
    {
        uishop.giftScrollView.gameObject.SetActive(false);
        uishop.gridScrollView.gameObject.SetActive(true);
    }

    void ShowGiftScroll()
    {
        uishop.giftScrollView.gameObject.SetActive(true);
        uishop.gridScrollView.gameObject.SetActive(false);
    }
}
