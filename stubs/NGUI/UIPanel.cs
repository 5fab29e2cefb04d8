// Stand-in for NGUI's UIPanel: the depth and alpha of a group of widgets, and its render queue
// start. No draw calls exist, since nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class UIPanel : UIRect
{
    public int depth;
    public int startingRenderQueue = 3000;
    public readonly List<UIDrawCall> drawCalls = new List<UIDrawCall>();
    float mAlpha = 1f;

    public override float alpha { get { return mAlpha; } set { mAlpha = Mathf.Clamp01(value); } }

    public void Show() { gameObject.SetActive(true); alpha = 1f; }
    public void Hide() { alpha = 0f; }
}

public class UIDrawCall : MonoBehaviour { }
