/*
 * Online-reward window view holding the widget references that ActiveOnlineRewardMode fills and
 * reads; they are resolved by child path in Init, not in Awake.
 */
using UnityEngine;

/// <summary>
///在线奖励
/// </summary>
public class UIOnlineRewardInfo : UIBase
{

    Transform _transform;

    //标题
    [HideInInspector]
    public GameObject m_btnRuleB;
    [HideInInspector]
    public UILabel m_lblTimeT;
    [HideInInspector]
    public UIGrid m_grid;
    [HideInInspector]
    public UILabel m_lblDesT;
    [HideInInspector]
    public UIActiveTaskItem m_activeTaskItemPrefab;
    [HideInInspector]
    public UIScrollView m_rightScrollView;

    public void Awake()
    {
        base.Awake();

    }

    /// <summary>
    /// Must run before any field is read; ActiveOnlineRewardMode calls it after load and on each
    /// re-show, and each call repeats the lookups. The task row template is found inside the grid
    /// its clones are added to.
    /// </summary>
    public void Init()
    {
        _transform = this.transform;
        m_btnRuleB = _transform.Find("BtnRule").gameObject;
        m_lblTimeT = _transform.Find("LblTime").GetComponent<UILabel>();


        //右边
        m_lblDesT = _transform.Find("rightContent/lblDes").GetComponent<UILabel>();
        m_grid = _transform.Find("rightContent/scrollView/Grid").GetComponent<UIGrid>();
        m_activeTaskItemPrefab = _transform.Find("rightContent/scrollView/Grid/ActiveTaskItem").GetComponent<UIActiveTaskItem>();
        m_rightScrollView = _transform.Find("rightContent/scrollView").GetComponent<UIScrollView>();

    }


}
