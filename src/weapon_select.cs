/*
 * Runs the battle weapon switcher: the current gun's name, icon and ammo, plus slots that preview
 * the next guns in cyclic order. SetState picks the starting gun from the last-used weapon type
 * kept in local storage. A click advances to the next gun, saves its type and notifies
 * OnChangeGun. RefershRealTimeGunData takes live gun data to keep the ammo text current and, after
 * a weapon change, the icon and name.
 */
using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;
using UnityEngine;

public class weapon_select : MonoBehaviour
{
    public delegate void OnChangeGunCall(GunData data);

    public OnChangeGunCall OnChangeGun;

    /// <summary>
    /// 能否切枪
    /// </summary>
    public bool CanChange;

    private bool isPressd;

    /// <summary>
    /// 枪选择界面
    /// </summary>
    private GameObject weapons;

    /// <summary>
    /// 当前枪界面
    /// </summary>
    private GameObject weaponNow;

    private UILabel lblBullet;

    public UILabel lblGunName;

    private UITexture txtIcon;

    /// <summary>
    /// 选择枪组件
    /// </summary>
    private UIBattleSelectGun[] selectGun;

    private List<GunData> gunDatas;

    private int currWeaponIndex;

    /// <summary>
    /// -1 never matches a real count, so the first refresh always writes the label.
    /// </summary>
    private int _curBullets = -1;


    private int _maxbullets = -1;

    private StorageModel lastUseGunModel;

    /// <summary>
    /// 点击碰撞体
    /// </summary>
    private GameObject boxCollider;

    private bool showColor;

    private bool first = true;

    private int lastWeaponID = -1;

    void Awake()
    {
        boxCollider = this.transform.Find("weaponBG/collider").gameObject;
        weaponNow = this.transform.Find("weaponBG").gameObject;
        lblBullet = weaponNow.transform.Find("lbl_bullet").GetComponent<UILabel>();
        lblGunName = weaponNow.transform.Find("lbl_gun_name").GetComponent<UILabel>();
        weapons = this.transform.Find("container").gameObject;
        txtIcon = weaponNow.transform.Find("weaponSprite").GetComponent<UITexture>();
        selectGun = weapons.GetComponentsInChildren<UIBattleSelectGun>();

        UIHelper.AddClickCallbackSelf(weapons.transform, FullScreenClose);

        // Loaded once here; SetState and ChangeNext both write back to it and save.
        lastUseGunModel = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_LastBattleUseGun);
    }

    public void SetState(List<GunData> gunDatas)
    {
        // With nothing saved, the first gun is used and its type is saved. Otherwise the saved
        // type is parsed as an int and matched against the list, and if no gun matches,
        // currWeaponIndex keeps its previous value, initially 0.
        if (string.IsNullOrEmpty(lastUseGunModel.SaveValue))
        {
            currWeaponIndex = 0;
            lastUseGunModel.SaveValue = gunDatas[currWeaponIndex].WeaponConfig.weaponType.ToString();
            lastUseGunModel.Save();
        }
        else
        {

            int lastUse = int.Parse(lastUseGunModel.SaveValue);
            for (int i = 0; i < gunDatas.Count; i++)
            {
                if (gunDatas[i].WeaponConfig.weaponType == lastUse)
                {
                    currWeaponIndex = i;
                    break;
                }
            }
        }

        this.gunDatas = gunDatas;
        lblGunName.text = gunDatas[currWeaponIndex].WeaponConfig.weaponName;
        SetMainIcon(gunDatas[currWeaponIndex].WeaponConfig.weaponPic);

        // Fills only as many slots as there are guns, up to the number of slots.
        int count = gunDatas.Count;
        if (count > selectGun.Length)
        {
            count = selectGun.Length;
        }

        for (int i = 0; i < count; i++)
        {
            // Slots show the guns after the current one: with 3 guns and current index 1, slot 0
            // gets gun 2 and slot 1 gets gun 0.
            int index = (currWeaponIndex + i + 1) % gunDatas.Count;
            selectGun[i].Index = i;
            selectGun[i].SetGunName(gunDatas[index].WeaponConfig.weaponName);
            selectGun[i].SetIcon(gunDatas[index].WeaponConfig.weaponPic);
        }
        // With fewer than 3 guns slot 1 is hidden, and with a single gun slot 0 is hidden too;
        // selectGun needs at least two entries here.
        if (gunDatas.Count < 3)
        {
            selectGun[1].gameObject.SetActive(false);

            if (gunDatas.Count < 2)
            {
                selectGun[0].gameObject.SetActive(false);
            }
        }
    }

    public void SetCurWeaponShow(int weaponID)
    {
        lblGunName.text = DataCenter.Instance.WeaponConfigDB[weaponID].weaponName;
        SetMainIcon(DataCenter.Instance.WeaponConfigDB[weaponID].weaponPic);
    }

    private void OnClickClose(GameObject go)
    {
    }

    public void ChangeNext()
    {
        weaponNow.SetActive(true);
        // Wraps to the first gun after the last: with 4 guns, index 3 moves to 0.
        int index = (currWeaponIndex + 1) % gunDatas.Count;
        if (gunDatas[index] != null && CanChange)
        {
            currWeaponIndex = index;
            lblGunName.text = gunDatas[currWeaponIndex].WeaponConfig.weaponName;
            SetMainIcon(gunDatas[currWeaponIndex].WeaponConfig.weaponPic);
            lastUseGunModel.SaveValue = gunDatas[currWeaponIndex].WeaponConfig.weaponType.ToString();
            lastUseGunModel.Save();
            // The guide's change counter is bumped only when a listener is attached.
            if (OnChangeGun != null)
            {
                OnChangeGun(gunDatas[currWeaponIndex]);
                GuideRecordMgr.Instance.AddChangeGunTimes(1);
            }
        }
        // Slot icons refresh even when CanChange refused the switch.
        updateWeapon();
    }

    private void updateWeapon()
    {

        // Repeats SetState's cyclic preview for the first two slots: slot 0 shows the next gun,
        // and slot 1 the one after that when there are more than two.
        if (gunDatas.Count > 1)
        {
            int index = (currWeaponIndex + 1) % gunDatas.Count;
            if (gunDatas[index] != null)
            {
                selectGun[0].SetIcon(gunDatas[index].WeaponConfig.weaponPic);
            }
            if (gunDatas.Count > 2)
            {
                index = (currWeaponIndex + 2) % gunDatas.Count;
                if (gunDatas[index] != null)
                {
                    selectGun[1].SetIcon(gunDatas[index].WeaponConfig.weaponPic);
                }
            }
        }
    }

    private void FullScreenClose(GameObject go)
    {
        weaponNow.SetActive(true);
    }

    private void OnClick()
    {
        ChangeNext();
    }

    /// <summary>
    /// 设置主界面的枪械图标
    /// </summary>
    /// <param name="name"></param>
    private void SetMainIcon(string name)
    {
        // The icon loads asynchronously. A failed load, or a texture at least 410 by 150, is
        // forced to 200 by 100; smaller textures are shown at native size.
        Action<Texture> call = (Texture txt) =>
        {
            txtIcon.mainTexture = txt;
            if (txt == null || (txt.width >= 410 && txt.height >= 150))
            {
                txtIcon.SetDimensions(200, 100);
            }

            else
            {
                txtIcon.MakePixelPerfect();
            }
        };
        UIHelper.LoadTexture(name, call);
    }

    private void RefershBullet(int curBullets, int maxbullets)
    {
        // The label is rebuilt only when a count changes, so repeated calls with the same 30/90
        // leave it untouched.
        if (_curBullets != curBullets || _maxbullets != maxbullets)
        {
            if (showColor)
            {
                lblBullet.text = GetColorText(ConstStringTable.GetNumIntern(curBullets) + "/" + ConstStringTable.GetNumIntern(maxbullets));
            }
            else
            {
                lblBullet.text = ConstStringTable.GetNumIntern(curBullets) + "/" + ConstStringTable.GetNumIntern(maxbullets);
            }
            _curBullets = curBullets;
            _maxbullets = maxbullets;
        }
    }

    public string GetColorText(string number)
    {
        // Prefixes NGUI's yellow colour tag to the text.
        return "[FFFF00]" + number;
    }

    public void ForBidClick(bool isTrue)
    {
        boxCollider.gameObject.SetActive(isTrue);
    }

    public void RefershRealTimeGunData(GunData data)
    {
        if (null == data)
        {
            return;
        }
        // Weapon IDs above 9900 hide the ammo label entirely.
        if (data.WeaponID > 9900)
        {
            lblBullet.gameObject.SetActive(false);
        }
        else
        {
            lblBullet.gameObject.SetActive(true);
            // Once per weapon, the ammo text turns coloured when the current clip capacity exceeds
            // the configured magazine size.
            if (first)
            {
                first = false;
                if (data.MaxAmmoInClip > data.curAttr.magazineSize)
                {
                    showColor = true;
                }
            }
            RefershBullet(data.AmmoInClip, data.MaxAmmoInClip);
        }

        // On a weapon change, the icon and name follow the new gun and the colour check resets.
        // This runs after the ammo refresh, so the new colour rule applies from the next call.
        if (data.WeaponID != lastWeaponID)
        {
            SetMainIcon(data.WeaponConfig.weaponPic);
            lblGunName.text = data.WeaponConfig.weaponName;
            lastWeaponID = data.WeaponID;
            first = true;
            showColor = false;
        }
    }
}
