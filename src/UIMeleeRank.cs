/*
 * Ranking list view backed by a LoopScrollViewManager, with a fixed MyItem row for the local
 * player and a template RankItem inside the grid. CreateItem clones that template under the same
 * grid through NGUITools.AddChild and returns the new row's component; the template also stays in
 * the grid.
 */
using UnityEngine;

public class UIMeleeRank : UIBase
{
    public GameObject btnClose;
    public UIScoreRankItem ItemPrefab;
    public UIScoreRankItem MyItem;
    public UIGrid grid;
    private Transform caechTr;
    public LoopScrollViewManager slvMgr;

    void Awake()
    {
        base.Awake();
        caechTr = transform;
        btnClose = caechTr.Find("btnClose").gameObject;
        ItemPrefab = caechTr.Find("LoopScrollView/Grid/RankItem").GetComponent<UIScoreRankItem>();
        MyItem = caechTr.Find("MyRank").GetComponent<UIScoreRankItem>();
        grid = caechTr.Find("LoopScrollView/Grid").GetComponent<UIGrid>();
        slvMgr = caechTr.Find("LoopScrollView").GetComponent<LoopScrollViewManager>();
    }

    public UIScoreRankItem CreateItem()
    {
        UIScoreRankItem item = null;
        GameObject go = NGUITools.AddChild(grid.gameObject, ItemPrefab.gameObject);
        item = go.GetComponent<UIScoreRankItem>();
        return item;
    }
}
