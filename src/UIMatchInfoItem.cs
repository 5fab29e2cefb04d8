/*
 * Displays one row of a team instance's score list: a highlight sprite marking the local player,
 * plus name, kill and death labels bound by child path in Awake. One UpdateItem overload fills the
 * row, and the other blanks the three texts and only toggles the highlight.
 */
using UnityEngine;
/// <summary>
/// 组队副本信息item
/// </summary>
public class UIMatchInfoItem : MonoBehaviour {
    public UISprite sprOwn;
    public UILabel lblName;
    public UILabel lblKill;
    public UILabel lblDeath;
    private Transform caechTr;

    private void Awake()
    {
        caechTr = transform;
        // The child lookups run here, so neither UpdateItem overload may be called before this
        // component has awakened.
        sprOwn = caechTr.Find("sprOwnBg").GetComponent<UISprite>();
        lblName = caechTr.Find("lblName").GetComponent<UILabel>();
        lblKill = caechTr.Find("lblKill").GetComponent<UILabel>();
        lblDeath = caechTr.Find("lblDeath").GetComponent<UILabel>();
    }

    public void UpdateItem(bool isOwn,string name, int kill, int death)
    {
        sprOwn.enabled = isOwn;
        lblName.text = name;
        lblKill.text = ConstStringTable.GetNumIntern(kill);
        lblDeath.text = ConstStringTable.GetNumIntern(death);
    }

    /// <summary>
    /// Clears the row's text; passing false also hides the own-player highlight.
    /// </summary>
    public void UpdateItem(bool show)
    {
        sprOwn.enabled = show;
        lblName.text = string.Empty;
        lblKill.text = string.Empty;
        lblDeath.text = string.Empty;
    }
}
