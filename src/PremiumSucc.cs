/*
 * Result popup for weapon upgrades and weapon creation, driven by two Messenger messages it hears
 * only while enabled. SetCurGunData writes the current stats into the left column. A strengthen
 * message then writes the new stats into the right column and marks the ones that changed. A
 * create message instead shows a single column of stats in a one-column layout and opens the
 * popup. Clicking the mask hides the popup and restores the two-column layout.
 */
using UnityEngine;

public class PremiumSucc : MonoBehaviour
{
    private UISprite title;
    private UILabel weaponName;
    private UITexture weaponTxt;

    private GameObject AttrLeft;//武器属性左
    private GameObject AttrRight;//武器属性
    private UILabel[] nowAttrs;
    private UILabel[] nextAttrs;//强化后属性
    private GameObject[] arrows;
    void Awake()
    {
        title = transform.Find("title_icon").GetComponent<UISprite>();
        weaponName = transform.Find("title/Label").GetComponent<UILabel>();
        weaponTxt = transform.Find("weapon").GetComponent<UITexture>();

        AttrLeft = transform.Find("attrBG/attrFore").gameObject;
        AttrRight = transform.Find("attrBG/attrAfter").gameObject;

        // Five rows per column: combat power, fire power, magazine size, fire rate and crit. Row i
        // of each column is child i of its parent.
        nowAttrs = new UILabel[5];
        nextAttrs = new UILabel[5];
        arrows = new GameObject[5];

        for (int i = 0; i < 5; i++)
        {
            nowAttrs[i] = AttrLeft.transform.GetChild(i).Find("num").GetComponent<UILabel>();
            nextAttrs[i] = AttrRight.transform.GetChild(i).Find("num").GetComponent<UILabel>();
            arrows[i] = AttrRight.transform.GetChild(i).Find("Sprite").gameObject;
        }

        UIHelper.AddClickCallback(transform, "mask", RevertUI);
    }

    void OnEnable()
    {
        Messenger.AddListener<int, GunData, int>("MSG_STRENGTHEN_WEAPON", ShowThis);           //强化
        Messenger.AddListener<GunData>("MSG_CREATE_WEAPON", RefreshUI);                         //打造
    }

    void OnDisable()
    {
        Messenger.RemoveListener<int, GunData, int>("MSG_STRENGTHEN_WEAPON", ShowThis);
        Messenger.RemoveListener<GunData>("MSG_CREATE_WEAPON", RefreshUI);
    }

    private void ShowThis(int type, GunData gun, int times)
    {
        nextAttrs[0].text = gun.curCombatPower.ToString();
        nextAttrs[1].text = gun.curAttr.firePower.ToString();
        nextAttrs[2].text = gun.curAttr.magazineSize.ToString();
        nextAttrs[3].text = gun.curAttr.fireRate.ToString();
        // Crit is a fraction shown as a percent with one decimal, so 0.125 becomes 12.5%.
        nextAttrs[4].text = gun.curAttr.crit.ToString("0.0%");

        // Rows are compared by displayed text before any color prefix is added, so nowAttrs must
        // still hold the old values. Example: fire power 120 before and 135 after differ, so that
        // row gets the highlight color and its arrow. An unchanged row gets the plain color and no
        // arrow.
        for (int i = 0; i < 5; i++)
        {
            if (!string.Equals(nextAttrs[i].text, nowAttrs[i].text))
            {
                nextAttrs[i].text = "[00FF36]" + nextAttrs[i].text;
                arrows[i].SetActive(true);
            }
            else
            {
                nextAttrs[i].text = "[FFFFFF]" + nextAttrs[i].text;
                arrows[i].SetActive(false);
            }
        }
    }

    private void RefreshUI(GunData gun)
    {
        nowAttrs[0].text = gun.curCombatPower.ToString();
        nowAttrs[1].text = gun.curAttr.firePower.ToString();
        nowAttrs[2].text = gun.curAttr.magazineSize.ToString();
        nowAttrs[3].text = gun.curAttr.fireRate.ToString();
        nowAttrs[4].text = gun.curAttr.crit.ToString("0.0%");

        weaponName.text = gun.WeaponConfig.weaponName;
        UIHelper.SetTexture(weaponTxt, gun.WeaponConfig.weaponPic, true);

        // Switches to the one-column layout: the arrow and right column are hidden and the left
        // column moves to the centre.
        title.spriteName = "jiesuochenggong";
        AttrLeft.transform.parent.Find("arrow").gameObject.SetActive(false);
        AttrRight.SetActive(false);
        AttrLeft.transform.localPosition = Vector3.zero;

        gameObject.SetActive(true);
    }

    private void RevertUI(GameObject go)
    {
        gameObject.SetActive(false);
        title.spriteName = "jinjiechenggong";
        AttrLeft.transform.parent.Find("arrow").gameObject.SetActive(true);
        AttrRight.SetActive(true);
        // Restores the two-column layout, with the left column offset 145 units left, ready for
        // the next strengthen result.
        AttrLeft.transform.localPosition = new Vector3(-145f, 0, 0);
    }

    /// <summary>
    /// Must run before a strengthen message, so the left column holds the pre-upgrade values the
    /// new ones are compared with.
    /// </summary>
    public void SetCurGunData(GunData gun)
    {
        nowAttrs[0].text = gun.curCombatPower.ToString();
        nowAttrs[1].text = gun.curAttr.firePower.ToString();
        nowAttrs[2].text = gun.curAttr.magazineSize.ToString();
        nowAttrs[3].text = gun.curAttr.fireRate.ToString();
        nowAttrs[4].text = gun.curAttr.crit.ToString("0.0%");

        weaponName.text = gun.WeaponConfig.weaponName;
        UIHelper.SetTexture(weaponTxt, gun.WeaponConfig.weaponPic, true);
    }
}
