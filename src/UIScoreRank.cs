/*
 * Binds the score ranking window's widgets by child path in Awake. These are the close and award
 * buttons, a looping scroll view with its grid and row template, the player's own row, and the
 * season title, time and rule text. CreateItem adds rows by cloning the template.
 */
using UnityEngine;
using DG.Tweening;

public class UIScoreRank : UIBase
{
    public GameObject btnClose;
    public UIScoreRankItem ItemPrefab;
    public UIScoreRankItem MyItem;
    public UIGrid grid;
    Transform caechTr;

    public UILabel lblTitle;
    public UILabel lblTime;
    public UITextList text;

    public GameObject btnAward;
    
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

        lblTitle = caechTr.Find("Right/lblTitle").GetComponent<UILabel>();
        lblTime = caechTr.Find("Right/lblTime").GetComponent<UILabel>();
        text = caechTr.Find("Right/Sprite3").GetComponent<UITextList>();
        btnAward = caechTr.Find("Right/btnAward").gameObject;
    }

    public UIScoreRankItem CreateItem()
    {
        UIScoreRankItem item = null;
        // The template itself lives under the grid, so each clone is added as its sibling, and the
        // new row's UIScoreRankItem is returned.
        GameObject go = NGUITools.AddChild(grid.gameObject, ItemPrefab.gameObject);
        item = go.GetComponent<UIScoreRankItem>();
        return item;
    }
}
