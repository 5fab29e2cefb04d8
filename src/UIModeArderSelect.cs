/*
 * Holds the mode selection screen's return bar and three mode buttons, each found by its path in
 * Awake for ModeArderSelectMgr to wire up.
 */
using UnityEngine;

public class UIModeArderSelect : UIBase
{
    public UITop top;
    public UIButton btnTreasure;
    public UIButton btnArder;
    public UIButton btnGhost;

    private Transform cacheTrans;

    void Awake()
    {
        base.Awake();
        cacheTrans = transform;
        top = cacheTrans.Find("Top").GetComponent<UITop>();
        btnTreasure = cacheTrans.Find("btnTreasure").GetComponent<UIButton>();
        btnArder = cacheTrans.Find("btnArder").GetComponent<UIButton>();
        btnGhost = cacheTrans.Find("btnGhost").GetComponent<UIButton>();
    }
}
