/*
 * View for ranked-event rewards: title and rank labels, a template award item in HaveReward/Grid,
 * claim and claimed buttons, and separate HaveReward and NoReward sections. It only binds these by
 * path in Awake; UIPVPActiveRewardMgr fills them and wires the buttons.
 */
using UnityEngine;

public class UIPVPActiveReward : UIBase
{
    public UILabel lblTitle;
    public UILabel lblRank;
    public UIAwardItem itemPrefab;
    public UIGrid Grid;
    public GameObject btnGet;
    public GameObject btnFinish;
    private Transform caechTr;

    public GameObject haveReward;
    public GameObject noReward;
    public GameObject btnClose;

    void Awake()
    {
        base.Awake();
        caechTr = transform;
        lblTitle = caechTr.Find("lblTitle").GetComponent<UILabel>();
        lblRank = caechTr.Find("lblRank").GetComponent<UILabel>();
        itemPrefab = caechTr.Find("HaveReward/Grid/item").GetComponent<UIAwardItem>();
        Grid = caechTr.Find("HaveReward/Grid").GetComponent<UIGrid>();
        btnGet = caechTr.Find("HaveReward/btnGet").gameObject;
        btnFinish = caechTr.Find("HaveReward/btnFinish").gameObject;
        haveReward = caechTr.Find("HaveReward").gameObject;
        noReward = caechTr.Find("NoReward").gameObject;
        btnClose = caechTr.Find("btnClose").gameObject;
    }
}
