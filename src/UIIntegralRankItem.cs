/*
 * A loop-list row that shows one RankInfo entry. OnAwake finds a sprite and three labels by fixed
 * child names, and UpdateData passes rank, name and score to UpdateItem. Ranks 1 to 3 get their
 * own colour and an icon_N sprite with empty rank text. Other positive ranks are white with a
 * numeric label, and rank 0 shows no icon and the no-ranking text.
 */
using UnityEngine;
using rallario;

public class UIIntegralRankItem : LoopBaseItem
{
    Transform _transform;
    public UISprite m_sprRankI;
    public UILabel m_lblRankT;
    public UILabel m_lblScoreT;
    public UILabel m_lblNameT;

    private Color32 clrFirst = new Color32(255, 222, 0, 255);
    private Color32 clrSecond = new Color32(107, 168, 255, 255);
    private Color32 clrThird = new Color32(243, 111, 0, 255);

    protected override void OnAwake()
    {
        base.OnAwake();
        
        _transform = transform;
        m_sprRankI = _transform.Find("SprRank").GetComponent<UISprite>();
        m_lblRankT = _transform.Find("LblRank").GetComponent<UILabel>();
        m_lblScoreT = _transform.Find("LblScore").GetComponent<UILabel>();
        m_lblNameT = _transform.Find("LblName").GetComponent<UILabel>();
    }

    public override void UpdateData(object updateData)
    {
        // The argument is cast to RankInfo and its score is converted to text.
        var data = updateData as rallario.RankInfo;
        UpdateItem(data.rank, data.name, data.score.ToString());
    }
    public void UpdateItem(int rank, string name, string score)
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
        // Example: rank 2 gives sprite "icon_2" and empty rank text; rank 7 gives no sprite and
        // text "7"; a negative rank also gets no sprite and shows its number.
        m_sprRankI.spriteName = (rank > 3 || rank <= 0) ? string.Empty : ("icon_" + rank.ToString());
        if(rank == 0){
            m_lblRankT.text = "无排名";
        }else{
            m_lblRankT.text = (rank > 3 || rank <= 0) ? rank.ToString() : string.Empty;
        }
        m_lblNameT.text = name;
        m_lblScoreT.text = score;
    }
    /// <summary>
    /// Name, score and rank labels share one colour.
    /// </summary>
    public void SetColor(Color32 clr)
    {
        m_lblNameT.color = clr;
        m_lblScoreT.color = clr;
        m_lblRankT.color = clr;
    }
}
