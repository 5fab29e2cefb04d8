using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Scroll list whose rows are LoopBaseItem copies of the first row under its grid. Callers fill
/// itemDatas and call RefreshLoopScrollView; each row gets its index and its entry through
/// UpdateData, and rows beyond the data are hidden for reuse.
/// </summary>
public class LoopScrollViewManager : MonoBehaviour
{
    public List<object> itemDatas = new List<object>();

    private UIGrid grid;
    private List<LoopBaseItem> items = new List<LoopBaseItem>();

    public void RefreshLoopScrollView()
    {
        // Looked up on first use, after the screen's Awake has found and set up its rows.
        if (grid == null)
        {
            grid = GetComponentInChildren<UIGrid>(true);
            items.Add(grid.GetComponentInChildren<LoopBaseItem>(true));
        }
        for (int i = items.Count; i < itemDatas.Count; i++)
        {
            items.Add(NGUITools.AddChild(grid.gameObject, items[0].gameObject).GetComponent<LoopBaseItem>());
        }
        for (int i = 0; i < items.Count; i++)
        {
            bool show = i < itemDatas.Count;
            items[i].gameObject.SetActive(show);
            if (show)
            {
                items[i].CurItemIndex = i;
                items[i].UpdateData(itemDatas[i]);
            }
        }
        grid.Reposition();
    }
}
