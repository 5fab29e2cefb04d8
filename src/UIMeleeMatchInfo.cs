/*
 * In-game ranking overlay with a remaining-target count label and a set of UIMatchInfoItem rows
 * from Grid. The sprMask object is exposed as btnClose for an owner to wire.
 */
using UnityEngine;
/// <summary>
/// 游戏内公会排行
/// </summary>
public class UIMeleeMatchInfo : UIBase
{
    public UILabel lblTargetNum;//守剩余数量
    public UIMatchInfoItem[] matchInfoItems;
    public Transform transCache;
    public GameObject btnClose;

    void Awake()
    {
        base.Awake();
        transCache = transform;
        lblTargetNum = transCache.Find("lblTargetNum").GetComponent<UILabel>();
        matchInfoItems = transCache.Find("Grid").GetComponentsInChildren<UIMatchInfoItem>();
        btnClose = transCache.Find("sprMask").gameObject;
    }

}
