/*
 * Displays one exchange reward row: the award, its cost items, a stock label and one of three
 * buttons chosen by the state passed to RefreshUI. The claim button passes the row itself to
 * onClickBtnCanGet, and the owner then reads mData, which RefreshUI sets to the exchange entry
 * being shown. Cost entries use the same pool pattern as the window's grids, with the template
 * cost item as slot 0.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;

public class UICollectTaskItem : MonoBehaviour
{
    public delegate void ClickCallBack(object data);

    /// <summary>
    /// Set by the owning mode on every refresh; while it is null, the claim button does nothing.
    /// </summary>
    public ClickCallBack onClickBtnCanGet;
    public GameObject cacheGo;
    public object mData;
    private Transform cacheTr;
    private UIAwardItem awardItem;
    private UIGrid costGrid;
    private UICollectCostItem costItemPrefab;

    private UILabel lblHave;

    public GameObject btnCanGet;
    public GameObject btnNoGet;
    public GameObject btnGot;

    List<UICollectCostItem> allCostItemList = new List<UICollectCostItem>();

    void Awake()
    {
        cacheGo = gameObject;
        cacheTr = transform;
        awardItem = cacheTr.Find("awardItem").GetComponent<UIAwardItem>();
        costGrid = cacheTr.Find("costGrid").GetComponent<UIGrid>();
        lblHave = cacheTr.Find("lblHave").GetComponent<UILabel>();
        costItemPrefab = cacheTr.Find("costGrid/costItem").GetComponent<UICollectCostItem>();
        btnCanGet = cacheTr.Find("btnCanGet").gameObject;
        btnNoGet = cacheTr.Find("btnNoGet").gameObject;
        btnGot = cacheTr.Find("btnGot").gameObject;
        allCostItemList.Add(costItemPrefab);
        UIEventListener.Get(btnCanGet).onClick += OnBtnCanGet;
        UIEventListener.Get(btnNoGet).onClick += OnBtnNoGet;
    }

    void OnBtnNoGet(GameObject go)
    {
        TipMgr.Instance.setTipInfo("活动道具不足");
    }

    void OnBtnCanGet(GameObject go)
    {
        if (onClickBtnCanGet != null)
        {
            onClickBtnCanGet(this);
        }
    }

    public void Close()
    {
        // Clears the list and unsubscribes the claim handler; the cost item GameObjects are not
        // destroyed here.
        allCostItemList.Clear();
        UIEventListener.Get(btnCanGet).onClick -= OnBtnCanGet;
    }

    public void RefreshUI(CollectActiveInfo.ExchangeInfo exchangeData, int btnState, int resNum, int totalNum)
    {
        mData = exchangeData;
        GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
        // The same GoodsStandard is overwritten on each pass, so the award shown uses the last
        // goods_list entry; an empty list leaves it as freshly created.
        for (int i = 0; i < exchangeData.goods_list.Count; i++)
        {
            good.GoodsID = exchangeData.goods_list[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)(exchangeData.goods_list[i].goods_type);
            good.Number = exchangeData.goods_list[i].goods_num;
        }
        awardItem.UpdateItem(good, 128, 64);
        // Only the button matching btnState is shown; a value that matches none of the three hides
        // all of them.
        btnNoGet.SetActive(btnState == (int)GetState.BtnNomal);
        btnCanGet.SetActive(btnState == (int)GetState.BtnCanGet);
        btnGot.SetActive(btnState == (int)GetState.BtnGot);
        // A total of zero or less is shown as ample stock; otherwise rest over total is shown,
        // e.g. 3 of 10 reads 剩余库存:(3/10).
        if (totalNum <= 0)
        {
            lblHave.text = "库存充足";
        }
        else
        {
            lblHave.text = string.Format("剩余库存:({0}/{1})", resNum, totalNum);
        }
        ShowCostItems(exchangeData);
    }

    public void ShowCostItems(CollectActiveInfo.ExchangeInfo exchangeData)
    {
        int newCount = exchangeData.cost_element_list.Count;
        int curCount = allCostItemList.Count;
        int openCount = (newCount - curCount) <= 0 ? 0 : newCount - curCount;
        for (int i = 0; i < openCount; i++)
        {
            GameObject go = NGUITools.AddChild(costGrid.gameObject, costItemPrefab.cacheGo);
            UICollectCostItem item = go.GetComponent<UICollectCostItem>();
            if (item != null)
            {
                allCostItemList.Add(item);
            }
        }
        for (int i = allCostItemList.Count - 1; i >= newCount; i--)
        {
            allCostItemList[i].cacheGo.SetActive(false);
        }
        for (int i = 0; i < newCount; i++)
        {
            allCostItemList[i].cacheGo.SetActive(true);
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            good.GoodsID = exchangeData.cost_element_list[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)exchangeData.cost_element_list[i].goods_type;
            good.Number = exchangeData.cost_element_list[i].goods_num;
            // The label receives the cost amount as text, so each cost shows its icon and the
            // required count.
            allCostItemList[i].RefreshUI(GoodsFactory.GetIconName(good), good.Number.ToString());
        }
        costGrid.Reposition();
    }
}
