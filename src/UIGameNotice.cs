/*
 * Notice window that, on Awake, finds its content label under Scroll View and its close button by
 * child path.
 */
using UnityEngine;

public class UIGameNotice : UIBase
{
    public UILabel lblContent;
    public GameObject btnclose;

    private Transform caechTr;
    void Awake()
    {
        base.Awake();
        caechTr = transform;
        lblContent = caechTr.Find("Scroll View/lblContent").GetComponent<UILabel>();
        btnclose = caechTr.Find("btnClose").gameObject;

    }

}
