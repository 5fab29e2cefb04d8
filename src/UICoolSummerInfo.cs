/*
 * Window component for the summer event page. Awake calls the base Awake, caches the transform,
 * then finds the buttons, the new-user panel and three labels by child path. ActiveCoolSummerMode
 * reads these fields once the prefab loads. Transform.Find returns null for a missing path, so
 * renaming a child in the prefab makes Awake throw.
 */
using UnityEngine;

/// <summary>
/// 清凉一夏窗体类
/// </summary>
public class UICoolSummerInfo : UIBase
{
    private Transform _transform;

    public GameObject m_btnParticipateB;
    public GameObject m_btnNewParticipateB;
    public GameObject m_btnRuleB;
    public GameObject m_newUser;

    public UILabel m_lblPromptT;
    public UILabel m_lblTimeT;
    public UILabel m_lbParConT;

    public void Awake()
    {
        base.Awake();

        _transform = transform;

        m_btnParticipateB = _transform.Find("BtnParticipate").gameObject;
        // The new-user participate button sits inside the newUser panel, so toggling m_newUser
        // also shows or hides it.
        m_btnNewParticipateB = _transform.Find("newUser/BtnParticipate").gameObject;
        m_btnRuleB = _transform.Find("BtnRule").gameObject;
        m_newUser = _transform.Find("newUser").gameObject;

        m_lblPromptT = _transform.Find("ScrollView/LblPrompt").GetComponent<UILabel>();
        m_lblTimeT = _transform.Find("LblTime").GetComponent<UILabel>();
        // This label is a child of BtnParticipate, so hiding that button hides its text too.
        m_lbParConT = _transform.Find("BtnParticipate/LbParCon").GetComponent<UILabel>();
    }
}
