/*
 * Caches the enrollment panel's four buttons by child name when the panel wakes, overwriting
 * anything assigned to the public fields beforehand.
 */
using UnityEngine;

public class UIEnroll : UIBase
{
    public GameObject btnCancel;
    public GameObject btnRmb;
    public GameObject btnDiamond;
    public GameObject btnFree;

    private Transform cacheTr;

    protected override void Awake()
    {
        base.Awake();
        cacheTr = transform;
        btnCancel = cacheTr.Find("btnCancel").gameObject;
        btnRmb = cacheTr.Find("btnRmb").gameObject;
        btnDiamond = cacheTr.Find("btnDiamond").gameObject;
        btnFree = cacheTr.Find("btnFree").gameObject;
    }
}
