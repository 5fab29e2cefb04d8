/*
 * Caches the name label on Awake; UpdateData writes the weapon name and shows either the bought
 * marker or the price path according to isBought, and Show toggles the whole object.
 */
using UnityEngine;

public class WeaponItem : MonoBehaviour 
{
    UILabel weaponName;

    bool isBought = false;

	void  InitComp()
	{
        weaponName = transform.FindChild("lbl_name").GetComponent<UILabel>();
	}

    void Awake()
    {
        InitComp();
    }

    public void UpdateData(WeaponConfig config)
    {
        weaponName.text = config.weaponName;
        if (isBought == true)
        {
            ShowBought();
        }
        else
        {
            ShowPrice();
        }
    }

    public void Show(bool isShow)
    {
        gameObject.SetActive(isShow);
    }

    void ShowBought()
    {
        // Looks up the child "bought" on every call, so that child must exist under this item.
        transform.Find("bought").gameObject.SetActive(true);
    }

    void  ShowPrice()
	{
	}
}
