/*
 * Holds references to the chapter map widgets: three difficulty toggles, two arrow buttons, two
 * labels, a mask sprite, the map items and a selection effect. Awake finds each one by child path,
 * so a renamed or moved child makes Find return null and the following call throw.
 */
using UnityEngine;

public class UIChapterMap : MonoBehaviour
{
    public UIToggle btnNormal;
    public UIToggle btnTrouble;
    public UIToggle btnHell;
    public UIButton btnLefArrow;
    public UIButton btnRightArrow;
    public UILabel lblChapter;
    public UILabel lblChapterName;
    public UISprite sprMask;
    public UIChapterMapItem[] mapItems;
    public GameObject effectSelect;

    void Awake()
    {
        btnNormal = transform.Find("bottom/btnNormal").GetComponent<UIToggle>();
        btnTrouble = transform.Find("bottom/btnTrouble").GetComponent<UIToggle>();
        btnHell = transform.Find("bottom/btnHell").GetComponent<UIToggle>();
        btnLefArrow = transform.Find("btnLeftArrow").GetComponent<UIButton>();
        btnRightArrow = transform.Find("btnRightArrow").GetComponent<UIButton>();
        lblChapter = transform.Find("lblChapter").GetComponent<UILabel>();
        lblChapterName = transform.Find("lblChapterName").GetComponent<UILabel>();
        // GetComponentsInChildren also checks the Items object itself, and by default skips
        // inactive objects, so inactive items are left out of mapItems.
        mapItems = transform.Find("Items").GetComponentsInChildren<UIChapterMapItem>();
        sprMask = transform.Find("sprMask").GetComponent<UISprite>();
        effectSelect = transform.Find("Items/ef_xuanzeguanka").gameObject;
    }
}
