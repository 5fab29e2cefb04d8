/*
 * Grade-up popup: ReFreshUI shows a grade's icon and name. The icon is loaded through
 * UIHelper.LoadTexture and sized when the texture arrives.
 */
using UnityEngine;

public class UIPVPUpRand : UIBase
{

    public GameObject bg;
    public UITexture textTure;
    public UILabel label;

    void Awake()
    {
        base.Awake();
        bg = transform.Find("bg").gameObject;
        textTure = transform.Find("bg/Texture").GetComponent<UITexture>();
        label = transform.Find("bg/titleBg/level").GetComponent<UILabel>();
    }

    public void ReFreshUI(PVPGrad nowGardData)
    {
        SetMainIcon(nowGardData.gradIcon);
        label.text = "当前段位:" + nowGardData.gradName;
    }
    public void SetMainIcon(string name)
    {
        System.Action<Texture> call = (txt) =>
        {
            textTure.mainTexture = txt;
            // Textures under 410 wide or under 150 tall keep their native size, e.g. 400x300. All
            // others, and a null texture, are set to 280x240, e.g. 512x256.
            if (txt != null && ((txt.width < 410) || (txt.height < 150)))
            {
                textTure.MakePixelPerfect();
            }
            else
            {
                textTure.SetDimensions(280, 240);
            }
        };
        UIHelper.LoadTexture(name, call);

    }
}
