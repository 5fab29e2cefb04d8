/*
 * Holds the treasure mode screen's widgets, each found by its path in Awake. The Unlock child
 * groups the count, rule, drop, ready and battle controls, so ModeArderMgr can show or hide them
 * together. The Tip child holds the no-reward prompt and its buttons.
 */
using UnityEngine;

public class UIModeArder : UIBase
{
    public UITop top;
    public UIDisplayItem dispalyItem;
    public UIModeRule modeRule;

    public UIToggle btnTreasure;
    public UIToggle btnArder;
    public UIToggle btnGhost;
    public UIToggle btnMelee;

    public GameObject btnTreasureActive;

    public GameObject unlockGo;
    public GameObject lockGo;
    public GameObject btnRule;
    public GameObject btnDrop;

    public UILabel lblCount;

    public GameObject btnReady;
    public GameObject btnBattle;

    public GameObject tipGo;
    public GameObject tipBtnContinue;
    public GameObject tipBtnClose;
    public GameObject tipBtnBack;

    private Transform caechTr;

    void Awake()
    {
        base.Awake();
        caechTr = transform;
        // Every lookup expects the child at this path in the prefab; a renamed or moved child
        // makes Find return null and the following call throw.
        top = caechTr.Find("Top").GetComponent<UITop>();
        dispalyItem = caechTr.Find("Drop").GetComponent<UIDisplayItem>();
        modeRule = caechTr.Find("Rule").GetComponent<UIModeRule>();
        btnTreasure = caechTr.Find("LeftContain/btnTreasure").GetComponent<UIToggle>();
        btnArder = caechTr.Find("LeftContain/btnArder").GetComponent<UIToggle>();
        btnGhost = caechTr.Find("LeftContain/btnGhost").GetComponent<UIToggle>();
        btnMelee = caechTr.Find("LeftContain/btnMelee").GetComponent<UIToggle>();
        btnTreasureActive = caechTr.Find("LeftContain/btnTreasureActive").gameObject;
        unlockGo = caechTr.Find("RightContain/Unlock").gameObject;
        lockGo = caechTr.Find("RightContain/Lock").gameObject;
        // These five controls are children of Unlock and share its visibility.
        btnRule = caechTr.Find("RightContain/Unlock/btnRule").gameObject;
        btnDrop = caechTr.Find("RightContain/Unlock/btnDrop").gameObject;
        lblCount = caechTr.Find("RightContain/Unlock/lblCount").GetComponent<UILabel>();
        btnReady = caechTr.Find("RightContain/Unlock/btnReady").gameObject;
        btnBattle = caechTr.Find("RightContain/Unlock/btnBattle").gameObject;
        tipGo = caechTr.Find("Tip").gameObject;
        tipBtnContinue = caechTr.Find("Tip/btnContinue").gameObject;
        tipBtnClose = caechTr.Find("Tip/btnClose").gameObject;
        tipBtnBack = caechTr.Find("Tip/btnBack").gameObject;
    }
}
