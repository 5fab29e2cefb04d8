/*
 * Holds references to the collect window's child widgets, found in Awake by fixed hierarchy paths;
 * ActiveCollectMode reads these fields to fill both grids and the time label.
 */
using UnityEngine;

public class UICollectInfo : UIBase {

    //------------------UI组件----------------------------
    public GameObject btnRule;
    public UIGrid collectGrid;
    public UICollectItem collectItemPrefab;
    public UIScrollView collectTaskScrollView;
    public UIGrid collectTaskGrid;
    public UICollectTaskItem collectTaskItemPrefab;
    public UILabel lblTime;

    private Transform cacheTr;
    void Awake()
    {
        btnRule = transform.Find("btnRule").gameObject;
        base.Awake();
        cacheTr = transform;
        collectGrid = cacheTr.Find("collectGrid").GetComponent<UIGrid>();
        // The row templates are children of their grids, so each one is part of the grid layout
        // and serves as the first pooled row.
        collectItemPrefab = cacheTr.Find("collectGrid/collectItem").GetComponent<UICollectItem>();
        collectTaskScrollView = cacheTr.Find("collectTaskScrollView").GetComponent<UIScrollView>();
        collectTaskGrid = cacheTr.Find("collectTaskScrollView/collectTaskGrid").GetComponent<UIGrid>();
        lblTime = cacheTr.Find("lblTime").GetComponent<UILabel>();
        collectTaskItemPrefab = cacheTr.Find("collectTaskScrollView/collectTaskGrid/collectTaskItem").GetComponent<UICollectTaskItem>();
    }
}
