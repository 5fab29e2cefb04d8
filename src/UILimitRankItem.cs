/*
 * One leaderboard row: Awake caches its four child widgets by name, and RefreshUI stores the
 * RankInfo and shows name, score and either a medal sprite or the rank number.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using rallario;
public class UILimitRankItem : MonoBehaviour {
    #region 组件属性
    UILabel lblName;
    UILabel lblRankNum;
    UILabel lblRank;
    UISprite sprRankIcon;
    #endregion
    RankInfo RankInfo;
    void Awake()
    {
        Transform father = this.transform;
        lblName = father.Find("lblName").GetComponent<UILabel>();
        lblRankNum = father.Find("lblRankNum").GetComponent<UILabel>();
        lblRank = father.Find("lblRank").GetComponent<UILabel>();
        sprRankIcon = father.Find("sprRankIcon").GetComponent<UISprite>();
    }

    public void RefreshUI(RankInfo info)
    {
        RankInfo = info;
        lblName.text = info.name;
        lblRankNum.text = info.score.ToString();
        // Every rank of 3 or less takes the sprite branch, e.g. rank 2 selects icon_2 while rank 5
        // shows the text 5; unlike SetMyRank there is no separate case for rank 0.
        if (info.rank <= 3)
        {
            sprRankIcon.gameObject.SetActive(true);
            lblRank.gameObject.SetActive(false);
            sprRankIcon.spriteName = "icon_" + info.rank;
        }
        else {
            sprRankIcon.gameObject.SetActive(false);
            lblRank.gameObject.SetActive(true);
            lblRank.text = info.rank.ToString();
        }

    }
}
