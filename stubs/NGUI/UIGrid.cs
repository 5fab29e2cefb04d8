// Stand-in for NGUI's layout containers: UIGrid and UITable place their (active) children in
// rows and columns; UIScrollView moves its content back to where it started.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : UIWidgetContainer
{
    public enum Arrangement { Horizontal, Vertical }

    public Arrangement arrangement = Arrangement.Horizontal;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool hideInactive = true;
    public bool repositionNow;

    /// <summary>The children in order, without the inactive ones when hideInactive is set.</summary>
    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        return list;
    }

    /// <summary>Puts the i-th child at its cell: lines of maxPerLine cells (one line if 0).</summary>
    public void Reposition()
    {
        repositionNow = false;
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            int cell = maxPerLine > 0 ? i % maxPerLine : i;
            Vector3 p = list[i].localPosition;
            if (arrangement == Arrangement.Horizontal) { p.x = cell * cellWidth; p.y = -line * cellHeight; }
            else { p.x = line * cellWidth; p.y = -cell * cellHeight; }
            list[i].localPosition = p;
        }
    }

    void Start() { Reposition(); }
    void Update() { if (repositionNow) Reposition(); }
}

public class UITable : UIWidgetContainer
{
    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;

    /// <summary>Places the children in rows of the given number of columns (one row if 0), each
    /// column as wide and each row as tall as its largest widget.</summary>
    public void Reposition()
    {
        var list = new List<Transform>();
        foreach (Transform child in transform)
            if (!hideInactive || child.gameObject.activeSelf) list.Add(child);
        int cols = columns > 0 ? columns : Mathf.Max(1, list.Count);
        var widths = new float[cols];
        var heights = new float[(list.Count + cols - 1) / cols];
        for (int i = 0; i < list.Count; i++)
        {
            UIWidget w = list[i].GetComponent<UIWidget>();
            Vector2 size = w != null ? w.localSize : Vector2.zero;
            widths[i % cols] = Mathf.Max(widths[i % cols], size.x);
            heights[i / cols] = Mathf.Max(heights[i / cols], size.y);
        }
        float y = 0f;
        for (int row = 0; row < heights.Length; row++)
        {
            float x = 0f;
            for (int col = 0; col < cols && row * cols + col < list.Count; col++)
            {
                Transform t = list[row * cols + col];
                t.localPosition = new Vector3(x + padding.x, y - padding.y, t.localPosition.z);
                x += widths[col] + padding.x * 2f;
            }
            y -= heights[row] + padding.y * 2f;
        }
    }

    void Start() { Reposition(); }
}

public class UIScrollView : MonoBehaviour
{
    Vector3 startPosition;

    void Awake() { startPosition = transform.localPosition; }

    /// <summary>Scrolls the content back to its start.</summary>
    public void ResetPosition() { transform.localPosition = startPosition; }
}
