/*
 * Shows the PVP grade reward panel. SetAwardItem maps a rank score to one of six grades, fills the
 * reward grid and the grade header, and records that grade as the player's real one. The left and
 * right buttons step the viewed grade down or up through HonorAwardMgr and redraw the same two
 * views, while the claim buttons appear only on the real grade. Claiming sends a request; the
 * response listener, registered only while the panel is enabled, adds the goods, shows the reward
 * popup and then switches to the claimed button through RefreshGetButton.
 */
using System.Collections.Generic;
using Net;
using rallario;
using UnityEngine;

public class UIHonorAward : UIBase {
    private UIButton btnClose;
    private UIButton btnGetAward;
    private UIGrid grid;
    private UITexture item;
    private List<UITexture> itemList;

    private UILabel rank;
    private UILabel nowExp;
    private UILabel nextExp;
    private Transform itemLast;
    private Transform itemNow;
    private Transform itemNext;
    private UIButton btnLeft;
    private UIButton btnRight;
    private GameObject arrowLeft;
    private GameObject arrowRight;
    private GameObject btnHaveGet;
    private GameObject bias;

    /// <summary>
    /// Grade currently on screen; the arrow buttons change it and read its id as the base for the
    /// next step.
    /// </summary>
    private PVPGradReward curGradReward;
    /// <summary>
    /// Grade that matches the player's score; set only in SetAwardItem and compared with
    /// curGradReward to decide which buttons and labels show.
    /// </summary>
    private PVPGradReward trueGradReward;

    /// <summary>
    /// Snapshot of claim and claimed button visibility, taken by SetBtnState and restored by
    /// RefreshButton when the view returns to the real grade.
    /// </summary>
    private bool btnGetState;
    private bool btnHadState;

    void Awake() {
        base.Awake();
        InitComp();
    }

    //刷新按钮状态
    public void RefreshGetButton() {
        // Runs after the reward popup: hides the claim button, shows the claimed one, then saves
        // that state so browsing to other grades and back keeps it.
        btnHaveGet.SetActive(true);
        btnGetAward.gameObject.SetActive(false);
        SetBtnState();
    }

    public void SetBtnState() {
        btnGetState = btnGetAward.gameObject.activeSelf;
        btnHadState = btnHaveGet.activeSelf;
    }

    void OnEnable() {
        HttpHelper.HH.AddListener(CSCmdType.CS_GET_SCORE_REWARD_RES, GetCallBack);
    }
    void OnDisable() {
        HttpHelper.HH.RemoveListener(CSCmdType.CS_GET_SCORE_REWARD_RES, GetCallBack);
    }

    //初始化UI组件
    private void InitComp() {
        btnClose = UIHelper.SubComponentGet<UIButton>(transform, "btn_close");
        btnGetAward = UIHelper.SubComponentGet<UIButton>(transform, "btn_get");
        grid = UIHelper.SubComponentGet<UIGrid>(transform, "scroll/grid");
        item = UIHelper.SubComponentGet<UITexture>(transform, "scroll/grid/item");
        UIHelper.AddClickCallbackSelf(btnClose.transform, CloseUI);
        UIHelper.AddClickCallbackSelf(btnGetAward.transform, GetAward);
        itemList = new List<UITexture>();
        // The grid's existing child is both the clone template and the first reusable slot.
        itemList.Add(item);

        bias = transform.Find("rank/bias").gameObject;
        rank = UIHelper.SubComponentGet<UILabel>(transform, "rank/rank");
        nowExp = UIHelper.SubComponentGet<UILabel>(transform, "rank/now_exp");
        nextExp = UIHelper.SubComponentGet<UILabel>(transform, "rank/next_exp");
        itemLast = transform.Find("rank/item_last");
        itemNow = transform.Find("rank/item_now");
        itemNext = transform.Find("rank/item_next");
        arrowLeft = transform.Find("rank/arrow").gameObject;
        arrowRight = transform.Find("rank/arrow1").gameObject;
        btnHaveGet = transform.Find("btn_had").gameObject;
        btnLeft = UIHelper.SubComponentGet<UIButton>(transform, "rank/left");
        btnRight = UIHelper.SubComponentGet<UIButton>(transform, "rank/right");

        UIHelper.AddClickCallbackSelf(btnLeft.transform, RefreshUI);
        UIHelper.AddClickCallbackSelf(btnRight.transform, RefreshUI);
    }
    //ui切换
    private void RefreshUI(GameObject go) {
        // Only the object named "left" steps down; any other caller, which here is the right
        // button, steps up by one id.
        if (go.name.CompareTo("left") == 0) {
            curGradReward = HonorAwardMgr.Instance.GetGradData(curGradReward.id - 1);
            RefreshScorllView(curGradReward);
            UpTxtInfo(curGradReward);
        }
        else {
            curGradReward = HonorAwardMgr.Instance.GetGradData(curGradReward.id + 1);
            RefreshScorllView(curGradReward);
            UpTxtInfo(curGradReward);
        }
        RefreshButton();
    }

    //刷新按钮显示
    public void RefreshButton() {
        // Claim buttons belong only to the real grade. For example, with real grade 3, viewing 4
        // hides both buttons, and viewing 3 again restores the saved pair.
        if (trueGradReward.id != curGradReward.id) {
            btnGetAward.gameObject.SetActive(false);
            btnHaveGet.SetActive(false);
        }
        else {
            btnGetAward.gameObject.SetActive(btnGetState);
            btnHaveGet.SetActive(btnHadState);
        }
    }
    //领取按钮回调
    private void GetAward(GameObject go) {
        HttpHelper.HH.SendMsg(CSCmdType.CS_GET_SCORE_REWARD_REQ, new CSGetScoreRewardReq(), true);
    }
    //领取回调
    private void GetCallBack(Message msg) {
        // Needs a non-null body with RetCode 0; otherwise nothing changes and the claim button
        // stays as it was.
        if (msg != null) {
            CSGetScoreRewardRes res = msg.Body<CSGetScoreRewardRes>();
            if (res != null && res.RetCode == 0) {
                GoodsFactory.GoodsStandard[] goods;
                goods = new GoodsFactory.GoodsStandard[res.goods_info_list.Count];
                for (int i = 0; i < goods.Length; ++i) {
                    goods[i].GoodsID = res.goods_info_list[i].goods_id;
                    goods[i].GoodsType = (GoodsFactory.Types)res.goods_info_list[i].goods_type;
                    goods[i].Number = res.goods_info_list[i].goods_num;
                }
                //刷新数据
                GoodsFactory.AddGoods(goods);
                // RefreshGetButton is passed as the popup's callback, so the button flips to
                // claimed only after the popup.
                UIRewardMgr.Instance.LoadUIByReward(goods, RefreshGetButton, false, string.Empty, UIRewardMgr.ShowState.Get);
                UIPVPMgr.Instance.RefreshPVPAwardDot();
            }
        }
    }

    //关闭按钮回调
    private void CloseUI(GameObject go) {
        this.gameObject.SetActive(false);
    }

    //针对分数跟新UI
    public void SetAwardItem(CSQueryRankRes res) {
        // The score text is set even when no grade matches; GetGrad returns null only above
        // 999999999, and then the previous grade views stay.
        PVPGradReward grad = GetGrad(res.my_rank.score);
        nowExp.text = res.my_rank.score.ToString();
        if (grad != null) {
            //设置当前界面的字
            curGradReward = grad;
            trueGradReward = grad;
            //设置扩展界面的物品
            RefreshScorllView(curGradReward);
            //设置界面大字的信息
            UpTxtInfo(curGradReward);
        }
    }

    //刷新奖励界面
    private void RefreshScorllView(PVPGradReward gradReward) {
        Reward reward = HonorAwardMgr.Instance.GetRewardData(gradReward.reward);
        GoodsFactory.GoodsStandard[] goods = GoodsFactory.RewardConvertGoods(reward);
        // Grows the slot list by cloning the template up to the reward count, fills the first
        // goods.Length slots and hides the rest; slots are never destroyed. Example: with 2 slots,
        // a 4-goods reward adds 2 clones, and a later 1-goods reward hides 3.
        for (int i = itemList.Count; i < goods.Length; i++) {
            UITexture ut = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<UITexture>();
            itemList.Add(ut);
        }
        for (int i = 0; i < goods.Length; i++) {
            itemList[i].gameObject.SetActive(true);
            UIHelper.SetTexture(itemList[i], GoodsFactory.GetIconName(goods[i]), false);
            // Label reads name, "*", count.
            itemList[i].GetComponentInChildren<UILabel>().text = GoodsFactory.GetGoodsName(goods[i]) + "*" + goods[i].Number.ToString();
        }
        for (int i = goods.Length; i < itemList.Count; i++) {
            itemList[i].gameObject.SetActive(false);
        }
    }
    //根据grad刷新字
    private void UpTxtInfo(PVPGradReward gradReward) {
        rank.text = gradReward.gradName;
        // On the real grade the next-exp label and separator hide and the score label moves; on
        // any other grade the label shows that grade's pointDown.
        if (gradReward.id == trueGradReward.id) {
            nextExp.gameObject.SetActive(false);
            bias.SetActive(false);
            nowExp.transform.localPosition = new Vector3(15, -85, 0);
        }
        else {
            nowExp.transform.localPosition = new Vector3(-2, -85, 0);
            nextExp.gameObject.SetActive(true);
            bias.SetActive(true);
            nextExp.text = gradReward.pointDown.ToString();
        }
        UIHelper.SetTexture(itemNow.GetComponentInChildren<UITexture>(), gradReward.gradIcon, false);
        // Grade 1 has no lower neighbour and grade 6 no upper one, so each end hides that side's
        // icon, arrow and step button; hiding the button keeps RefreshUI from being clicked toward
        // id 0 or 7.
        if (gradReward.id == 1) {
            itemLast.gameObject.SetActive(false);
            arrowLeft.gameObject.SetActive(false);
            btnLeft.gameObject.SetActive(false);
            itemNext.gameObject.SetActive(true);
            arrowRight.gameObject.SetActive(true);
            btnRight.gameObject.SetActive(true);
            PVPGradReward pvp_next = HonorAwardMgr.Instance.GetGradData(gradReward.id + 1);
            UIHelper.SetTexture(itemNext.GetComponentInChildren<UITexture>(), pvp_next.gradIcon, false);
        }
        else if (gradReward.id == 6) {
            itemNext.gameObject.SetActive(false);
            arrowRight.gameObject.SetActive(false);
            btnRight.gameObject.SetActive(false);
            itemLast.gameObject.SetActive(true);
            arrowLeft.gameObject.SetActive(true);
            btnLeft.gameObject.SetActive(true);
            PVPGradReward pvp_last = HonorAwardMgr.Instance.GetGradData(gradReward.id - 1);
            UIHelper.SetTexture(itemLast.GetComponentInChildren<UITexture>(), pvp_last.gradIcon, false);
        }
        else {
            // Middle grades show both sides again, because an earlier visit to an end grade may
            // have hidden one.
            if (!itemLast.gameObject.activeSelf) {
                itemLast.gameObject.SetActive(true);
                arrowLeft.gameObject.SetActive(true);
                btnLeft.gameObject.SetActive(true);
            }
            if (!itemNext.gameObject.activeSelf) {
                itemNext.gameObject.SetActive(true);
                arrowRight.gameObject.SetActive(true);
                btnRight.gameObject.SetActive(true);
            }
            PVPGradReward pvp_last = HonorAwardMgr.Instance.GetGradData(gradReward.id - 1);
            UIHelper.SetTexture(itemLast.GetComponentInChildren<UITexture>(), pvp_last.gradIcon, false);
            PVPGradReward pvp_next = HonorAwardMgr.Instance.GetGradData(gradReward.id + 1);
            UIHelper.SetTexture(itemNext.GetComponentInChildren<UITexture>(), pvp_next.gradIcon, false);
        }
    }



    //根据分数获取Grad
    private PVPGradReward GetGrad(int score) {
        // Upper bounds are inclusive: 300 gives grade 1, 301 gives grade 2, 1950 gives grade 4 and
        // 2201 gives grade 6.
        if (score <= 300) {
            return HonorAwardMgr.Instance.GetGradData(1);
        }
        else if (score <= 700) {
            return HonorAwardMgr.Instance.GetGradData(2);
        }
        else if (score <= 1200) {
            return HonorAwardMgr.Instance.GetGradData(3);
        }
        else if (score <= 1950) {
            return HonorAwardMgr.Instance.GetGradData(4);
        }
        else if (score <= 2200) {
            return HonorAwardMgr.Instance.GetGradData(5);
        }
        else if (score <= 999999999) {
            return HonorAwardMgr.Instance.GetGradData(6);
        }
        return null;
    }
}
