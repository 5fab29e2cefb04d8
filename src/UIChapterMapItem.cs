/*
 * Drives one level node on a chapter map. Awake caches the node's lock and unlock sprites, stars,
 * selection toggle and line grid, and fills the sprite-name tables. SetLock and SetUnLock switch
 * between the locked and unlocked looks and record the level's attributes. SetUnLock also chooses
 * the icon by difficulty and shows the stars, while SetLineState restyles every sprite in the line
 * grid and lays the grid out again.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIChapterMapItem : MonoBehaviour
{
    public GameObject objSelSprite;
    public UISprite sprLock;
    public UISprite sprUnLock;
    public GameObject sprStar1;
    public GameObject sprStar2;
    public GameObject sprStar3;
    public GameObject Stars;
    public UIGrid lineGrid;
    public LevelAttr levelAttr;

    private UIToggle toggleSel;

    /// <summary>
    /// Indexed by difficultyId. Awake fills only indices 1 to 3, and an id of 4 or more throws
    /// IndexOutOfRangeException in SetUnLock.
    /// </summary>
    private string[] strLevelMode = new string[4];
    /// <summary>
    /// Index 0 is the locked line style and index 1 the unlocked style, as chosen in SetLineState.
    /// </summary>
    private string[] strSpriteLine = new string[2];

    void Awake()
    {
        sprLock = transform.Find("sprLock").GetComponent<UISprite>();
        sprUnLock = transform.Find("sprUnLock").GetComponent<UISprite>();
        Stars = transform.Find("Stars").gameObject;
        sprStar1 = transform.Find("Stars/sprStar1").gameObject;
        sprStar2 = transform.Find("Stars/sprStar2").gameObject;
        sprStar3 = transform.Find("Stars/sprStar3").gameObject;
        objSelSprite = transform.Find("select").gameObject;
        toggleSel = transform.GetComponent<UIToggle>();
        lineGrid = UIHelper.SubComponentGet<UIGrid>(transform, "line");
        strLevelMode[1] = "guanqiatubiao";
        strLevelMode[2] = "guanqiatubiao1";
        strLevelMode[3] = "guanqiatubiao2";
        strSpriteLine[0] = "fangxiang_1";
        strSpriteLine[1] = "fangxiang_2";
    }

    //设置关卡上锁状态
    public void SetLock(LevelAttr attr)
    {
        levelAttr = attr;
        sprLock.gameObject.SetActive(true);
        sprUnLock.gameObject.SetActive(false);
        Stars.gameObject.SetActive(false);
    }

    public void ShowSelSprite(bool bSel)
    {
        toggleSel.Set(bSel, true);
    }

    //设置关卡解锁状态
    public void SetUnLock(LevelAttr attr, int star)
    {
        levelAttr = attr;
        sprUnLock.spriteName = strLevelMode[attr.difficultyId];
        sprUnLock.gameObject.SetActive(true);
        sprLock.gameObject.SetActive(false);

        Stars.gameObject.SetActive(true);
        // Each star needs one more point than the one before it: a value of 2 shows the first two
        // stars, 0 or less shows none, and anything above 3 shows all three.
        sprStar1.SetActive(star > 0);
        sprStar2.SetActive(star > 1);
        sprStar3.SetActive(star > 2);
    }

    //设置线的状态
    public void SetLineState(UIChapterMapItem nextNode, bool bUnlock)
    {
        int i = bUnlock ? 1 : 0;

        List<Transform> children = lineGrid.GetChildList();
        for (int m = 0; m < children.Count; m++)
        {
            UISprite tmpSprite = UIHelper.ComponentGet<UISprite>(children[m]);
            tmpSprite.spriteName = strSpriteLine[i];
        }
        // Reposition runs the grid layout right after the sprites change.
        lineGrid.repositionNow = true;
        lineGrid.Reposition();
    }
}
