/*
 * Lists actor data in a scrolling grid from a pool of rows cloned from a template row found under
 * the grid. RefreshScrollView grows the pool until it has a row for every entry, fills and shows
 * those rows, hides the rest and repositions the grid. RefreshGridDatas only refills rows. Closing
 * goes through the bag and level managers.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBagCommon :UIBase
{
    public UIScrollView scrollView;
    public UIGrid grid;
    public UIBagCommonItem item;
    private List<UIBagCommonItem> items;

    private GameObject btnClose;
    public UILabel lblTitle;

    private void Awake()
    {
        base.Awake();
        scrollView = transform.Find("ScrollView").GetComponent<UIScrollView>();
        grid = transform.Find("ScrollView/Grid").GetComponent<UIGrid>();
        item = transform.Find("ScrollView/Grid/item").GetComponent<UIBagCommonItem>();
        btnClose = transform.Find("btnClose").gameObject;
        lblTitle = transform.Find("Sprite/Sprite/Label").GetComponent<UILabel>();

        items = new List<UIBagCommonItem>();
        // The template itself becomes the first pooled row and is reused like the clones.
        items.Add(item);

        UIEventListener.Get(btnClose).onClick = CloseThis;
    }

    private void CloseThis(GameObject go)
    {
        UIBagCommonMgr.Instance.CloseSelf();
        UILevelCommonMgr.Instance.CloseToggles();
    }

    public void RefreshScrollView(List<ActorDataComp> datas)
    {
        // With 5 entries and 3 pooled rows, addCount is 2; with 2 entries nothing is added and
        // rows from index 2 on are hidden below.
        int addCount = datas.Count - items.Count;
        if (addCount > 0)
        {
            for (int i = 0; i < addCount; i++)
            {
                UIBagCommonItem newItem = NGUITools.AddChild(grid.gameObject, item.gameObject).GetComponent<UIBagCommonItem>();
                items.Add(newItem);
            }
        }

        for (int i = 0; i < datas.Count; i++)
        {
            items[i].gameObject.SetActive(true);
            items[i].SetData( datas[i]);
        }
        for (int i = datas.Count; i < items.Count; i++)
        {
            items[i].gameObject.SetActive(false);
        }

        grid.Reposition();
        scrollView.ResetPosition();
    }

    /// <summary>
    /// Expects no more entries than pooled rows, as after an earlier RefreshScrollView with at
    /// least this count; visibility and layout are left unchanged.
    /// </summary>
    public void RefreshGridDatas(List<ActorDataComp> datas)
    {
        for (int i = 0; i < datas.Count; i++)
        {
            items[i].SetData( datas[i]);
        }
    }
}
