using UnityEngine;

/// <summary>
/// Guide overlay, loaded as "UI/Prefab/Guide". It holds the pieces that the guide actions place over
/// other screens: the mask background, the arrow and finger, the enemy frame and the tip line.
/// </summary>
public class UIGuide : UIBase
{
    public GameObject bgObject;      //遮罩背景
    public GameObject fire;          //箭头, turned by GuideAttr.angle
    public GameObject fingersClick;  //点击手指
    public GameObject line;          //提示线
    public GameObject kuangObject;   //敌人框
    public GameObject tipObject;     //提示框

    protected override void Awake()
    {
        base.Awake();
        bgObject = transform.Find("bg").gameObject;
        fire = transform.Find("ef_dianji_kaihuo").gameObject;
        fingersClick = transform.Find("fingersClick").gameObject;
        line = transform.Find("line").gameObject;
        kuangObject = transform.Find("kuang").gameObject;
        tipObject = transform.Find("tip").gameObject;
    }

    /// <summary>
    /// Hides every piece, leaving an empty overlay for the next step.
    /// </summary>
    public void InitUI()
    {
        bgObject.SetActive(false);
        fire.SetActive(false);
        fingersClick.SetActive(false);
        line.SetActive(false);
        kuangObject.SetActive(false);
        tipObject.SetActive(false);
    }

    /// <summary>
    /// Shows the mask background for a step with a mask type, before the step's action looks it up.
    /// </summary>
    public void dealGuideAttrLayout(GuideAttr attr)
    {
        bgObject.SetActive(attr.maskType == (int)EGuideMaskType.MaskBg_ClickEvent || attr.maskType == (int)EGuideMaskType.MaskBg_WithClickEvent);
    }

    public void ShowGuideObejct()
    {
        gameObject.SetActive(true);
    }

    public void HideGuideObject()
    {
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Closes this overlay when a new one replaces it.
    /// </summary>
    public void ClearUI()
    {
        Close();
    }
}
