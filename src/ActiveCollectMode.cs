/*
 * Drives the collect-activity window: it loads the window once, fills two pooled grids
 * (collectable items and exchange rewards) from the activity response, and runs the exchange flow
 * when a reward's claim button is pressed. Show stores the response and then either reuses the
 * window or loads it, with OnLoadCollectInfo finishing setup and calling RefreshUI. GetAward picks
 * one of two request paths, and both end in GetOver, which applies goods locally, saves the
 * claimed state and redraws. activeData, curExchangeData and addGoodsArray are shared between
 * these steps, so a claim relies on Show having run and on GetAward having set curExchangeData
 * first. UICollectCostItem draws one cost or goods entry as an icon and a label.
 */
using UnityEngine;
using System.Collections.Generic;
using rallario;

public class ActiveCollectMode : IActiveMode
{
    /// <summary>
    /// Stays set between Hide and Show so the window and its pooled rows are reused; Close nulls
    /// it, so the next Show loads the prefab again.
    /// </summary>
    private UICollectInfo collectWindow;
    /// <summary>
    /// Pool of exchange rows: slot 0 is the template row already inside the prefab, extra rows are
    /// cloned from it and are hidden rather than removed when unused.
    /// </summary>
    private List<UICollectTaskItem> allTaskItemList;
    private List<UICollectItem> allItem;
    private OperateCenter operateCenter;
    /// <summary>
    /// Response passed to the last Show; GetAward, OnClickCommit, UploadPhone and GetOver read the
    /// active type, id and state from it.
    /// </summary>
    private CSGetActiveInfoRes activeData;
    /// <summary>
    /// Set by GetAward and read later by OnClickCommit and GetOver, so it must still describe the
    /// clicked reward when the server replies.
    /// </summary>
    private CollectActiveInfo.ExchangeInfo curExchangeData;
    /// <summary>
    /// Goods granted by the last successful exchange reply, filled by RecordAddGoods and applied by
    /// GetOver; reset to an empty array after each grant and on every refresh.
    /// </summary>
    private GoodsFactory.GoodsStandard[] addGoodsArray;
    //保存当前领取的Task奖品
    private UICollectTaskItem curSelectTaskitem;
    //当前兑换可用次数
    private int resNum;
    //总共的兑换次数
    private int totalNum;

    /// <summary>
    /// Kept from the phone dialog until UploadPhone sends them after the exchange has succeeded.
    /// </summary>
    private string strPhoneNumber;
    private string strAddress;
    public ActiveCollectMode() { }

    public void Close()
    {
        // Each row is closed before the list is dropped, which unsubscribes its claim button
        // handler.
        for (int k = 0; allTaskItemList != null && k < allTaskItemList.Count; k++)
        {
            allTaskItemList[k].Close();
        }
        if (allTaskItemList != null) allTaskItemList.Clear();
        allTaskItemList = null;
        if (allItem != null) allItem.Clear();
        allItem = null;
        operateCenter = null;

        if (collectWindow != null)
        {
            // These removals mirror the subscriptions made in OnLoadCollectInfo; they sit inside
            // the null check because those subscriptions only exist once the window has loaded.
            PieceMgr.OnTurnCall -= CloseActive;
            UIEventListener.Get(collectWindow.btnRule).onClick -= ShowRule;
            collectWindow.Close(20f);
            collectWindow = null;
        }
    }

    public void Hide()
    {
        // Clears the per-show data but keeps the window and pools, so the next Show takes the
        // reuse branch; collectWindow must already be loaded when this is called.
        collectWindow.gameObject.SetActive(false);
        activeData = null;
        curExchangeData = null;
        curSelectTaskitem = null;
        addGoodsArray = null;
    }

    public void Show(CSGetActiveInfoRes activeData)
    {
        // Stored before branching so OnLoadCollectInfo, which runs later when the prefab finishes
        // loading, can refresh from it.
        this.activeData = activeData;
        if (collectWindow != null)
        {
            collectWindow.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else
        {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveCollectInfo", OnLoadCollectInfo);
        }
    }

    void OnLoadCollectInfo(UIBase obj)
    {
        collectWindow = obj as UICollectInfo;
        allItem = new List<UICollectItem>();
        // The template instances inside the prefab become the first pooled entries, so neither
        // pool starts empty.
        allItem.Add(collectWindow.collectItemPrefab);
        allTaskItemList = new List<UICollectTaskItem>();
        allTaskItemList.Add(collectWindow.collectTaskItemPrefab);
        operateCenter = OperateCenter.Instance;

        PieceMgr.OnTurnCall += CloseActive;
        UIEventListener.Get(collectWindow.btnRule).onClick += ShowRule;
        RefreshUI(activeData);
    }

    void ShowRule(GameObject go)
    {
        UIRuleMgr.Instance.LoadUI("活动规则", OperateCenter.Instance.GetDuringActive(EnmActiveType.EnmActiveCollect).rule);
    }
    void CloseActive()
    {
        UIActiveMgr.Instance.CloseSelf();
    }

    public void RefreshUI(CSGetActiveInfoRes res)
    {
        CSGetActiveCenterRes.ActiveInfo activeInfo = operateCenter.GetDuringActive(EnmActiveType.EnmActiveCollect);
        if (null != activeInfo)
        {
            System.Text.StringBuilder time = LuaInterface.StringBuilderCache.Acquire(256);
            // D2 pads each part to two digits, so 3 days and 7 hours reads 03天07时; both parts are
            // computed from the same span, end_timestamp minus curTimeStamp.
            time.Append("活动剩余时间: ").Append(UnGfx.ConvertToDay(activeInfo.end_timestamp - operateCenter.curTimeStamp).ToString("D2"))
                .Append("天").Append(UnGfx.ConvertToHours(activeInfo.end_timestamp - operateCenter.curTimeStamp).ToString("D2")).Append("时");
            collectWindow.lblTime.text = LuaInterface.StringBuilderCache.GetStringAndRelease(time);
        }
        else
        {
            collectWindow.lblTime.text = string.Empty;
        }

        //重置
        addGoodsArray = new GoodsFactory.GoodsStandard[0];
        // Collectable items come from OperateCenter, keyed by the active type in the response,
        // while the exchange rows come from the response itself.
        ShowCollectItems(OperateCenter.Instance.GetCollectNetItem((EnmActiveType)res.active_type));
        ShowExchangeItems(res);
    }
    /// <summary>
    /// 显示可以收集的网络道具
    /// </summary>
    /// <param name="collectItems"></param>
    void ShowCollectItems(List<CSGetActiveCenterRes.CollectElementInfo> collectItems)
    {
        int newCount = collectItems.Count;
        int curCount = allItem.Count;
        // Only the shortfall is cloned: a pool of 2 with 5 items needed clones 3, while a pool of
        // 7 with 5 needed clones none.
        int openCount = (newCount - curCount) <= 0 ? 0 : newCount - curCount;
        for (int i = 0; i < openCount; i++)
        {
            GameObject go = NGUITools.AddChild(collectWindow.collectGrid.gameObject, collectWindow.collectItemPrefab.cacheGo);
            UICollectItem item = go.GetComponent<UICollectItem>();
            if (item != null)
            {
                allItem.Add(item);
            }
        }
        // Rows left over from an earlier, longer list are hidden, not destroyed; with 7 pooled and
        // 5 needed, indices 6 and 5 are hidden.
        for (int i = allItem.Count - 1; i >= newCount; i--)
        {
            allItem[i].cacheGo.SetActive(false);
        }
        for (int i = 0; i < newCount; i++)
        {
            allItem[i].cacheGo.SetActive(true);
            allItem[i].RefershUI(collectItems[i].id);
        }
        // Re-lays out the grid after rows were shown or hidden above.
        collectWindow.collectGrid.Reposition();
    }
    /// <summary>
    /// 显示兑换物品
    /// </summary>
    /// <param name="res"></param>
    void ShowExchangeItems(CSGetActiveInfoRes res)
    {
        int newCount = res.colle_active_info.exchange_info.Count;
        int curCount = allTaskItemList.Count;
        int openCount = (newCount - curCount) <= 0 ? 0 : newCount - curCount;
        for (int i = 0; i < openCount; i++)
        {
            GameObject go = NGUITools.AddChild(collectWindow.collectTaskGrid.gameObject, collectWindow.collectTaskItemPrefab.cacheGo);
            UICollectTaskItem item = go.GetComponent<UICollectTaskItem>();
            if (item != null)
            {
                allTaskItemList.Add(item);
            }
        }
        for (int i = allTaskItemList.Count - 1; i >= newCount; i--)
        {
            allTaskItemList[i].cacheGo.SetActive(false);
        }
        for (int i = 0; i < newCount; i++)
        {
            int collecActiveID = res.colle_active_info.active_id;
            int rewardID = res.colle_active_info.exchange_info[i].id;

            // The button state comes from the locally saved mission state for this activity and
            // reward id, not from the server's stock counts.
            int state = (int )operateCenter.GetActiveInfoSaveMissionState(collecActiveID, rewardID);
            allTaskItemList[i].cacheGo.SetActive(true);
            allTaskItemList[i].RefreshUI(res.colle_active_info.exchange_info[i], state, res.colle_active_info.exchange_info[i].rest_exchange_num , res.colle_active_info.exchange_info[i].total_exchange_num);
            // Assigned rather than added on each refresh, so a reused row holds exactly one
            // handler.
            allTaskItemList[i].onClickBtnCanGet = GetAward;
        }
        collectWindow.collectTaskGrid.Reposition();
    }

    /// <summary>
    /// 点击该条目发生兑换
    /// </summary>
    /// <param name="data"></param>
    void GetAward(object data)
    {
        curSelectTaskitem = data as UICollectTaskItem;
        if (curSelectTaskitem != null)
        {
            curExchangeData = curSelectTaskitem.mData as CollectActiveInfo.ExchangeInfo;
            if (curExchangeData != null)
            {
                // A total of zero or less means no stock limit and the claim goes ahead; otherwise
                // some stock must remain. For example, total 0 and rest 0 passes, but total 5 and
                // rest 0 shows the out-of-stock tip.
                if (curExchangeData.total_exchange_num <= 0 || curExchangeData.rest_exchange_num > 0)
                {
                    // Rewards with any goods_type 10 entry open the phone dialog first; its commit
                    // callback sends the exchange, and the contact details are uploaded after the
                    // reply.
                    bool have = CheckGoodsInfoHaveTrueItem(curExchangeData.goods_list);
                    if (have)
                    {
                        UIActiveMgr.Instance.UploadPhone("领取奖励", OnClickCommit, null);
                    }
                    else
                    {
                        // The listener is registered before sending so the reply has a handler,
                        // and the handler removes itself after one reply.
                        Net.HttpHelper.HH.AddListener(CSCmdType.CS_EXCHANGE_AWARD_RES, NoHaveTrueItemExchange);
                        CSExchangeAwardReq req = new CSExchangeAwardReq();
                        req.active_type = activeData.active_type;
                        req.active_id = activeData.colle_active_info.active_id;
                        req.reward_id = curExchangeData.id;
                        for (int i = 0; i < curExchangeData.cost_element_list.Count; i++)
                        {
                            GoodsInfo goods = new GoodsInfo();
                            goods.goods_id = curExchangeData.cost_element_list[i].goods_id;
                            goods.goods_type = curExchangeData.cost_element_list[i].goods_type;
                            // Each cost entry reports how much of that item the player currently
                            // owns, not the configured cost amount.
                            goods.goods_num = ItemMgr.Instance.GetItemNum(curExchangeData.cost_element_list[i].goods_id);
                            req.owned_goods_list.Add(goods);
                        }
                        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_EXCHANGE_AWARD_REQ, req, true);
                    }
                }
                else
                {
                    TipMgr.Instance.setTipInfo("奖品已经被人抢光了");
                }
            }
        }
    }

    void OnClickCommit(string phoneNumber, string addr)
    {
        strPhoneNumber = phoneNumber;
        strAddress = addr;

        // Same request as the direct path in GetAward, but the reply goes to HaveTrueItemExchange,
        // which uploads the contact details before anything is granted.
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_EXCHANGE_AWARD_RES, HaveTrueItemExchange);
        CSExchangeAwardReq req = new CSExchangeAwardReq();
        req.active_type = activeData.active_type;
        req.active_id = activeData.colle_active_info.active_id;
        req.reward_id = curExchangeData.id;
        for (int i = 0; i < curExchangeData.cost_element_list.Count; i++)
        {
            GoodsInfo goods = new GoodsInfo();
            goods.goods_id = curExchangeData.cost_element_list[i].goods_id;
            goods.goods_type = curExchangeData.cost_element_list[i].goods_type;
            goods.goods_num = ItemMgr.Instance.GetItemNum(curExchangeData.cost_element_list[i].goods_id);
            req.owned_goods_list.Add(goods);
        }
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_EXCHANGE_AWARD_REQ, req, true);
    }

    //可以直接发送，取到兑换
    void HaveTrueItemExchange(Net.Message msg)
    {
        if (msg != null)
        {
            CSExchangeAwardRes res = msg.Body<CSExchangeAwardRes>();
            if (res != null && res.RetCode == 0)
            {
                // Remaining and total stock from the reply are kept so that GetOver can show them
                // on the clicked row.
                resNum = res.rest_exchange_num;
                totalNum = res.total_exchange_num;
                this.RecordAddGoods(res.exchange_goods_list);
                // Goods are recorded now but only granted in GetOver, once the phone upload has
                // also succeeded.
                UploadPhone(res.exchange_goods_list);
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        // Removed on every reply, success or failure, so a later claim registers a fresh listener.
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_EXCHANGE_AWARD_RES, HaveTrueItemExchange);
    }

    void UploadPhone(List<GoodsInfo> curNetGoodsList)
    {
        Net.HttpHelper.HH.AddListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
        CSUploadUserPhoneReq req = new CSUploadUserPhoneReq();
        req.phone_num = strPhoneNumber;
        req.address = strAddress;
        req.active_type = activeData.active_type;
        req.active_id = activeData.colle_active_info.active_id;
        req.consumer_info = CurrencyMgr.Instance.TotalCostRMB.ToString();
        System.Text.StringBuilder reward_info = new System.Text.StringBuilder();
        // reward_info is built as name*count_ for each granted entry: two entries give A*1_B*2_,
        // with a trailing underscore and the count cast to int.
        for (int i = 0; i < curNetGoodsList.Count; i++)
        {
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            good.GoodsID = curNetGoodsList[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)curNetGoodsList[i].goods_type;
            good.Number = curNetGoodsList[i].goods_num;
            reward_info.Append(GoodsFactory.GetGoodsName(good));
            reward_info.Append("*");
            reward_info.Append((int)good.Number);
            reward_info.Append("_");
        }
        req.reward_info = reward_info.ToString();
        Net.HttpHelper.HH.SendMsg(CSCmdType.CS_UPLOAD_USER_PHONE_REQ, req, true);
    }

    void OnUploadPhoneCallback(Net.Message msg)
    {
        if (null != msg)
        {
            CSUploadUserPhoneRes res = msg.Body<CSUploadUserPhoneRes>();
            if (null != res)
            {
                if (res.RetCode == 0)
                {
                    GetOver();
                }
                else
                {
                    TipMgr.Instance.SetNetTipInfo(res.RetCode);
                }
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_UPLOAD_USER_PHONE_RES, OnUploadPhoneCallback);
    }

    //可以直接发送，取到兑换
    void NoHaveTrueItemExchange(Net.Message msg)
    {
        if (msg != null)
        {
            CSExchangeAwardRes res = msg.Body<CSExchangeAwardRes>();
            if (res != null && res.RetCode == 0)
            {
                resNum = res.rest_exchange_num;
                totalNum = res.total_exchange_num;
                this.RecordAddGoods(res.exchange_goods_list);

                // Without contact details, the grant follows directly from the exchange reply.
                GetOver();
            }
            else if (res != null)
            {
                TipMgr.Instance.SetNetTipInfo(res.RetCode);
            }
        }
        Net.HttpHelper.HH.RemoveListener(CSCmdType.CS_EXCHANGE_AWARD_RES, NoHaveTrueItemExchange);
    }

    //查看是否拥有物理奖励
    bool CheckGoodsInfoHaveTrueItem(List<GoodsInfo> list)
    {
        bool haveItem = false;
        // The flag becomes true at the first entry with goods_type 10 and later entries cannot
        // reset it; an empty list returns false.
        for (int i = 0; i < list.Count; i++)
        {
            if (!haveItem)
            {
                haveItem = (list[i].goods_type == 10);
            }
        }
        return haveItem;
    }

    void RecordAddGoods(List<GoodsInfo> list)
    {
        // Replaces rather than appends, so only the goods from the latest reply are pending.
        addGoodsArray = new GoodsFactory.GoodsStandard[list.Count];
        for (int i = 0; i < list.Count; i++)
        {
            addGoodsArray[i] = new GoodsFactory.GoodsStandard();
            addGoodsArray[i].GoodsID = list[i].goods_id;
            addGoodsArray[i].GoodsType = (GoodsFactory.Types)(list[i].goods_type);
            addGoodsArray[i].Number = list[i].goods_num;
        }
    }

    void GetOver()
    {
        //添加兑换得到的商品
        GoodsFactory.AddGoods(addGoodsArray);
        //扣除用于兑换的商品
        for (int i = 0; i < curExchangeData.cost_element_list.Count; i++)
        {
            // Each cost entry is deducted as an item-type goods, using its configured cost amount.
            GoodsFactory.CostGoods(GoodsFactory.Types.TFire_Item, curExchangeData.cost_element_list[i].goods_id, curExchangeData.cost_element_list[i].goods_num);
        }
        //保存领取信息
        operateCenter.SetActiveInfoSaveMissionState(activeData.colle_active_info.active_id, activeData.state, curExchangeData.id,
            StorageLevelRewardActionModel.MissionState.Got);
        //重置
        addGoodsArray = new GoodsFactory.GoodsStandard[0];
        TipMgr.Instance.setTipInfo("领取成功");
        // Persists the save data for activeData after the mission state above has been updated.
        operateCenter.SetSaveDataByActiveInfo(activeData);

        // The full refresh runs first, and then the clicked row is forced to the got state with
        // the reply's stock counts; in the reverse order the refresh would overwrite that row.
        RefreshUI(activeData);
        curSelectTaskitem.RefreshUI(curExchangeData, (int)GetState.BtnGot, resNum, totalNum);
    }

}

public class UICollectCostItem : MonoBehaviour
{
    public GameObject cacheGo;
    private Transform cacheTr;
    private UITexture txtIcon;
    private UILabel lblNum;

    void Awake()
    {
        cacheGo = gameObject;
        cacheTr = transform;
        txtIcon = cacheTr.Find("txtIcon").GetComponent<UITexture>();
        lblNum = cacheTr.Find("lblNum").GetComponent<UILabel>();
    }

    /// <summary>
    /// Sets the label to the text as given; ShowCostItems passes the cost amount here.
    /// </summary>
    public void RefreshUI(string icon, string name)
    {
        UIHelper.SetTexture(txtIcon, icon, false);
        lblNum.text = name;
    }

    public void RefreshUI(GoodsFactory.GoodsStandard good)
    {
        lblNum.text = GoodsFactory.GetGoodsName(good) + "*" + good.Number;
        // Icon size depends on the goods type: items whose ItemsDB entry has type 2 use 128x64,
        // gold and diamond use 55x55, guns use 160x80, and the other cases call the overload with
        // false.
        if (good.GoodsType == GoodsFactory.Types.TFire_Item)
        {
            if (DataCenter.Instance.ItemsDB[good.GoodsID].type == 2)
            {
                UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good), 128, 64);
            }
            else
            {
                UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good), false);
            }
        }
        else if (good.GoodsType == GoodsFactory.Types.TFire_Gold || good.GoodsType == GoodsFactory.Types.TFire_Diamond)
        {
            UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good), 55, 55);
        }
        else if (good.GoodsType == GoodsFactory.Types.TFire_Gun)
        {
            UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good), 160, 80);
        }
        else
        {
            UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good), false);
        }
    }
}
