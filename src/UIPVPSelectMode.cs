/*
 * Mode selection screen for robot, PVP and melee play. Awake binds the three mode buttons, the top
 * bar and the rank and score labels from fixed child names. SetPVPInfo and SetMeleeInfo format
 * rank data into those labels. Buttons and lock objects are public fields; this class attaches no
 * click handlers to them.
 */
using Net;
using rallario;
using UnityEngine;

/// <summary>
/// PVP选择模式界面
/// </summary>
public class UIPVPSelectMode : UIBase
{
    public UITop uiTop;
    /// <summary>
    /// 机器人模式
    /// </summary>
    public GameObject btnRobot;
    /// <summary>
    /// PVP模式
    /// </summary>
    public GameObject btnPVP;
    /// <summary>
    /// 乱斗模式
    /// </summary>
    public GameObject btnMelee;


    Transform cacheTr;
    UILabel lblPVPRank;
    UILabel lblPVPScore;
    UILabel lblPVPDescribe;
    UILabel lblMeleeRank;
    UILabel lblMeleeScore;

    public GameObject lockMelee;
    public GameObject lockMeleeEffect;
    public GameObject lockPVP;
    public GameObject lockPVPEffect;

    void Awake()
    {
        base.Awake();
        cacheTr = transform;
        uiTop = cacheTr.Find("Top").GetComponent<UITop>();
        btnRobot = cacheTr.Find("btnRobot").gameObject;
        btnPVP = cacheTr.Find("btnPvp").gameObject;
        btnMelee = cacheTr.Find("btnMelee").gameObject;

        lblPVPRank = cacheTr.Find("lblPVPRank").GetComponent<UILabel>();
        lblPVPScore = cacheTr.Find("lblPVPScore").GetComponent<UILabel>();
        lblPVPDescribe = cacheTr.Find("lblPVPDescribe").GetComponent<UILabel>();

        lblMeleeRank = cacheTr.Find("lblMeleeRank").GetComponent<UILabel>();
        lblMeleeScore = cacheTr.Find("lblMeleeScore").GetComponent<UILabel>();
    }
    /// <summary>
    /// 设置PVP模式信息
    /// </summary>
    /// <param name="rank">当前排名</param>
    /// <param name="score">当前分数</param>
    /// <param name="des">描述</param>
    public void SetPVPInfo(int rank, int score, string des)
    {
        // A rank of 0 is shown as the fixed no-rank text; any other value, including a negative
        // one, is formatted as a number.
        if (rank == 0)
        {
            lblPVPRank.text = "排名:无排名";
        }
        else
        {
            lblPVPRank.text = "排名:" + ConstStringTable.GetNumIntern(rank);
        }
            
        lblPVPScore.text = "积分:" + ConstStringTable.GetNumIntern(score);
        // des is appended as-is after the season prefix, so an empty string leaves just the
        // prefix.
        lblPVPDescribe.text = "本赛季:" + des;
    }
    /// <summary>
    /// 设置乱斗模式信息
    /// </summary>
    /// <param name="rank">当前排名</param>
    /// <param name="score">当前杀敌数</param>
    public void SetMeleeInfo(int rank, int score)
    {
        if (rank == 0)
        {
            lblMeleeRank.text = "排名:无排名";
        }
        else
        {
            lblMeleeRank.text = "排名:" + ConstStringTable.GetNumIntern(rank);
        }
            
        // Melee reuses the score parameter as the kill count shown after the kill prefix.
        lblMeleeScore.text = "杀敌:" + ConstStringTable.GetNumIntern(score);
    }
}
