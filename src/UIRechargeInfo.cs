/*
 * Recharge activity window that caches its labels, scroll view, grid, template row and rule button
 * by child path; ActiveRechargeMode fills them and binds their events.
 */
using UnityEngine;

public class UIRechargeInfo : UIBase {
    public UILabel lblTime;
    public UIScrollView  scrollView;
    public UIGrid grid;
    public UIRechargeItem item;
    public GameObject btnRule;
    public UILabel lblCost;

    private void Awake() {
        base.Awake();
        lblCost = transform.Find("lblCost").GetComponent<UILabel>();
        lblTime = transform.Find("lblTime").GetComponent<UILabel>();
        scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
        grid = transform.Find("scrollView/grid").GetComponent<UIGrid>();
        item = transform.Find("scrollView/grid/taskItem").GetComponent<UIRechargeItem>();
        btnRule = transform.Find("btnRule").gameObject;
    }
}
