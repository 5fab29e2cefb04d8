/*
 * Switches a map entry between a default look, with title text and background, and a selected
 * look, with only the selection marker, according to its own toggle's value.
 */
using UnityEngine;

public class UIPVPMapItem : MonoBehaviour
{
    public UIToggle tglSelf;


    UISprite sprBg;
    UILabel lblMapName;

    Transform caechTr;

    GameObject goSelect;

    public string title;

    void Awake()
    {
        caechTr = transform;
        tglSelf = caechTr.GetComponent<UIToggle>();
        sprBg = caechTr.GetComponent<UISprite>();
        lblMapName = caechTr.Find("lblMapName").GetComponent<UILabel>();
        goSelect = caechTr.Find("sprSelect").gameObject;

        // HideDefault clears the label, and the text read here during Awake is what ShowDefault
        // puts back.
        title = lblMapName.text;
    }

    void ShowDefault()
    {
        lblMapName.text = title;
        sprBg.enabled = true;
        goSelect.SetActive(false);
    }

    void HideDefault()
    {
        lblMapName.text = string.Empty;
        sprBg.enabled = false;
        goSelect.SetActive(true);
    }

    public void BindToToggleFunction()
    {
        if (tglSelf.value)
        {
            HideDefault();
        }
        else
        {
            ShowDefault();
        }
    }
}
