/*
 * Displays one gold or diamond reward as an icon plus a count.
 */
using UnityEngine;

public class UINoGunItem : MonoBehaviour
{
    public UISprite sprIcon;
    public UILabel lblNum;

    void Awake()
    {
        sprIcon = transform.Find("sprIcon").GetComponent<UISprite>();
        lblNum = transform.Find("lblNum").GetComponent<UILabel>();
    }

    public void UpdateItem(GoodsFactory.GoodsStandard good)
    {
        string iconName = null;
        // Any goods type other than gold or diamond leaves iconName null, and that null is then
        // assigned to the sprite.
        switch (good.GoodsType)
        {
            case GoodsFactory.Types.TFire_Gold:
                iconName = "jinbi";
                break;
            case GoodsFactory.Types.TFire_Diamond:
                iconName = "zuanshi";
                break;
        }
        sprIcon.spriteName = iconName;
        lblNum.text = good.Number.ToString();

    }
}
