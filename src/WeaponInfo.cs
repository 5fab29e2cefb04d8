/*
 * Weapon detail panel. Awake caches the labels, five stat rows and two buttons, hooks the buttons,
 * then hides the panel. SetGunData stores the gun, shows either the equipped mark or the equip
 * button depending on GunMgr, and RefreshUI fills current and max stats, name, picture, grade and
 * description. Return hides the panel and restores backpack UI state.
 */
using UnityEngine;
using ConstData;

public class WeaponInfo : MonoBehaviour 
{
	private UILabel weaponName;
	private UITexture weaponTxt;
	private UISprite weaponOrder;

	private UILabel describe;

	private UILabel[] nowAttrs;
	private UILabel[] maxAttrs;

	private UIButton btnReturn;
	private UIButton btnEquip;

	private UISprite equipped;

	private GunData curGun;

	void Awake()
	{
		weaponName = transform.Find("title/Label").GetComponent<UILabel>();
		weaponTxt = transform.Find("showbg/txt_weapon").GetComponent<UITexture>();
		weaponOrder = transform.Find("showbg/level").GetComponent<UISprite>();

		describe = transform.Find("infobg/describe").GetComponent<UILabel>();

		nowAttrs = new UILabel[5];
		maxAttrs = new UILabel[5];
		
		// Each of the first five children of "attr" is one stat row with a current and a max
		// label, in the order RefreshUI writes them.
		for(int i = 0 ; i < 5 ; i ++)
		{
			nowAttrs[i] = transform.Find("attr").GetChild(i).Find("lbl_level").GetComponent<UILabel>();
			maxAttrs[i] = transform.Find("attr").GetChild(i).Find("lbl_max").GetComponent<UILabel>();
		}

		equipped = transform.Find("spr_equip").GetComponent<UISprite>();

		btnReturn = transform.Find("btn_return").GetComponent<UIButton>();
		btnEquip = transform.Find("btn_equip").GetComponent<UIButton>();

		UIHelper.AddClickCallbackSelf(btnReturn.transform, ReturnMain);
		UIHelper.AddClickCallbackSelf(btnEquip.transform, EquipWeapon);

		this.gameObject.SetActive(false);
	}

	void EquipWeapon(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		// The item dressed is the backpack's current bag item, not curGun, and the equipped mark
		// is then shown without checking the outcome.
		BackpackMgr.Instance.bp.Dress(BackpackMgr.Instance.bp.GetCurBagItem().GetBtnDress());

		equipped.gameObject.SetActive(true);
		btnEquip.gameObject.SetActive(false);
	}

	void ReturnMain(GameObject go)
	{
		SoundMgr.Instance.PlayClip("Click");
		this.gameObject.SetActive(false);
		BackpackMgr.Instance.bp.SetSomeUIState(true);
	}

	public void SetGunData(GunData gundata)
	{
		curGun = gundata;
		// Exactly one of the equipped mark and the equip button is active after this branch.
		if(GunMgr.Instance.IsEquipGun(curGun))
		{
			equipped.gameObject.SetActive(true);
			btnEquip.gameObject.SetActive(false);
		}
		else
		{
			equipped.gameObject.SetActive(false);
			btnEquip.gameObject.SetActive(true);
		}

		RefreshUI();
	}

	void RefreshUI()
	{
		nowAttrs[0].text = curGun.curAttr.firePower.ToString();
		// The "0.0%" format multiplies by 100, so 0.125 is shown as 12.5%.
		nowAttrs[1].text = curGun.curAttr.penetrate.ToString("0.0%");
		nowAttrs[2].text = curGun.curAttr.crit.ToString("0.0%");
		nowAttrs[3].text = curGun.curAttr.fireRate.ToString();
		nowAttrs[4].text = curGun.curAttr.magazineSize.ToString();
		
		maxAttrs[0].text = curGun.maxAttr.firePower.ToString();
		maxAttrs[1].text = curGun.maxAttr.penetrate.ToString("0.0%");
		maxAttrs[2].text = curGun.maxAttr.crit.ToString("0.0%");
		maxAttrs[3].text = curGun.maxAttr.fireRate.ToString();
		maxAttrs[4].text = curGun.maxAttr.magazineSize.ToString();

		weaponName.text = curGun.WeaponConfig.weaponName;
		UIHelper.SetTexture(weaponTxt, curGun.WeaponConfig.weaponPic, true);
		// Grades 1 to 4 map to the sprites "c", "B", "a" and "s". Any other value hides the grade
		// sprite.
		if(curGun.WeaponConfig.weaponOrder >= 1 && curGun.WeaponConfig.weaponOrder <= 4)
		{
			weaponOrder.gameObject.SetActive(true);
		}
		if(curGun.WeaponConfig.weaponOrder == 1)
		{
			weaponOrder.spriteName = "c";
		}
		else if(curGun.WeaponConfig.weaponOrder == 2)
		{
			weaponOrder.spriteName = "B";
		}
		else if(curGun.WeaponConfig.weaponOrder == 3)
		{
			weaponOrder.spriteName = "a";
		}
		else if(curGun.WeaponConfig.weaponOrder == 4)
		{
			weaponOrder.spriteName = "s";
		}
		else
		{
			weaponOrder.gameObject.SetActive(false);
		}

		describe.text = curGun.WeaponConfig.weaponIntroduce;
	}
}
