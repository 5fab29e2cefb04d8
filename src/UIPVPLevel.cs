/*
 * Caches references to the PVP mode-selection screen's four mode toggles, its map name label, its
 * map picture and its top bar in Awake, then lets callers update the shown map name and picture.
 */
using UnityEngine;

public class UIPVPLevel : UIBase
{
    public UIToggle btnRamdom;
    public UIToggle btnTen;
    public UIToggle btnDeath;
    public UIToggle btnBoat;

    public UITop top;
    Transform cacheTr;

    UILabel lblMapName;
    UITexture txtMapIcon;

    /// <summary>
    /// The public toggle and top fields are overwritten here with children found by path, so any
    /// values assigned in the Inspector are replaced.
    /// </summary>
    void Awake()
    {
        base.Awake();

        cacheTr = transform;

        btnRamdom = cacheTr.Find("LeftContent/Grid/btnRamdom").GetComponent<UIToggle>();
        btnTen = cacheTr.Find("LeftContent/Grid/btnTen").GetComponent<UIToggle>();
        btnDeath = cacheTr.Find("LeftContent/Grid/btnDeath").GetComponent<UIToggle>();
        btnBoat = cacheTr.Find("LeftContent/Grid/btnBoat").GetComponent<UIToggle>();

        lblMapName = cacheTr.Find("CenterContent/lblMapName").GetComponent<UILabel>();
        txtMapIcon = cacheTr.Find("CenterContent/txtMapIcon").GetComponent<UITexture>();
        top = cacheTr.Find("Top").GetComponent<UITop>();
    }

    public void SetMapName(string str)
    {
        lblMapName.text = str;
    }
    public void SetMapTexture(string icon)
    {
        UIHelper.SetTexture(txtMapIcon, icon, true);
    }

}
