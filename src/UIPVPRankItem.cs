/*
 * One reward-tier row: shows the rank or rank range, the goods name with its count, and the goods
 * icon.
 */
using UnityEngine;

public class UIPVPRankItem : MonoBehaviour
{
    private UILabel lblTitle, lblNum;
    private UITexture txtIcon;

    private void Awake()
    {
        lblTitle = transform.Find("title").GetComponent<UILabel>();
        lblNum = transform.Find("num").GetComponent<UILabel>();
        txtIcon = transform.Find("icon").GetComponent<UITexture>();
    }

    public void RefreshData(GoodsFactory.GoodsStandard good, int start, int end)
    {
        // Equal bounds show a single rank (1 and 1 give 第1名); otherwise a range is shown (4 and 10
        // give 第4-10名).
        if (start == end)
        {
            lblTitle.text = string.Format("第{0}名", start);
        }
        else
        {
            lblTitle.text = string.Format("第{0}-{1}名", start, end);
        }

        lblNum.text = GoodsFactory.GetGoodsName(good) + "*" + good.Number;
        UIHelper.SetTexture(txtIcon, GoodsFactory.GetIconName(good));
    }
}
