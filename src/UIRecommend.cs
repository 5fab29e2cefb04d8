/*
 * Shows one recommended gun with its icon, name, level and combat power. Awake binds the child
 * widgets, and SetData fills them and switches between the buy and equip buttons depending on
 * whether the player owns the gun.
 */
using UnityEngine;
using System.Text;

public class UIRecommend : UIBase
{
    UITexture itemIcon;
    UILabel itemName;
    UILabel itemFight;
    public GameObject btnBuy;
    public GameObject btnEquip;

    void Awake()
    {
        base.Awake();
        itemIcon = transform.Find("item/txt_icon").GetComponent<UITexture>();
        itemName = transform.Find("item/lbl_name").GetComponent<UILabel>();
        itemFight = transform.Find("item/lbl_fight").GetComponent<UILabel>();
        btnBuy = transform.Find("item/btnBuy").gameObject;
        btnEquip = transform.Find("item/btn_dress").gameObject;
    }

    /// <summary>
    /// An owned gun shows its real WeaponLv. An unowned gun always shows "Lv.1". The combat power
    /// comes from the data in both cases.
    /// </summary>
    public void SetData(GunData data)
    {
        bool isHad = GunMgr.Instance.HaveGun(data.WeaponID);

        SetHaveGunBtnState(isHad);
        if (isHad)
        {
            itemName.text = data.WeaponConfig.weaponName + "  Lv." + data.WeaponLv;
        }
        else
        {
            itemName.text = new StringBuilder().Append(data.WeaponConfig.weaponName).Append("  Lv.1").ToString();
        }
        UIHelper.SetTexture(itemIcon, data.WeaponConfig.weaponPic, false);
       
        itemFight.text = data.curCombatPower.ToString();
    }

    /// <summary>
    /// Exactly one of the two buttons is visible: equip when owned, buy otherwise.
    /// </summary>
    public void SetHaveGunBtnState(bool isHad)
    {
        btnEquip.SetActive(isHad);
        btnBuy.SetActive(!isHad);
    }
}
