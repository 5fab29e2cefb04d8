/*
 * Fills one prize cell, either from a server jackpot entry or from a local Lottery row. Both
 * InitData overloads build a goods record, set the label to name, "*" and count, and size the icon
 * by goods type. They show or hide a corner badge from a numeric flag and apply a background
 * texture. Awake must run first, because it caches the label, icon and corner children that
 * InitData writes to.
 */
using UnityEngine;

public class UIGambleItem : MonoBehaviour {
	private UILabel itemName;
	private UITexture icon;
	private UISprite corner;

	private void Awake() {
		itemName = transform.Find("Label").GetComponent<UILabel>();
		icon = transform.Find("Texture").GetComponent<UITexture>();
		corner = transform.Find("Sprite").GetComponent<UISprite>();
	}

	public void InitData(rallario.JackpotGoodsInfo good) {
		// Builds the record from the server fields, casting goods_type straight to the enum
		// without any range check.
		GoodsFactory.GoodsStandard goodsData = default(GoodsFactory.GoodsStandard);
		goodsData.GoodsID = good.goods_id;
		goodsData.GoodsType = (GoodsFactory.Types)good.goods_type;
		goodsData.Number = good.goods_num;
		// A goods record with Number 5 yields a label of the goods name, "*", and whatever
		// GetNumIntern makes of 5.
		itemName.text = GoodsFactory.GetGoodsName(goodsData) + "*" + ConstStringTable.GetNumIntern(goodsData.Number);
		if (goodsData.GoodsType == GoodsFactory.Types.TFire_Gun) {
            //特殊处理
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), 200, 100);
        } else if (goodsData.GoodsType == GoodsFactory.Types.TFire_Item && DataCenter.Instance.ItemsDB[goodsData.GoodsID].type == (int)ProductType.TYPE_FASHION) {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), 200, 100);
        } else {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), true);
		}
		// Flags 0, 1 and 2 are handled. Any other value leaves the corner as a previous call set
		// it.
		if (good.norner == 0) {
			corner.gameObject.SetActive(false);
		} else if (good.norner == 1) {
			corner.gameObject.SetActive(true);
			corner.spriteName = "xiyou";
		} else if (good.norner == 2) {
			corner.gameObject.SetActive(true);
			corner.spriteName = "zengpin";
		}

		// This overload always resets the background, while the Lottery overload only fills it
		// when it is empty.
		UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/diban_chou", false);
	}

	public void InitData(Lottery good) {
		// Only the first goods record converted from the reward is shown. Any further records are
		// ignored.
		GoodsFactory.GoodsStandard goodsData = GoodsFactory.RewardConvertGoods(DataCenter.Instance.RewardDB[good.rewardId])[0];
		itemName.text = GoodsFactory.GetGoodsName(goodsData) + "*" + ConstStringTable.GetNumIntern(goodsData.Number);
		if (goodsData.GoodsType == GoodsFactory.Types.TFire_Gun) {
            //特殊处理
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), 200, 100);
        } else if (goodsData.GoodsType == GoodsFactory.Types.TFire_Item && DataCenter.Instance.ItemsDB[goodsData.GoodsID].type == (int)ProductType.TYPE_FASHION) {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), 200, 100);
        }
        else
        {
            UIHelper.SetTexture(icon, GoodsFactory.GetIconName(goodsData), true);
        }
		if (good.icon == 0) {
			corner.gameObject.SetActive(false);
		} else if (good.icon == 1) {
			corner.gameObject.SetActive(true);
			corner.spriteName = "xiyou";
		} else if (good.icon == 2) {
			corner.gameObject.SetActive(true);
			corner.spriteName = "zengpin";
		}

		// A background already assigned in the scene or by an earlier call is kept.
		if (GetComponent<UITexture>().mainTexture == null) {
			UIHelper.SetTexture(GetComponent<UITexture>(), "UI/Texture/diban_chou", false);
		}
	}
}
