/*
 * Opens the package popup once per showing. LoadUI stores the title, description, goods and active
 * type, and the popup is filled when its prefab loads. UIPackage reads packageGoods and activeType
 * back from this singleton when the player opens the package, so they stay as LoadUI set them
 * until the next accepted LoadUI call. Close frees the slot so another package can be loaded.
 */
using System.Collections.Generic;
using UnityEngine;


public class UIPackageMgr
{
    private static UIPackageMgr instance;
    private UIPackage package;
    private bool isExist = false;

    private string awardName;
    private string awardDes;
    public List<rallario.GoodsInfo> packageGoods = new List<rallario.GoodsInfo>();
    private List<GameObject> packageItems = new List<GameObject>();

    public UIPackageMgr()
    {

    }

    public static UIPackageMgr Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new UIPackageMgr();
            }
            return instance;
        }
    }

    /// <summary>
    /// 活动类型
    /// </summary>
    public int activeType { get; private set; }

    public void LoadUI(string name, string description, List<rallario.GoodsInfo> goodsList, int aType)
    {
        // Calls made while a popup is loading or open are ignored, along with their goods and
        // type.
        if (isExist)
        {
            return;
        }
        isExist = true;
        // The caller's list is kept by reference, not copied.
        packageGoods = goodsList;
        awardName = name;
        awardDes = description;
        activeType = aType;
        UIManager.Instance.LoadUI("UI/Prefab/Package", OnLoadPackage);
    }

    private void OnLoadPackage(UIBase obj)
    {
        package = obj as UIPackage;
        // Labels and items are filled only here, once the prefab instance exists.
        UpdateUIItems();
    }

    public void Close()
    {
        if (package != null)
        {
            package.Close(20f);
            // The list is emptied so the next load starts again from the new prefab's template.
            packageItems.Clear();
            package = null;
        }
        isExist = false;
    }

    private void UpdateUIItems()
    {
        package.lblTitle.text = awardName;
        package.lblDescribe.text = awardDes;
        // The template item always fills slot 0, so only Count - 1 clones are made. For example, 3
        // goods give the template plus 2 clones.
        packageItems.Add(package.itemAward);

        if (packageGoods != null)
        {
            //创建多余的物品
            for (int i = 0; i < packageGoods.Count - 1; i++)
            {
                GameObject item = NGUITools.AddChild(package.grid.gameObject, package.itemAward);
                packageItems.Add(item);
            }
            //更新信息
            for (int i = 0; i < packageItems.Count && i < packageGoods.Count; i++)
            {
                // The loop is bounded by both counts, so an empty goods list leaves the template
                // as it is.
                GoodsFactory.GoodsStandard standard = new GoodsFactory.GoodsStandard();
                standard.GoodsID = packageGoods[i].goods_id;
                standard.GoodsType = (GoodsFactory.Types)packageGoods[i].goods_type;
                standard.Number = packageGoods[i].goods_num;

                packageItems[i].SetActive(true);
                packageItems[i].transform.Find("name").GetComponent<UILabel>().text = GoodsFactory.GetGoodsName(standard) + "*" + standard.Number;
                //根据物品类型来调用不同获取图片的接口，这里道具类物品特殊处理
                if (standard.GoodsType == GoodsFactory.Types.TFire_Item && DataCenter.Instance.ItemsDB[standard.GoodsID].type == 2)
                {
                    // Items whose ItemsDB type is 2 get a fixed 150 by 75 texture size; all other
                    // goods use the overload that takes true.
                    UIHelper.SetTexture(packageItems[i].transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(standard), 150, 75);
                }
                else
                    UIHelper.SetTexture(packageItems[i].transform.Find("icon").GetComponent<UITexture>(), GoodsFactory.GetIconName(standard), true);
            }

            package.grid.Reposition();
        }
    }

}
