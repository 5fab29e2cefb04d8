/*
 * One limited-challenge reward row: RefreshUI shows the reward goods and challenge progress and
 * picks a widget by state, and a click on the get button passes the row to the GetReward handler.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
using System;

public class UILimitRewardItem : MonoBehaviour {
    #region 组件属性
    UITexture txtIcon;
    UILabel lblDes;
    UILabel lblNum;
    GameObject btnGet;
    GameObject btnFinish;
    #endregion

    /// <summary>
    /// Reward info last shown; GetReward receives the row itself, so handlers read this field.
    /// </summary>
    public object data;

    public Action<object> GetReward;

    void Awake()
    {
        Transform father = this.transform;
        txtIcon = father.Find("txtIcon").GetComponent<UITexture>();
        lblDes = father.Find("lblDes").GetComponent<UILabel>();
        lblNum = father.Find("lblNum").GetComponent<UILabel>();
        btnGet = father.Find("btnGet").gameObject;
        btnFinish = father.Find("btnFinish").gameObject;
    }

    public void RefreshUI(int activeId, TimedChallengeRewardInfo info, int state) {
        data = info;

        GoodsFactory.GoodsStandard goods = new GoodsFactory.GoodsStandard();
        goods.GoodsID = info.goods_id;
        goods.GoodsType = (GoodsFactory.Types)info.goods_type;
        goods.Number = info.goods_num;

        // OperateCenter's completion count for this activity and challenge over the required
        // number, e.g. 2 and 5 give 2/5.
        lblNum.text =  OperateCenter.Instance.GetActionInfoSaveMissionComplate(activeId, info.challenge_id) + "/" + info.number;
        
        UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(goods),false);
        lblDes.text = GoodsFactory.GetGoodsName(goods) + "*" + goods.Number;
        
        // State 0 shows progress, 1 the get button, 2 the finished mark; any other state hides all
        // three.
        this.lblNum.gameObject.SetActive(state == 0);
        btnGet.SetActive(state == 1);
        btnFinish.SetActive(state == 2);
    }

    /// <summary>
    /// Attached on enable and removed on disable, so repeated enabling does not stack handlers.
    /// </summary>
    void OnEnable() {
        UIEventListener.Get(btnGet).onClick += OnGetReward;
    }

    void OnDisable() {
        UIEventListener.Get(btnGet).onClick -= OnGetReward;
    }

    void OnGetReward(GameObject go) {
        if(GetReward != null)
            GetReward(this);
    }
}
