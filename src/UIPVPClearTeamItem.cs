/*
 * Fills one row of the PVP results table with name, level, kills/deaths, the weapon's name and
 * picture from the weapon config table, an own-player background and an MVP marker; the picture
 * loads through a callback that fits it to a 165 by 60 area.
 */
using System;
using UnityEngine;

public class UIPVPClearTeamItem : MonoBehaviour
{
    public UILabel lblNickName;
    public UILabel lblLevel;
    public UILabel lblKillInfo;
    public UILabel lblGunName;
    public UISprite sprBg;
    public UITexture txtGunIcon;
    public UISprite sprMVP;

    public void UpdateItem(string name, int level, int killCount, int deadCount, int wpConfigID,bool isOwn,bool mvp)
    {
        lblNickName.text = name;
        lblLevel.text = "Lv." + level;
        lblKillInfo.text = killCount + "/" + deadCount;

        WeaponConfig config = DataCenter.Instance.WeaponConfigDB[wpConfigID];

        lblGunName.text = config.weaponName;
        ShowTexture(txtGunIcon, config.weaponPic);
        // The background sprite changes only for the owner's row; other rows keep whatever sprite
        // they already have.
        if (isOwn)
        {
            sprBg.spriteName = "jiesuandiban";
        }
        sprMVP.gameObject.SetActive(mvp);
    }

    public void ShowTexture(UITexture ret, string name)
    {
        // Textures narrower than 165 or shorter than 60 are shown at native size; larger ones, and
        // a missing texture, are set to 165 by 60. Example: a 200 by 50 texture is under 60 high,
        // so it is drawn pixel-perfect at 200 by 50.
        Action<Texture> hanlde = (txt) =>
        {
            ret.mainTexture = txt;
            if (txt != null)
            {
                if (txt.width < 165 || txt.height < 60)
                {
                    ret.MakePixelPerfect();
                }
                else
                {
                    ret.SetDimensions(165, 60);
                }
            }
            else
            {
                ret.SetDimensions(165, 60);
            }
        };
        UIHelper.LoadTexture(name, hanlde);
    }
}
