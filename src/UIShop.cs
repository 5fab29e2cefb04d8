/*
 * Holds references to the shop prefab's category toggles, grids, scroll views and template
 * objects, and creates list entries by cloning those templates under their grids. Awake fills
 * every reference by path, replacing any value set in the inspector.
 */
using UnityEngine;

public class UIShop : UIBase
{
    public UITop uiTop;
    public UIToggle tr_btnRole;
    public UIToggle tr_btnWeapon;
    public UIToggle tr_btnItem;
    public UIToggle tr_btnGold;
    public UIToggle tr_btnDiamond;
    public UIToggle tr_btnGift;

    public UIGrid gridSubType;
    public UIGrid gridDown;
    public UIScrollView gridScrollView;
    public Transform btnSubTypeItem;
    public Transform itemToggle;

    public UIScrollView giftScrollView;
    public UIGrid gridGift;
    public GameObject giftItemPrefab;

    void InitComp()
    {
        gridSubType = transform.Find("grid").GetComponent<UIGrid>();
        gridDown = transform.Find("right_tab/scroll/Grid").GetComponent<UIGrid>();
        gridScrollView = transform.Find("right_tab/scroll").GetComponent<UIScrollView>();
        btnSubTypeItem = transform.Find("grid/item");
        itemToggle = transform.Find("right_tab/scroll/Grid/weaponItem");

        tr_btnRole = transform.Find("left_tool/btn_role").GetComponent<UIToggle>();
        tr_btnWeapon = transform.Find("left_tool/btn_weapon").GetComponent<UIToggle>();
        tr_btnItem = transform.Find("left_tool/btn_item").GetComponent<UIToggle>();
        tr_btnGold = transform.Find("left_tool/btn_gold").GetComponent<UIToggle>();
        tr_btnDiamond = transform.Find("left_tool/btn_diamond").GetComponent<UIToggle>();
        tr_btnGift = transform.Find("left_tool/btn_gift").GetComponent<UIToggle>();
        giftScrollView = transform.Find("right_tab/giftScroll").GetComponent<UIScrollView>();
        gridGift = transform.Find("right_tab/giftScroll/Grid").GetComponent<UIGrid>();
        giftItemPrefab = transform.Find("right_tab/giftScroll/Grid/giftItem").gameObject;
    }

    void Awake()
    {
        base.Awake();
        InitComp();
    }

    public UIShopItem CreateShopItem(Shop ShopData, bool canBuy, bool havePrice)
    {
        // NGUITools.AddChild clones the template under the grid. The clone is activated before
        // UpdateItem so it shows even if the template is inactive.
        GameObject item = NGUITools.AddChild(gridDown.gameObject, itemToggle.gameObject);
        item.SetActive(true);
        UIShopItem mItem = item.GetComponent<UIShopItem>();
        mItem.UpdateItem(ShopData, canBuy, havePrice);
        return mItem;
    }

    /// <summary>
    /// Same as CreateShopItem, but the clone goes under the gift grid from the gift template.
    /// </summary>
    public UIShopItem CreateGiftItem(Shop ShopData, bool canBuy, bool havePrice)
    {
        GameObject item = NGUITools.AddChild(gridGift.gameObject, giftItemPrefab);
        item.SetActive(true);
        UIShopItem mItem = item.GetComponent<UIShopItem>();
        mItem.UpdateItem(ShopData, canBuy, havePrice);
        return mItem;
    }

    /// <summary>
    /// The index is not used, and the clone is not activated here; UIShopMgr.CreateSubItems
    /// activates and names it.
    /// </summary>
    public UISubtypeItem CreateSubItem(int index)
    {
        GameObject item = NGUITools.AddChild(gridSubType.gameObject, btnSubTypeItem.gameObject);
        UISubtypeItem mItem = item.GetComponent<UISubtypeItem>();
        return mItem;
    }


}
