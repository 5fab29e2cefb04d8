/*
 * Shows the cumulative-recharge activity. Show picks the reward tiers from the server data and
 * either reactivates the window or loads the prefab, whose callback binds the purchase message and
 * rule button, pools the template row and reads the local reward-state store. RefreshUI writes the
 * remaining time and the recharge total, then RefreshScrollView fills one pooled row per tier and
 * sets each row's buttons from its stored state. Claiming goes through GetAward, which marks the
 * tier GET in local storage before granting goods, so a stored tier is granted once.
 */
using System.Collections.Generic;
using UnityEngine;

public class ActiveRechargeMode : IActiveMode {
    private rallario.CSGetActiveInfoRes activeData;
    private UIRechargeInfo rechargeWindow;
    /// <summary>
    /// Tier list for the current data; replaced in Show and set to null by Close.
    /// </summary>
    private List<rallario.RechargeRewardInfo> rechargeList = new List<rallario.RechargeRewardInfo>();
    /// <summary>
    /// Row pool: the first entry is the window's template row added on load; later rows are clones
    /// that are hidden, not destroyed, when fewer tiers are shown.
    /// </summary>
    private List<UIRechargeItem> rechargeItemList = new List<UIRechargeItem>();
    private StorageActiveRewardModel rechargeModel;

    /// <summary>
    /// The pool is cleared and the tier list dropped even when no window was loaded; unbinding and
    /// closing happen only when one exists.
    /// </summary>
    public void Close() {
        rechargeItemList.Clear();
        rechargeList = null;
        if (rechargeWindow != null) {
            Messenger.RemoveListener<int, bool>("MSG_BUY_CALLBACK", RefreshRightUp);
            UIEventListener.Get(rechargeWindow.btnRule).onClick -= ShowRule;
            rechargeWindow.Close();
            rechargeWindow = null;
        }
    }

    public void Hide() {
        rechargeWindow.gameObject.SetActive(false);
        activeData = null;
    }

    public void RefreshUI(rallario.CSGetActiveInfoRes res) {
        var destTime = OperateCenter.Instance.GetDuringActive( rallario.EnmActiveType.EnmActiveTypeRecharge );
        if (destTime != null) {
            var sb = LuaInterface.StringBuilderCache.Acquire(256);
            sb.Append("活动剩余时间: ").Append(UnGfx.ConvertToDay(destTime.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2")).Append("天")
                .Append(UnGfx.ConvertToHours(destTime.end_timestamp - OperateCenter.Instance.curTimeStamp).ToString("D2")).Append("时");
            rechargeWindow.lblTime.text = LuaInterface.StringBuilderCache.GetStringAndRelease(sb);
        }
        else {
            rechargeWindow.lblTime.text = string.Empty;
        }

        if (activeData.recharge_info != null)
        {
            // The total is MoneyFlyCount for this activity id, truncated to int for display.
            rechargeWindow.lblCost.text = string.Format("累计充值：{0}元", (int) OperateCenter.Instance.MoneyFlyCount(activeData.recharge_info.active_id));
        }
        else
        {
            rechargeWindow.lblCost.text = "0";
        }
        RefreshScrollView();
    }

    public void Show(rallario.CSGetActiveInfoRes activeData) {
        this.activeData = activeData;
        // Without recharge_info the list is empty, so RefreshScrollView shows no rows and its loop
        // never reads recharge_info.
        if (activeData.recharge_info != null) {
            rechargeList = activeData.recharge_info.reward_list;
        }
        else {
            rechargeList = new List<rallario.RechargeRewardInfo>();
        }
        if (rechargeWindow != null) {
            rechargeWindow.gameObject.SetActive(true);
            RefreshUI(activeData);
        }
        else {
            UIManager.Instance.LoadUI("UI/Prefab/ActiveRechargeInfo", OnLoadRechargeInfo);
        }
    }

    private void OnLoadRechargeInfo(UIBase obj) {
        rechargeWindow = obj as UIRechargeInfo;
        Messenger.AddListener<int,bool>("MSG_BUY_CALLBACK",RefreshRightUp);
        UIEventListener.Get(rechargeWindow.btnRule).onClick += ShowRule;
        rechargeItemList.Add(rechargeWindow.item);
        rechargeModel = LocalStorageMgr.Instance.GetLocalData<StorageActiveRewardModel>( GoodsFactory.Types.TFire_ActiveRewardState );

        RefreshUI(activeData);
    }

    private void ShowRule(GameObject go) {
        UIRuleMgr.Instance.LoadUI("活动规则",OperateCenter.Instance.GetDuringActive(rallario.EnmActiveType.EnmActiveTypeRecharge).rule);
    }

    private void RefreshScrollView() {
        // Grows the pool by cloning the template into the grid. Example: a pool of 1 and 3 tiers
        // adds 2 clones; a later list of 2 tiers hides the third.
        for (int i = rechargeItemList.Count; i < rechargeList.Count; i++) {
            UIRechargeItem item = NGUITools.AddChild(rechargeWindow.grid.gameObject, rechargeWindow.item.gameObject).GetComponent<UIRechargeItem>();
            rechargeItemList.Add(item);
        }
        StorageActiveRewardData data = null;
        for (int i = 0; i < rechargeList.Count; i++) {
            rechargeItemList[i].gameObject.SetActive(true);
            rechargeItemList[i].Refresh(rechargeList[i].goods_list);
            rechargeItemList[i].lblTitle.text = "活动期间累计充值" + rechargeList[i].money + "元";
            rechargeItemList[i].money = rechargeList[i].money;
            // Stored state is keyed by activity id and tier amount.
            data = rechargeModel.GetLocalData(activeData.recharge_info.active_id, rechargeList[i].money);
            
            if (data != null) {
                rechargeItemList[i].btnGot.SetActive(data.State == (int)StorageActiveRewardModel.EnmState.GET);
                rechargeItemList[i].btnCanGet.SetActive(!(data.State == (int)StorageActiveRewardModel.EnmState.GET));
            }
            else {
                // On first sight of a tier, the code stores CAN_GET if the total reaches the
                // amount and CAN_NOT_GET otherwise; either way the claim button shows and GetAward
                // decides. Example: a total of 50 with tiers 30 and 100 stores CAN_GET and
                // CAN_NOT_GET.
                if (OperateCenter.Instance.MoneyFlyCount(activeData.recharge_info.active_id) >= rechargeList[i].money)
                {
                    rechargeModel.SetLocalData(activeData.recharge_info.active_id, rechargeList[i].money,
                        (int) StorageActiveRewardModel.EnmState.CAN_GET);
                }
                else {
                    rechargeModel.SetLocalData(activeData.recharge_info.active_id, rechargeList[i].money,
                        (int) StorageActiveRewardModel.EnmState.CAN_NOT_GET);
                }
                rechargeItemList[i].btnGot.SetActive(false);
                rechargeItemList[i].btnCanGet.SetActive(true);
            }

            // Claims from every row go to GetAward, which finds the tier by the row's money.
            rechargeItemList[i].ClickGetAward += GetAward;
        }

        for (int i = rechargeList.Count; i < rechargeItemList.Count; i++) {
            rechargeItemList[i].gameObject.SetActive(false);
        }
        rechargeWindow.scrollView.ResetPosition();
        rechargeWindow.grid.Reposition();
    }

    /// <summary>
    /// Promotes the tier to CAN_GET once the total reaches its amount, then stops with a tip if the
    /// record read at the start says CAN_NOT_GET. Otherwise the row shows as claimed, and only if
    /// the stored state is not yet GET is it set to GET, the row's goods added and the reward
    /// window shown, so a second click grants nothing. It expects a stored record for the tier,
    /// which RefreshScrollView creates.
    /// </summary>
    private void GetAward(UIRechargeItem obj) {
        var gotData = rechargeModel.GetLocalData(activeData.recharge_info.active_id, obj.money);
        if (OperateCenter.Instance.MoneyFlyCount(activeData.recharge_info.active_id) >= obj.money)
        {
            rechargeModel.SetLocalData(activeData.recharge_info.active_id, obj.money,
                (int) StorageActiveRewardModel.EnmState.CAN_GET);
        }
        if (gotData.State == (int) StorageActiveRewardModel.EnmState.CAN_NOT_GET)
        {
            TipMgr.Instance.setTipInfo("消费金额不足！");
            return;
        }
        obj.btnCanGet.SetActive(false);
        obj.btnGot.SetActive(true);
        var localData = rechargeModel.GetLocalData(activeData.recharge_info.active_id, obj.money);
        if (localData.State != (int) StorageActiveRewardModel.EnmState.GET)
        {
            rechargeModel.SetLocalData(activeData.recharge_info.active_id, obj.money,
                (int) StorageActiveRewardModel.EnmState.GET);
            GoodsFactory.AddGoods(obj.rewards);
            UIRewardMgr.Instance.LoadUIByReward(obj.rewards.ToArray(), null, false, string.Empty, UIRewardMgr.ShowState.Get);
        }
    }

    /// <summary>
    /// Handles MSG_BUY_CALLBACK: when the second argument is true and the window is active, the
    /// total label is rewritten.
    /// </summary>
    private void RefreshRightUp(int arg1, bool arg2)
    {
        if (arg2 && rechargeWindow.gameObject.activeSelf)
        {
            rechargeWindow.lblCost.text = string.Format("累计充值：{0}元", OperateCenter.Instance.MoneyFlyCount(activeData.recharge_info.active_id));
        }
    }
}
