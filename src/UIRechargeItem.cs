/*
 * One recharge tier row. Refresh turns the server goods list into GoodsStandard values, kept in
 * rewards for the claim, and shows them in pooled cost items, cloning the template and hiding
 * extras. A click on the claim button invokes ClickGetAward with this row.
 */
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class UIRechargeItem : MonoBehaviour {
    public delegate void ClickButton(UIRechargeItem obj);

    public ClickButton ClickGetAward;
    public GameObject btnCanGet;
    public GameObject btnGot;
    private UIGrid grid;
    private UICollectCostItem item;
    public UILabel lblTitle;
    /// <summary>
    /// Tier amount set by ActiveRechargeMode and used by GetAward to find the stored state.
    /// </summary>
    public int money;
    /// <summary>
    /// Rebuilt on each Refresh; GetAward grants and displays this list.
    /// </summary>
    public List<GoodsFactory.GoodsStandard> rewards = new List<GoodsFactory.GoodsStandard>();
    private List<UICollectCostItem> costList = new List<UICollectCostItem>();

    private void Awake() {
        grid = transform.Find("subGrid").GetComponent<UIGrid>();
        item = transform.Find("subGrid/item").GetComponent<UICollectCostItem>();
        btnCanGet = transform.Find("btnCanGet").gameObject;
        btnGot = transform.Find("btnGot").gameObject;
        lblTitle = transform.Find("title").GetComponent<UILabel>();
        // Assignment replaces any earlier click handler on the claim button.
        UIEventListener.Get(btnCanGet).onClick = Click;
        costList.Add(item);
    }

    private void Click(GameObject go) {
        if (ClickGetAward != null) ClickGetAward.Invoke(this);
    }

    public void Refresh(List<rallario.RechargeRewardInfo.GoodsInfo> goods) {
        if (rewards.Count > 0) {
            rewards.Clear();
        }
        // The pool starts with the template item added in Awake.
        for (int i = costList.Count; i < goods.Count; i++) {
            UICollectCostItem item = NGUITools.AddChild(grid.gameObject, this.item.gameObject).GetComponent<UICollectCostItem>();
            costList.Add(item);
        }
        for (int i = 0; i < goods.Count; i++) {
            costList[i].gameObject.SetActive(true);
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            // Values go through ObscuredInt from the anti-cheat library before being stored.
            good.GoodsID = (ObscuredInt)goods[i].goods_id;
            good.GoodsType = (GoodsFactory.Types)goods[i].goods_type;
            good.Number = (ObscuredInt)goods[i].goods_num;
            rewards.Add(good);
            costList[i].RefreshUI(good);
        }
        //实现回收机制
        for (int i = goods.Count; i < costList.Count; i++) {
            costList[i].gameObject.SetActive(false);
        }
        grid.Reposition();
    }


}
