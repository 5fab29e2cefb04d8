/*
 * Lists honor-shop packages in a reusable grid and buys one on click. SetShopItem fills one slot
 * per package from the query response and HonorShopDB, naming each slot with its package id. A buy
 * click reads that name back from the button's parent and sends the request. The buy response,
 * listened to only while the panel is enabled, either shows a shortage tip when no goods return or
 * updates the coin label and adds the first goods.
 */
using System.Collections.Generic;
using Net;
using rallario;
using UnityEngine;

public class UIHonorShop : UIBase {
    private UIButton btnClose;
    public UILabel myHonorNum;
    private UIGrid grid;
    private UITexture item;
    private List<UITexture> itemList;

    void Awake() {
        base.Awake();
        InitComp();
    }

    //初始化UI组件
    private void InitComp() {
        btnClose = UIHelper.SubComponentGet<UIButton>(transform, "btn_close");
        myHonorNum = UIHelper.SubComponentGet<UILabel>(transform, "money/Label");
        grid = UIHelper.SubComponentGet<UIGrid>(transform, "scroll/grid");
        item = UIHelper.SubComponentGet<UITexture>(transform, "scroll/grid/item");
        // The template is the first slot, so its buy button is wired here; slots added later are
        // wired when they are created.
        UIHelper.AddClickCallbackSelf(item.transform.Find("btn_buy"), BuyGoods);
        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseUI);
        itemList = new List<UITexture>();
        itemList.Add(item);
    }

    //关闭面板Call
    private void CloseUI(GameObject go) {
        this.gameObject.SetActive(false);
    }

    //设置Item
    public void SetShopItem(CSQueryShopRes info) {
        List<PackgeInfo> packgeIDs = info.packge_list;
        // Slots only grow. For example, 3 slots and 5 packages clone 2 more, and a later 2-package
        // list hides the last 3.
        if (itemList.Count != packgeIDs.Count) {
            for (int i = itemList.Count; i < packgeIDs.Count; i++) {
                UITexture ut = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<UITexture>();
                UIHelper.AddClickCallbackSelf(ut.transform.Find("btn_buy"), BuyGoods);
                itemList.Add(ut);
            }
        }
        for (int i = 0; i < packgeIDs.Count; i++) {
            itemList[i].gameObject.SetActive(true);
            HonorShop hs = DataCenter.Instance.HonorShopDB[packgeIDs[i].id];
            // goodsType 1 passes true as the icon's last SetTexture argument; every other type
            // passes false.
            if (hs.goodsType == 1) {
                UIHelper.SetTexture(itemList[i].transform.Find("icon").GetComponent<UITexture>(), hs.pic, true);
            }
            else {
                UIHelper.SetTexture(itemList[i].transform.Find("icon").GetComponent<UITexture>(), hs.pic, false);
            }
            UIHelper.SetTexture(itemList[i], hs.objectFrame, false);
            itemList[i].transform.Find("price").GetComponent<UILabel>().text = packgeIDs[i].price.ToString();
            itemList[i].transform.Find("name").GetComponent<UILabel>().text = hs.name + "*" + packgeIDs[i].goods_num;
            // BuyGoods parses this name as the package id, so it must stay an integer string.
            itemList[i].name = packgeIDs[i].id.ToString();
        }
        for (int i = packgeIDs.Count; i < itemList.Count; i++) {
            itemList[i].gameObject.SetActive(false);
        }
    }

    //购买礼包回调
    private void BuyCallBack(Message msg) {
        if (msg != null) {
            CSBuyGoodsRes res = msg.Body<CSBuyGoodsRes>();
            // An empty goods list is treated as too few honor coins: the tip shows and the label
            // and goods stay unchanged.
            if (res.goods_info_list.Count == 0) {
                TipMgr.Instance.setTipInfo("荣誉币不足");
                return;
            }
            //添加物资
            DataStatistics.changeType = ChangeType.HonoShop;
            myHonorNum.text = ConstStringTable.GetNumIntern(res.remaining_honor_num);
            // The first returned entry is added as a single goods item.
            GoodsFactory.GoodsStandard item = new GoodsFactory.GoodsStandard();
            item.GoodsID = res.goods_info_list[0].goods_id;
            item.GoodsType = (GoodsFactory.Types)res.goods_info_list[0].goods_type;
            item.Number = res.goods_info_list[0].goods_num;
            GoodsFactory.AddGoods(item);
            TipMgr.Instance.setTipInfo("购买成功");
        }
        else {
            TipMgr.Instance.setTipInfo("服务器异常");
        }
    }

    //购买礼包Call
    private void BuyGoods(GameObject go) {
        // The button's parent is the slot, which SetShopItem named with the package id.
        int id = int.Parse(go.transform.parent.name);
        CSBuyGoodsReq req = new CSBuyGoodsReq();
        req.packge_id = id;
        HttpHelper.HH.SendMsg(CSCmdType.CS_BUY_GOODS_REQ, req, true);
    }

    //刷新我的荣誉币数量
    private void SetPlayerHonor(Message msg) {
        if (msg != null) {
            CSGetPlayerDataRes res = msg.Body<CSGetPlayerDataRes>();
            if (res.data_list.Count == 0) {
                myHonorNum.text = "0";
                return;
            }
            myHonorNum.text = res.data_list[0].DataNum.ToString();
        }
    }

    void OnEnable() {
        HttpHelper.HH.AddListener(CSCmdType.CS_BUY_GOODS_RES, BuyCallBack);
    }
    void OnDisable() {
        HttpHelper.HH.RemoveListener(CSCmdType.CS_BUY_GOODS_RES, BuyCallBack);
    }
}
