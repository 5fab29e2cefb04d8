/*
 * Fills the three weapon slots type_one, type_two and type_three with the gun GunMgr reports as
 * equipped for Regula, Gravity and Experiment. Awake caches the slot transforms, so RefreshUI only
 * works after Awake has run. RefreshUI(0) refreshes all three slots, 1 to 3 refresh one slot each,
 * and 4 or any other value changes nothing. A slot shows its sub_item with name, combat power and
 * icon when a gun is found, and hides sub_item when the lookup returns null.
 */
using UnityEngine;

public class BagWeapons : MonoBehaviour
{
    /// <summary>
    /// Slot roots are looked up once by child name; if a child is missing, its field stays null and
    /// the matching refresh throws.
    /// </summary>
    private Transform weaponType1;
    private Transform weaponType2;
    private Transform weaponType3;

    void Awake()
    {
        weaponType1 = transform.Find("type_one");
        weaponType2 = transform.Find("type_two");
        weaponType3 = transform.Find("type_three");
    }

    public void RefreshUI(int type)
    {
        switch (type)
        {
            // Type 0 reads all three equipped guns first, then updates each slot on its own, so an
            // empty slot hides without affecting the others.
            case 0:
                GunData gun2 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula);
                GunData gun3 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Gravity);
                GunData gun4 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Experiment);
                if (gun2 != null)
                {
                    weaponType1.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun2.WeaponConfig.weaponName;
                    weaponType1.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun2.curCombatPower.ToString();
                    // The icon is loaded into the slot's UITexture at 250 by 125.
                    UIHelper.SetTexture(weaponType1.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun2.WeaponConfig.weaponPic, 250, 125);
                    // Activated last, so a slot hidden by an earlier null lookup shows again once
                    // a gun is equipped for it.
                    weaponType1.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    // Hiding sub_item leaves the old labels and icon in place; the next refresh
                    // that finds a gun overwrites them.
                    weaponType1.Find("sub_item").gameObject.SetActive(false);
                }
                if (gun3 != null)
                {
                    weaponType2.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun3.WeaponConfig.weaponName;
                    weaponType2.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun3.curCombatPower.ToString();
                    UIHelper.SetTexture(weaponType2.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun3.WeaponConfig.weaponPic, 250, 125);
                    weaponType2.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    weaponType2.Find("sub_item").gameObject.SetActive(false);
                }
                if (gun4 != null)
                {
                    weaponType3.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun4.WeaponConfig.weaponName;
                    weaponType3.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun4.curCombatPower.ToString();
                    UIHelper.SetTexture(weaponType3.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun4.WeaponConfig.weaponPic, 250, 125);
                    weaponType3.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    weaponType3.Find("sub_item").gameObject.SetActive(false);
                }
                break;
            // Types 1 to 3 each repeat one branch of type 0: 1 is the Regula slot, 2 is Gravity
            // and 3 is Experiment.
            case 1:
                GunData gun5 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula);
                if (gun5 != null)
                {
                    weaponType1.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun5.WeaponConfig.weaponName;
                    weaponType1.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun5.curCombatPower.ToString();
                    UIHelper.SetTexture(weaponType1.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun5.WeaponConfig.weaponPic, 250, 125);
                    weaponType1.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    weaponType1.Find("sub_item").gameObject.SetActive(false);
                }
                break;
            case 2:
                GunData gun6 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Gravity);
                if (gun6 != null)
                {
                    weaponType2.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun6.WeaponConfig.weaponName;
                    weaponType2.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun6.curCombatPower.ToString();
                    UIHelper.SetTexture(weaponType2.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun6.WeaponConfig.weaponPic, 250, 125);
                    weaponType2.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    weaponType2.Find("sub_item").gameObject.SetActive(false);
                }
                break;
            case 3:
                GunData gun7 = GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Experiment);
                if (gun7 != null)
                {
                    weaponType3.Find("sub_item/lbl_name").GetComponent<UILabel>().text = gun7.WeaponConfig.weaponName;
                    weaponType3.Find("sub_item/lbl_fight").GetComponent<UILabel>().text = gun7.curCombatPower.ToString();
                    UIHelper.SetTexture(weaponType3.Find("sub_item/weapon_icon").GetComponent<UITexture>(), gun7.WeaponConfig.weaponPic, 250, 125);
                    weaponType3.Find("sub_item").gameObject.SetActive(true);
                }
                else
                {
                    weaponType3.Find("sub_item").gameObject.SetActive(false);
                }
                break;
            // Type 4 is accepted but updates no slot.
            case 4:
                break;
        }
    }
}
