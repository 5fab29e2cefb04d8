/*
 * Panel view for the PVP ranking activity: Awake caches child widgets by path, and RefreshUI lays
 * out one pooled reward row per rank tier, cloning the template row as needed and hiding surplus
 * rows.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIPVPActiveInfo : UIBase
{
    public GameObject lblTip;
    public UILabel lblTime;
    public UITextList txtList;
    public UILabel lblActiveTime;
    public UILabel lblRank;
    public GameObject btnTurn;
    public GameObject btnPhone;
    public UIScrollView scrollView;
    private UIGrid grid;
    private UIPVPRankItem rewardItem;
    private List<UIPVPRankItem> rewards = new List<UIPVPRankItem>( );

    private void Awake()
    {
        base.Awake();
        lblTip = transform.Find("lblTip").gameObject;
        lblTime = transform.Find("lblTime").GetComponent<UILabel>();
        txtList = transform.Find("txtBg").GetComponent<UITextList>();
        lblActiveTime = transform.Find("title/lblActiveTime").GetComponent<UILabel>();
        lblRank = transform.Find("title/lblRank").GetComponent<UILabel>();
        scrollView = transform.Find("scrollView").GetComponent<UIScrollView>();
        grid = transform.Find("scrollView/Grid").GetComponent<UIGrid>();
        rewardItem = transform.Find("scrollView/Grid/item").GetComponent<UIPVPRankItem>();
        btnTurn = transform.Find("btnTurn").gameObject;
        btnPhone = transform.Find("title/btnPhone").gameObject;
        // The scene's template row is the first pool entry, so the pool starts at one.
        rewards.Add(rewardItem);
    }

    internal void RefreshUI(List<rallario.PvpRankActiveInfo.RewardInfo> reward_info)
    {
        for (int i = rewards.Count; i < reward_info.Count; i++)
        {
            UIPVPRankItem item = NGUITools.AddChild(grid.gameObject, rewardItem.gameObject).GetComponent<UIPVPRankItem>();
            rewards.Add(item);
        }

        // Each row shows only the first goods entry of its tier, so every tier needs a non-empty
        // goods_list.
        for (int i = 0; i < reward_info.Count; i++)
        {
            rewards[i].gameObject.SetActive(true);
            GoodsFactory.GoodsStandard good = new GoodsFactory.GoodsStandard();
            good.GoodsID = reward_info[i].goods_list[0].goods_id;
            good.GoodsType = (GoodsFactory.Types)reward_info[i].goods_list[0].goods_type;
            good.Number = reward_info[i].goods_list[0].goods_num;
            rewards[i].RefreshData(good, reward_info[i].start_num, reward_info[i].end_num);
        }

        //实现回收机制
        for (int i = reward_info.Count; i < rewards.Count; i++)
        {
            rewards[i].gameObject.SetActive(false);
        }

        // The grid is repositioned before the scroll view resets, so the reset uses the new
        // layout.
        grid.Reposition();
        scrollView.ResetPosition();
    }
}
