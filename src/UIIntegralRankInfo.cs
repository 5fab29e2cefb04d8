/*
 * Window component for the ranking page. Awake calls the base Awake, caches the transform, then
 * finds the scroll list, the player's own rank row, labels, the close and award buttons and the
 * rule text list by child path. ActiveIntegralRankMgr fills these after loading. A missing child
 * path makes Find return null and Awake throw.
 */
using UnityEngine;

/// <summary>
/// 积分排行窗体类
/// </summary>
public class UIIntegralRankInfo : UIBase
{
    private Transform _transform;

    public LoopScrollViewManager m_loopScrollView;
    public UIIntegralRankItem m_myitem;
    public UILabel m_tagNameT;
    public GameObject m_btnClose;
    public GameObject m_btnAward;
    public UITextList m_text;
    public UILabel m_btnNameT;
    public UILabel m_lblTime;

    public void Awake()
    {
        base.Awake();

        _transform = transform;

        m_loopScrollView = _transform.Find("root/LoopScrollView").GetComponent<LoopScrollViewManager>();
        // The player's own row is a UIIntegralRankItem filled by UpdateItem with rank, name and
        // score.
        m_myitem = _transform.Find("root/myRank").GetComponent<UIIntegralRankItem>();
        m_tagNameT = _transform.Find("root/TagName").GetComponent<UILabel>();
        m_btnClose = _transform.Find("btnClose").gameObject;
        m_text = _transform.Find("Right/Sprite3").GetComponent<UITextList>();
        m_btnAward = _transform.Find("Right/btnAward").gameObject;
        m_btnNameT = _transform.Find("Right/btnAward/Label").GetComponent<UILabel>();
        m_lblTime = _transform.Find("Right/lblTime").GetComponent<UILabel>();
    }
}
