/*
 * Fills one shop entry from a Shop record. UpdateItem first resets the price icons and the
 * not-for-sale panel. It then sets the name, textures, description and promotion badge, and
 * finally chooses between three states: the not-for-sale text, the buy/owned buttons with prices,
 * or a special icon that always shows the owned state. Prices come from two sources: the Shop
 * record's own price and the Goods record found through shopData.goodsId.
 */
using System;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;
using ProtoBuf;

public class UIShopItem : MonoBehaviour
{
    public UIToggle tglSelf;
    public UITexture txtSelf;
    public UITexture txtIcon;
    public UIButton btnBuy;
    public Transform btnHad;
    public Transform trDiscount;
    public Transform trDiamond;
    public GameObject objNum;
    public GameObject activity;

    public UILabel lblName;
    public UILabel lblDescribe;
    public UILabel lblnotSaleDes;
    public UISprite sprDiscountBg;
    public UISprite sprDiscountTitle;
    public UISprite redLine;

    public UILabel lblDiscountPrice;
    public UILabel lblDiamondPrice;
    public UILabel lblMaxComBat;
    public GameObject btn_NoSale;

    public Shop Data;

    /// <summary>
    /// Overwrites the public fields by looking up fixed child paths, so any values assigned to them
    /// in the editor are replaced.
    /// </summary>
    void Awake()
    {
        tglSelf = GetComponent<UIToggle>();
        txtSelf = GetComponent<UITexture>();
        btnBuy = transform.Find("btn_dress").GetComponent<UIButton>();
        btnHad = transform.Find("btn_undress");
        lblName = transform.Find("lbl_name").GetComponent<UILabel>();

        trDiscount = transform.Find("spr_discount");
        sprDiscountBg = transform.Find("spr_discount").GetComponent<UISprite>();
        sprDiscountTitle = transform.Find("spr_discount/spr_title").GetComponent<UISprite>();
        trDiamond = transform.Find("price");
        lblDiscountPrice = trDiscount.Find("lbl_num").GetComponent<UILabel>();
        lblDiamondPrice = trDiamond.Find("lbl_num").GetComponent<UILabel>();
        redLine = transform.Find("price/Sprite").GetComponent<UISprite>();

        txtIcon = transform.Find("spr_icon").GetComponent<UITexture>();
        lblMaxComBat = transform.Find("lblMaxComBat").GetComponent<UILabel>();

        objNum = transform.Find("lbl_num").gameObject;

        activity = transform.Find("activity").gameObject;

        lblDescribe = transform.Find("lblDescribe").GetComponent<UILabel>();

        btn_NoSale = transform.Find("btn_NoSale").gameObject;
        lblnotSaleDes = btn_NoSale.transform.Find("notSaleDes").GetComponent<UILabel>();
    }


    /// <summary>
    /// 刷新物品
    /// </summary>
    public void UpdateItem(Shop shopData, bool canBuy, bool havePrice)
    {
        Data = shopData;
        Goods goodData = null;
        // All three currency icons are hidden first, so exactly one can be switched back on below,
        // or none for an unknown unit.
        trDiamond.Find("spr_RMB").gameObject.SetActive(false);
        trDiamond.Find("spr_gold").gameObject.SetActive(false);
        trDiamond.Find("spr_diamond").gameObject.SetActive(false);

        btn_NoSale.SetActive(false);
        // Renames the object to the shop id.
        gameObject.name = shopData.id.ToString();

        lblName.text = shopData.name;
        ShowTexture(txtSelf, shopData.objectFrame);
        ShowTexture(txtIcon, shopData.pic);

        // Only a null description hides the label. An empty string still shows an empty label.
        if (shopData.describe == null)
        {
            lblDescribe.gameObject.SetActive(false);
        }
        else
        {
            lblDescribe.gameObject.SetActive(true);
            lblDescribe.text = shopData.describe;
        }

        //type_fav  1:最佳偏好展示    2:限时购展示    3：打折展示
        //num  打折比例
        switch (shopData.type_fav)
        {
            // type_fav 1 to 3 shows exactly one of the preference, time-limit and discount badges.
            // Any other value hides all three.
            case 1:
                activity.transform.Find("preference").gameObject.SetActive(true);
                activity.transform.Find("discount").gameObject.SetActive(false);
                activity.transform.Find("timelimit").gameObject.SetActive(false);
                break;
            case 2:
                activity.transform.Find("preference").gameObject.SetActive(false);
                activity.transform.Find("discount").gameObject.SetActive(false);
                activity.transform.Find("timelimit").gameObject.SetActive(true);
                break;
            case 3:
                activity.transform.Find("preference").gameObject.SetActive(false);
                activity.transform.Find("discount").gameObject.SetActive(true);
                activity.transform.Find("timelimit").gameObject.SetActive(false);
                // fav_num is written followed by the discount suffix character.
                activity.transform.Find("discount/Label").GetComponent<UILabel>().text = shopData.fav_num.ToString()+"折";
                break;
            default:
                activity.transform.Find("preference").gameObject.SetActive(false);
                activity.transform.Find("discount").gameObject.SetActive(false);
                activity.transform.Find("timelimit").gameObject.SetActive(false);
                break;
        }

        // Shop types 1 and 2 show the max-level combat power. Any other type clears the text.
        if (shopData.type == 2 || shopData.type == 1)
        {
            lblMaxComBat.text = "满级战力:" + shopData.maxFighting;
        }
        else   //代表商店里购买的是大概蛋的 不是枪械
        {
            lblMaxComBat.text = string.Empty;
        }

        // notsaleIcon equal to 1 skips all price logic and goes to the owned-only state at the
        // end.
        if (shopData.notsaleIcon != 1)      //表示没有挂特殊图标
        {
            if (shopData.notsale == 1)    //表示该死数据没有价格信息 只有提示语
            {
                btnBuy.gameObject.SetActive(false);
                btnHad.gameObject.SetActive(false);
                trDiscount.gameObject.SetActive(false);
                trDiamond.gameObject.SetActive(false);

                btn_NoSale.SetActive(true);
                lblnotSaleDes.text = shopData.notsaleText;

                // A gun (type 2) the player already owns shows the owned button instead of the
                // not-for-sale text.
                if (shopData.type == 2 && GunMgr.Instance.HaveGun(shopData.dataId))
                {
                    btn_NoSale.SetActive(false);
                    btnHad.gameObject.SetActive(true);
                }
            }
            else
            {
                // The buy and owned buttons are mutually exclusive and follow canBuy.
                btnBuy.gameObject.SetActive(canBuy);
                btnHad.gameObject.SetActive(!canBuy);

                goodData = DataCenter.Instance.GoodsDB[shopData.goodsId];

                // Buyable with havePrice: the discount panel shows the Goods price, and the price
                // panel shows the Shop price with the red line drawn over it. The currency icon
                // follows the Goods unit in both branches.
                if (goodData != null && canBuy != false && havePrice != false)     //Shop表中的Goods字段判断商店里有没有数据，有数据，然后判断Goods表中是否有数据
                {

                    trDiscount.gameObject.SetActive(true);
                    trDiamond.gameObject.SetActive(true);
                    sprDiscountBg.enabled = false;
                    sprDiscountTitle.enabled = false;
                    lblDiscountPrice.text = goodData.price.ToString();

                    // unit 8, 2 and 1 pick the spr_RMB, spr_gold and spr_diamond icons. Other
                    // units only log a message and leave every icon hidden.
                    if (goodData.unit == 8)
                        trDiamond.Find("spr_RMB").gameObject.SetActive(true);
                    else if (goodData.unit == 2)
                        trDiamond.Find("spr_gold").gameObject.SetActive(true);
                    else if (goodData.unit == 1)
                        trDiamond.Find("spr_diamond").gameObject.SetActive(true);
                    else
                        LuaInterface.Debugger.Log("Please enter the true kind of price!");

                    lblDiamondPrice.text = shopData.price.ToString();
                    redLine.gameObject.SetActive(true);
                }
                else if (goodData != null && canBuy != false && !havePrice)   //Shop表中的Goods字段判断商店里有没有数据，有数据，然后判断Goods表中是否有数据  --打折专用
                {

                    // Buyable without havePrice: only the Goods price is shown, with no discount
                    // panel and no red line.
                    trDiamond.gameObject.SetActive(true);
                    trDiscount.gameObject.SetActive(false);
                    redLine.gameObject.SetActive(false);

                    if (goodData.unit == 8)
                        trDiamond.Find("spr_RMB").gameObject.SetActive(true);
                    else if (goodData.unit == 2)
                        trDiamond.Find("spr_gold").gameObject.SetActive(true);
                    else if (goodData.unit == 1)
                        trDiamond.Find("spr_diamond").gameObject.SetActive(true);
                    else
                        LuaInterface.Debugger.Log("Please enter the true kind of price!");

                    lblDiamondPrice.text = goodData.price.ToString();
                }
                else
                {
                    // Reached when the Goods record is null or canBuy is false, and then no price
                    // is shown.
                    trDiscount.gameObject.SetActive(false);
                    trDiamond.gameObject.SetActive(false);
                }
            }
        }
        else
        {
            // With the special icon set, the entry always shows as owned, whatever canBuy says.
            btnBuy.gameObject.SetActive(false);
            btnHad.gameObject.SetActive(true);
            trDiscount.gameObject.SetActive(false);
            trDiamond.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Loads a texture into the given widget. Textures under 410 wide or 150 high keep their native
    /// size. Others, or a null texture, become 300x150.
    /// </summary>
    private void ShowTexture(UITexture ret, string name)
    {

        Action<Texture> func = txt =>
        {
            ret.mainTexture = txt;
            if (txt != null && (txt.width < 410 || txt.height < 150))
            {
                ret.MakePixelPerfect();
            }
            else 
            {
                ret.SetDimensions(300, 150);
            }
        };

        UIHelper.LoadTexture(name, func);
    }
}
