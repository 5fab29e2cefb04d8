/*
 * Shows one month-card reward as an icon, a caption and an effects object. Awake caches the
 * children by fixed names, so setInfo must only be called after Awake has run.
 */
using UnityEngine;

public class MonthCardItem : MonoBehaviour
{
    [HideInInspector]
    public UILabel m_contentT;
    [HideInInspector]
    public UITexture m_icon;
    private Transform m_effects;
    private Transform _transform;

    void Awake()
    {
        _transform = transform;
        m_contentT = _transform.Find("Content").GetComponent<UILabel>();
        m_icon = _transform.Find("Icon").GetComponent<UITexture>();
        m_effects = _transform.Find("effects");
    }

    public void setInfo(GoodsFactory.GoodsStandard data)
    {
        UIHelper.SetTextureReward(m_icon, GoodsFactory.GetIconName(data));
        // The caption is the goods name, then "*", then the count, e.g. a Number of 5 ends the
        // text with "*5".
        m_contentT.text = GoodsFactory.GetGoodsName(data) + "*" + data.Number;

        m_effects.gameObject.SetActive(true);
    }
}
