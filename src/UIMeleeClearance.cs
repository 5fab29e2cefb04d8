/*
 * Settlement panel shown after an instance, with experience and gold labels, team rows and a drop
 * grid. Awake hides every award slot. Each SetDrop call with a positive count reveals and fills
 * the next slot in order, and CheckIsCloseDropGo, called after all drops are added, hides the
 * whole drop area if none were shown.
 */
using UnityEngine;
/// <summary>
/// 通用 结算面板
/// </summary>
public class UIMeleeClearance : UIBase {


    public GameObject btnReturn; //返回按钮
    public UIMeleeClearTeamItem[] clearTeamItems; //队伍item数组
    private Transform cacheTr;

    private UILabel lblExp; //经验
    private UILabel lblGold; //金币

    public UIAwardItem[] awardArray;
    public GameObject goDrop;
    /// <summary>
    /// Index of the next free award slot, which also equals the number of slots shown; callers must
    /// not add more positive drops than awardArray has slots.
    /// </summary>
    private int dropIndex = 0;

    void Awake()
    {
        base.Awake();
        cacheTr = transform;
        btnReturn = cacheTr.Find("btnReturn").gameObject;

        lblExp = cacheTr.Find("Labels/lblExp").GetComponent<UILabel>();
        lblGold = cacheTr.Find("Labels/lblGold").GetComponent<UILabel>();

        clearTeamItems = cacheTr.Find("Team/Grid").GetComponentsInChildren<UIMeleeClearTeamItem>();
        awardArray = cacheTr.Find("drop/awardGrid").GetComponentsInChildren<UIAwardItem>();

        for (int i = 0; i < awardArray.Length; i++)
        {
            awardArray[i].gameObject.SetActive(false);
        }

        goDrop = transform.Find("drop").gameObject;

        dropIndex = 0;
    }

    //设置奖励
    public void SetReward(int exp,int gold)
    {
        // NGUI colour tags: [rrggbb] starts a colour and [-] restores the previous one.
        lblExp.text = "[5a99f0]经验[-]       +"+exp.ToString();
        lblGold.text ="[5a99f0]黄金[-]       [c48950]+" + gold.ToString()+"[-]";
    }

    public void SetDrop(GoodsFactory.GoodsStandard dropGoods)
    {
        // Drops with a count of zero or less are skipped without using a slot.
        if (dropGoods.Number > 0)
        {
            awardArray[dropIndex].gameObject.SetActive(true);

            // Only ordinary items (TFire_Item whose ItemsDB type is not TYPE_SCORE) are passed
            // 128, 64; score items and every other goods type are passed 64, 64.
            if (dropGoods.GoodsType == GoodsFactory.Types.TFire_Item && DataCenter.Instance.ItemsDB[(int)dropGoods.GoodsID].type == (int)ProductType.TYPE_SCORE)
            {
                awardArray[dropIndex].UpdateItem(dropGoods, 64, 64);
            }
            else if (dropGoods.GoodsType == GoodsFactory.Types.TFire_Item)
            {
                awardArray[dropIndex].UpdateItem(dropGoods, 128, 64);
            }
            else
            {
                awardArray[dropIndex].UpdateItem(dropGoods, 64, 64);
            }

            dropIndex++;
        }
    }

    public void CheckIsCloseDropGo()
    {
        if (dropIndex <= 0)
        {
            goDrop.SetActive(false);
        }
    }
}
