/*
 * Check-in window view: on Awake it finds the remaining-time label, the day grid and the item
 * template inside that grid by child path.
 */
using UnityEngine;

public class UICheckinInfo : UIBase {

    public UILabel lblTime;
    public UICheckinItem checkinItemPrefab;
    public UIGrid dayGrid;    

    Transform cacheTr;

    void Awake()
    {
        base.Awake();
        cacheTr = transform;
        lblTime = cacheTr.Find("lblTime").GetComponent<UILabel>();
        dayGrid = cacheTr.Find("dayScrollView/dayGrid").GetComponent<UIGrid>();
        checkinItemPrefab = cacheTr.Find("dayScrollView/dayGrid/checkinItem").GetComponent<UICheckinItem>();       
    }
}
