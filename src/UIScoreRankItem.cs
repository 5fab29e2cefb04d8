/*
 * One row of a ranking list, also used for the player's own row. UpdateData reads a
 * rallario.RankInfo and picks the melee layout or the challenge layout from the current match
 * type. Both public UpdateItem overloads first run the shared private one, which colours the
 * labels and sets the rank badge. They then fill or blank the mode-specific columns.
 */
using UnityEngine;

public class UIScoreRankItem : LoopBaseItem
{
    UISprite sprRank;
    UILabel lblName;
    UILabel lblScore;
    UITexture txtIcon;
    UILabel lblPercent;
    UILabel lblRank;
    Transform caechTr;

    UILabel lblScoreName;
    UILabel lblBattleNum;


    /// <summary>
    /// Text colours for ranks 1, 2 and 3; every other rank uses white.
    /// </summary>
    Color32 clrFirst = new Color32(255, 222, 0, 255);
    Color32 clrSecond = new Color32(107, 168, 255, 255);
    Color32 clrThird = new Color32(243, 111, 0, 255);
    protected override void OnAwake()
    {
        base.OnAwake();

        caechTr = transform;
        sprRank = caechTr.Find("sprRank").GetComponent<UISprite>();
        lblName = caechTr.Find("lblName").GetComponent<UILabel>();
        lblScore = caechTr.Find("lblScore").GetComponent<UILabel>();
        txtIcon = caechTr.Find("txtIcon").GetComponent<UITexture>();
        lblPercent = caechTr.Find("lblPercent").GetComponent<UILabel>();
        lblRank = caechTr.Find("lblRank").GetComponent<UILabel>();
        lblScoreName = caechTr.Find("lblScoreName").GetComponent<UILabel>();
        lblBattleNum = caechTr.Find("lblBattleNum").GetComponent<UILabel>();

    }

    public void SetColor(Color32 clr)
    {
        lblName.color = clr;
        lblScore.color = clr;
        lblPercent.color = clr;
        lblRank.color = clr;
        lblScoreName.color = clr;
        lblBattleNum.color = clr;
    }
    public override void UpdateData(object updateData)
    {
        rallario.RankInfo info = updateData as rallario.RankInfo;
        PVPGrad pvpGrad = PVPRankMgr.Instance.GetGrad(info.score);
        // In melee, fight_num goes to the battle count label and mvp_num to lblPercent. Otherwise
        // the grade derived from the score supplies the icon and name, and win_rate gets a percent
        // sign.
        if (MatchDataMgr.Instance.GetMatchType() == MatchDataMgr.MatchType.Melee)
        {
            UpdateItem(info.rank, info.name, info.score.ToString(), info.fight_num, info.mvp_num);
        }
        else
        {
            UpdateItem(info.rank, info.name, info.score.ToString(), pvpGrad.gradIcon, pvpGrad.gradName, info.win_rate + "%");
        }
        
    }

    /// <summary>
    /// 刷新挑战赛数据
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="name"></param>
    /// <param name="score"></param>
    /// <param name="iconName"></param>
    /// <param name="scoreName"></param>
    /// <param name="percent"></param>
    public void UpdateItem(int rank, string name, string score, string iconName, string scoreName, string percent)
    {
        UpdateItem(rank, name, score);
        lblScoreName.text = scoreName;
        UIHelper.SetTexture(txtIcon, iconName, false);
        lblPercent.text = percent;
        // The melee-only battle count is blanked so a row switched from the melee layout shows no
        // stale value.
        lblBattleNum.text = string.Empty;
    }

    /// <summary>
    /// 刷新乱斗数据
    /// </summary>
    /// <param name="rank"></param>
    /// <param name="name"></param>
    /// <param name="score"></param>
    /// <param name="battleNum"></param>
    /// <param name="mvp"></param>
    public void UpdateItem(int rank, string name, string score, int battleNum, int mvp)
    {
        UpdateItem(rank, name, score);
        // Challenge-only columns are cleared, and lblPercent is reused for the MVP count.
        txtIcon.mainTexture = null;
        lblScoreName.text = string.Empty;
        lblBattleNum.text = battleNum.ToString();
        lblPercent.text = mvp.ToString();
    }

    private void UpdateItem(int rank, string name, string score)
    {
        switch (rank)
        {
            case 1:
                SetColor(clrFirst);
                break;
            case 2:
                SetColor(clrSecond);
                break;
            case 3:
                SetColor(clrThird);
                break;
            default:
                SetColor(Color.white);
                break;
        }
        // Ranks 1 to 3 get sprite icon_1 to icon_3 and an empty number label; other ranks get no
        // sprite. For example, rank 2 shows icon_2 in clrSecond, rank 7 shows the text 7 in white,
        // and rank 0 shows the no-rank text.
        sprRank.spriteName = (rank > 3 || rank <= 0) ? string.Empty : "icon_" + rank;

        if(rank == 0)
        {
            lblRank.text = "无排名";
        }
        else
        {
            // Here rank is nonzero, so a negative rank is shown as its number.
            lblRank.text = (rank > 3 || rank <= 0) ? rank.ToString() : string.Empty;
        }
            
        lblName.text = name;
        lblScore.text = score;
    }
}
