/*
 * Shows one gun slot in the battle gun selector: its icon and a bullet count label, which Awake
 * hides.
 */
using System;
using UnityEngine;

public class UIBattleSelectGun : MonoBehaviour
{
	public int Index { get; set; }

	private UITexture txtIcon;

    private UILabel lblGunName;

    private UILabel lblGunBullet;

	void Awake () 
    {
        txtIcon = transform.Find("Texture").GetComponent<UITexture>();
        lblGunName = transform.Find("lbl_gun_name").GetComponent<UILabel>();
        lblGunBullet = transform.Find("lbl_bullet").GetComponent<UILabel>();

        lblGunBullet.gameObject.SetActive(false);
	}

    public void SetGunName(string name)
    {
    }

    public void SetIcon(string name)
    {
        // Awake is called again here so the child references are found even if SetIcon runs before
        // Unity has woken this object. This also hides the bullet label again.
        Awake();
        Action<Texture> func = txt =>
        {
            txtIcon.mainTexture = txt;
            // Textures under 410 wide or 150 high keep their native size. Others, or a null
            // texture, become 150x70.
            if (txt != null && (txt.width < 410 || txt.height < 150))
            {
                txtIcon.MakePixelPerfect();
            }
            else 
            {
                txtIcon.SetDimensions(150, 70);
            }
            
        };
        UIHelper.LoadTexture(name, func);
    }

    public void SetBullet(float curBullet, int maxBullet)
    {
        // Writes text such as "12/30", but does not make the label visible after Awake hid it.
        lblGunBullet.text = curBullet + "/" + maxBullet;
    }

}
