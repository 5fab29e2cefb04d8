/*
 * Renders one check-in day. Awake caches child widgets by name and sends clicks on the claim
 * button to onClickBtnCanGet, passing the view itself so the owner can read mData. RefreshUI
 * stores the day data, shows the day title and one reward icon, and turns on one of three buttons
 * for state 0 (not yet), 1 (claimable) or 2 (claimed).
 */
using UnityEngine;

public class UICheckinItem : MonoBehaviour
{
    public GameObject cacheGo;
    public object mData;
    public delegate void ClickCallBack(object data);
    public ClickCallBack onClickBtnCanGet;

    Transform cacheTr;
    UILabel lblTitle;
    UIAwardItem awardItem;

    public GameObject btnCanGet;
    public GameObject btnGot;
    public GameObject btnNoGet;

    void Awake()
    {
        cacheGo = gameObject;
        cacheTr = transform;
        lblTitle = cacheTr.Find("lblTitle").GetComponent<UILabel>();
        awardItem = cacheTr.Find("awardItem").GetComponent<UIAwardItem>();
        btnCanGet = cacheTr.Find("btnCanGet").gameObject;
        btnGot = cacheTr.Find("btnGot").gameObject;
        btnNoGet = cacheTr.Find("btnNoGet").gameObject;
        UIEventListener.Get(btnCanGet).onClick += GetAward;
    }

    void GetAward(GameObject go)
    {
        if (onClickBtnCanGet != null) onClickBtnCanGet(this);
    }

    public void RefreshUI(rallario.CheckinGoodsInfo data, int btnState)
    {
        mData = data;
        try
        {
            lblTitle.text = string.Format("第{0}天", data.days);
            GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
            // A single GoodsStandard is overwritten on each pass, so the icon shows the last
            // entry, and an empty list leaves it at default values.
            for (int i = 0; i < data.goods_info_list.Count; i++)
            {
                goods.GoodsID = data.goods_info_list[i].goods_id;
                goods.GoodsType = (GoodsFactory.Types) data.goods_info_list[i].goods_type;
                goods.Number = data.goods_info_list[i].goods_num;
            }
            awardItem.UpdateItem(goods, 128, 64);
            btnNoGet.SetActive(btnState == 0);
            btnCanGet.SetActive(btnState == 1);
            btnGot.SetActive(btnState == 2);
        }
        catch
        {
            // Any exception raised while drawing is logged with the day number rather than passed
            // to the caller.
            DataStatistics.StatistcsClientLog("active checkin award error: " + data.days);
        }
    }
}
