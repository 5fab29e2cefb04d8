/*
 * Fills one reward row's icon texture and name label, either from raw strings or from a goods
 * entry.
 */
using UnityEngine;

public class UIAwardItem : MonoBehaviour
{
	public UITexture txtIcon;

	public UILabel lblName;

	private void Awake()
	{
		this.txtIcon = base.transform.Find("icon").GetComponent<UITexture>();
		this.lblName = base.transform.Find("content").GetComponent<UILabel>();
	}

	public void UpdateItem(string iconName, string name)
	{
		UIHelper.SetTexture(this.txtIcon, iconName, true);
		this.lblName.text = name;
	}

	public void UpdateItem(GoodsFactory.GoodsStandard goods)
	{
		bool isShowCount = false;
		// Diamond, honor and gold pass true to SetTexture; all other goods pass false.
		if (goods.GoodsType == GoodsFactory.Types.TFire_Diamond || goods.GoodsType == GoodsFactory.Types.TFire_Honor || goods.GoodsType == GoodsFactory.Types.TFire_Gold)
		{
			isShowCount = true;
		}
		UIHelper.SetTexture(this.txtIcon, GoodsFactory.GetIconName(goods), isShowCount);
		// The label is the goods name, an asterisk and the count, so a count of 5 ends in "*5".
		this.lblName.text = GoodsFactory.GetGoodsName(goods) + "*" + goods.Number.ToString();
	}

	public void UpdateItem(GoodsFactory.GoodsStandard goods, int width, int heght)
	{
		// Currency goods keep the flagged texture call; other goods are sized to the given width
		// and height.
		if (goods.GoodsType == GoodsFactory.Types.TFire_Diamond || goods.GoodsType == GoodsFactory.Types.TFire_Honor || goods.GoodsType == GoodsFactory.Types.TFire_Gold)
		{
			UIHelper.SetTexture(this.txtIcon, GoodsFactory.GetIconName(goods), true);
		}
		else
		{
			UIHelper.SetTexture(this.txtIcon, GoodsFactory.GetIconName(goods), width, heght);
		}
		this.lblName.text = GoodsFactory.GetGoodsName(goods) + "*" + goods.Number.ToString();
	}
}
