/*
 * Limited-time ranking panel: Awake resolves every child widget by fixed path, the Create methods
 * clone the row templates into the rank and reward grids, and SetMyRank fills the player's own
 * ranking strip from a rank query response.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
public class UILimitActive : UIBase {
    #region 组件属性
    public GameObject btnRule;
    public GameObject rewardInfo;
    public GameObject btnParticipation;
    public UILabel lblTime;
    UILabel lblRankTitle;
    public UIScrollView rankInfoView;
    public UIScrollView rewardView;
    public UIGrid rankGrid;
    public UIGrid rewardGrid;
    #region 排行榜
    UILabel lblMyName;
    UILabel lblRankNum;
    UISprite sprIcon;
    UILabel lblRank;
    #endregion
    public UILimitRankItem rankItemPrefab;
    public UILimitRewardItem rewardItemPrefab;
    public LoopScrollViewManager loopScrollView;
    #endregion
    /// <summary>
    /// Paths are relative to this object; a renamed or moved child makes Find return null and the
    /// following call throw. Public fields set in the inspector are overwritten here.
    /// </summary>
    void Awake()
    {
        base.Awake();
        Transform father = this.transform;
        btnRule = father.Find("btnRule").gameObject;
        rewardInfo = father.Find("PlayerRankInfo").gameObject;
        btnParticipation = father.Find("btnParticipation").gameObject;
        lblTime = father.Find("lblTime").GetComponent<UILabel>();
        rankInfoView = father.Find("RankInfoView").GetComponent<UIScrollView>();
        rewardView = father.Find("RewardInfo/RewardView").GetComponent<UIScrollView>();
        rankGrid = father.Find("RankInfoView/RankGrid").GetComponent<UIGrid>();
        rewardGrid = father.Find("RewardInfo/RewardView/RewardGrid").GetComponent<UIGrid>();
        
        lblRankTitle = father.Find("Title/lblRankTitle").GetComponent<UILabel>();
        lblMyName = father.Find("PlayerRankInfo/lblMyName").GetComponent<UILabel>();
        lblRankNum = father.Find("PlayerRankInfo/lblRankNum").GetComponent<UILabel>();
        sprIcon = father.Find("PlayerRankInfo/sprRankIcon").GetComponent<UISprite>();
        lblRank = father.Find("PlayerRankInfo/lblRank").GetComponent<UILabel>();


        rankItemPrefab = father.Find("RankInfoView/RankGrid/RankItem").GetComponent<UILimitRankItem>();
        rewardItemPrefab = father.Find("RewardInfo/RewardView/RewardGrid/RewardItem").GetComponent<UILimitRewardItem>();

        // The loop scroll manager sits on the same RankInfoView object as rankInfoView.
        loopScrollView = father.Find("RankInfoView").GetComponent<LoopScrollViewManager>();
    }

    /// <summary>
    /// Clones the rank template under rankGrid, activates the copy and returns its component; the
    /// grid is not repositioned here.
    /// </summary>
    public UILimitRankItem CreateRankItem() {
        GameObject item = NGUITools.AddChild(rankGrid.gameObject, rankItemPrefab.gameObject);
        item.SetActive(true);
        UILimitRankItem logic = item.GetComponent<UILimitRankItem>();
        return logic;
    }

    /// <summary>
    /// Same as CreateRankItem, for the reward grid and template.
    /// </summary>
    public UILimitRewardItem CreateRewardItem()
    {
        GameObject item = NGUITools.AddChild(rewardGrid.gameObject, rewardItemPrefab.gameObject);
        item.SetActive(true);
        UILimitRewardItem logic = item.GetComponent<UILimitRewardItem>();
        return logic;
    }

    /// <summary>
    /// 设置排行
    /// </summary>
    /// <param name="res"></param>
    public void SetMyRank(rallario.CSQueryRankRes res) {
        RankInfo myRank = res.my_rank;
        // A missing my_rank is replaced by a new RankInfo so the labels below have an object to
        // read.
        if (myRank == null) {
            myRank = new RankInfo();
        }
        lblMyName.text = myRank.name;
        lblRankNum.text = myRank.score.ToString();
        // Rank 0 hides the icon and shows the fixed not-ranked text at size 24.
        if (myRank.rank == 0) {
            sprIcon.gameObject.SetActive(false);
            lblRank.gameObject.SetActive(true);
            lblRank.fontSize = 24;
            lblRank.text = "未上榜";
        } else {
            // Ranks 1 to 3 use sprites icon_1 to icon_3; higher ranks print the number at size 48,
            // e.g. rank 17 shows 17.
            if (myRank.rank <= 3) {
                sprIcon.gameObject.SetActive(true);
                lblRank.gameObject.SetActive(false);
                sprIcon.spriteName = "icon_" + myRank.rank;
            } else {
                sprIcon.gameObject.SetActive(false);
                lblRank.gameObject.SetActive(true);
                sprIcon.gameObject.SetActive(false);
                lblRank.gameObject.SetActive(true);
                lblRank.fontSize = 48;
                lblRank.text = myRank.rank.ToString();
            }
        }

        
    }
}
