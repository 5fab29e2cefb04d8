/*
 * Lottery view that finds its silver and gold draw buttons and price labels by fixed child paths
 * when it wakes, after the base UIBase setup.
 */
using UnityEngine;

public class UILottery : UIBase
{
    public GameObject btnDrawSilver;
    public GameObject btnDrawGold;
    Transform caechTr;
    public UILabel lblSilver;
    public UILabel lblGold;

    void Awake()
    {
        base.Awake();
        caechTr = transform;
        btnDrawSilver = caechTr.Find("silver/btnDrawSilver").gameObject;
        btnDrawGold = caechTr.Find("gold/btnDrawGold").gameObject;
        lblSilver = caechTr.Find("silver/price/Label").GetComponent<UILabel>();
        lblGold = caechTr.Find("gold/price/Label").GetComponent<UILabel>();
    }

}
