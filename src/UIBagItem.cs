/*
 * Shows one bag entry for a hero, a gun or an item, switching on the runtime type of the data
 * passed to SetData. Awake resolves all child widgets by name, and SetData fills the name, icon,
 * equipped state and the type-specific badges from that data. Callers register clicks through
 * SetDressClick for the equip button and SetShowClick for the entry's own toggle. GetCurWeaponType
 * returns the weapon type recorded by the last gun shown.
 */
using System;
using UnityEngine;


public class UIBagItem : MonoBehaviour
{

    public ActorDataComp Data;
    UIToggle tglSelf;
    UITexture txtSelf;

    UISprite sprLevel;
    UISprite sprType;
    UIButton btnDress;
    UISprite btnUndress;
    UILabel lblName;
    UILabel lblFight;
    UILabel fight;
    UITexture txtIcon;

    /// <summary>
    /// Written only in the gun branch of SetData. It stays 0 until a gun is shown and keeps the
    /// last gun's type afterwards.
    /// </summary>
    private int curType;

	/// <summary>
	/// Each lookup uses a fixed child name. If a child is renamed or missing, Find returns null and
	/// the GetComponent call after it throws.
	/// </summary>
	void Awake () 
    {
        tglSelf = GetComponent<UIToggle>();
        txtSelf = GetComponent<UITexture>();

        sprLevel = transform.Find("spr_level").GetComponent<UISprite>();
        sprType = transform.Find("spr_type").GetComponent<UISprite>();
        btnDress = transform.Find("btn_dress").GetComponent<UIButton>();
        btnUndress = transform.Find("btn_undress").GetComponent<UISprite>();
        lblName = transform.Find("lbl_name").GetComponent<UILabel>();
        lblFight = transform.Find("lbl_fight").GetComponent<UILabel>();
        fight = transform.Find("fight").GetComponent<UILabel>();
        txtIcon = transform.Find("txt_icon").GetComponent<UITexture>();
	}


//-------data-------s  

    public void SetData(ActorDataComp data)
    {
        this.Data = data;
        // The hero branch hides only the level sprite. The type sprite and the fight labels keep
        // whatever state they had before.
        if (Data is PlayerDataComp)//英雄
        {
            PlayerDataComp d = Data as PlayerDataComp;
            SetName(d.GetPlayerConfigAttr().heroName);
            // Heroes are checked by their config id. Guns and items below pass the data object
            // itself to their managers.
            bool bDiss = RoleMgr.Instance.isEquipRole(d.GetPlayerConfigAttr().id);
            SetDressState(bDiss);
            SetIcon(d.GetPlayerConfigAttr().pic);
            sprLevel.gameObject.SetActive(false);

        }
        else if (Data is GunData) //枪械
        {
            GunData d = Data as GunData;
            
            SetName(d.WeaponConfig.weaponName);
            curType = d.WeaponConfig.weaponType;

            bool bDiss = GunMgr.Instance.IsEquipGun(d);
            SetDressState(bDiss);

            SetIcon(d.WeaponConfig.weaponPic);

            sprLevel.gameObject.SetActive(true);
            // weaponOrder 1 to 4 selects one of four level sprite names. Any other value hides the
            // level sprite entirely.
            if (d.WeaponConfig.weaponOrder == 1)
            {
                sprLevel.spriteName = "c";
            }
            else if (d.WeaponConfig.weaponOrder == 2)
            {
                sprLevel.spriteName = "B";
            }
            else if (d.WeaponConfig.weaponOrder == 3)
            {
                sprLevel.spriteName = "a";
            }
            else if (d.WeaponConfig.weaponOrder == 4)
            {
                sprLevel.spriteName = "s";
            }
            else 
            {
                sprLevel.gameObject.SetActive(false);
            }

            // The entry's own background texture is chosen from the gun's quality grade.
            UIStorage.SetGunQualityTexture(txtSelf, (int)d.WeaponQualityGrade);

            sprType.gameObject.SetActive(true);
            // weaponType 1 to 4 picks the type badge. Other values hide it, while curType above
            // still records the raw value.
            if (d.WeaponConfig.weaponType == 1) 
            {
                sprType.spriteName = "tu";
            }
            else if (d.WeaponConfig.weaponType == 2)
            {
                sprType.spriteName = "zhong";
            }
            else if (d.WeaponConfig.weaponType == 3)
            {
                sprType.spriteName = "ke";
            }
            else if (d.WeaponConfig.weaponType == 4)
            {
                sprType.spriteName = "ju";
            }
            else
            {
                sprType.gameObject.SetActive(false);
            }
            lblFight.gameObject.SetActive(true);
            fight.gameObject.SetActive(true);
            // Shows the gun's current combat power as plain text. The ItemData branch hides both
            // fight labels again.
            lblFight.text =  d.curCombatPower.ToString();


        }
        else if (Data is ItemData) //道具，货币
        {
            // The item's count is appended to its name, so a name X with Number 3 displays as "X *
            // 3".
            ItemData d = Data as ItemData;

            //区分数量
            SetName(d.DataConfig.name + " * " + d.Number);
            bool bDiss = ItemMgr.Instance.IsEquipItem(d);
            SetDressState(bDiss);
            SetIcon(d.DataConfig.pic);
            //区分品质
            UIHelper.SetTexture(txtSelf, "UI/Texture/dikuang", false);

            // Items show no type, level or fight widgets.
            sprType.gameObject.SetActive(false);
            sprLevel.gameObject.SetActive(false);
            lblFight.gameObject.SetActive(false);
            fight.gameObject.SetActive(false);

        }
    
    }


    public GameObject GetBtnDress()
    {
        return btnDress.gameObject;
    }


    public int GetCurWeaponType()
    {
        return curType;
    }

//-------data-------e  


    public void SetDressState(bool dress)
    {
        // The two widgets are shown in turn: an equipped entry shows btnUndress and hides
        // btnDress, and an unequipped one shows btnDress and hides btnUndress.
        btnDress.gameObject.SetActive(!dress);
        btnUndress.gameObject.SetActive(dress);
    }

    public void SetDressClick(UIEventListener.VoidDelegate callback)
    {
        UIHelper.AddClickCallbackSelf(btnDress.transform, callback);
    }


    private void SetName(string name)
    {
        lblName.text = name;
    }

    private void SetIcon(string iconName)
    {
        // Runs once the texture is loaded. Anything narrower than 410 or shorter than 150 keeps
        // its native pixel size. Larger textures, or a null one, are forced to 320x160. For
        // example, 256x128 stays as is, while 512x256 becomes 320x160.
        Action<Texture> func = txt =>
        {
            txtIcon.mainTexture = txt;
            if (txt != null && (txt.width < 410 || txt.height < 150))
            {
                txtIcon.MakePixelPerfect();
            }
            else
            {
                txtIcon.SetDimensions(320, 160);
            }
        };
        UIHelper.LoadTexture(iconName, func);
    }

    public void SetShowClick(UIEventListener.VoidDelegate callback)
    {
        UIHelper.AddClickCallbackSelf(tglSelf.transform, callback);
    }

}
