/*
 * Binds the PVP rank screen's widgets in Awake by looking up fixed child paths under its own
 * transform. On the left are the toggles and the rank bar; on the right are the player's grade
 * icon, grade name, score and rank. The centre holds the map name, kill, victory, percent and MVP
 * labels, plus the battle and ready buttons. Three map items and a mode-switch effect are bound as
 * well. The class sets no values on these widgets itself.
 */
using UnityEngine;
using DG.Tweening;

public class UIPVPRank : UIBase
{
    public UITop uiTop;
    Transform caechTr;
    /// <summary>
    /// 队内得分切换
    /// </summary>
    public UIToggle tglTeam;
    /// <summary>
    /// 得分明细切换
    /// </summary>
    public UIToggle tglScore;

    /// <summary>
    /// 排行栏节点
    /// </summary>
    public GameObject btnRank;
    
    public UILabel lblCountDown;

    public GameObject rightTop;
    /// <summary>
    /// 得分图片
    /// </summary>
    public UITexture txtScoreIcon;
    /// <summary>
    /// 段位名称
    /// </summary>
    public UILabel lblScoreName;
    /// <summary>
    /// 分数
    /// </summary>
    public UILabel lblScoreNum;
    /// <summary>
    /// 当前排行
    /// </summary>
    public UILabel lblRank;

    /// <summary>
    /// 荣耀商店
    /// </summary>
    public GameObject btnHonorShop;
    /// <summary>
    /// 查看荣耀奖励
    /// </summary>
    public GameObject btnAthReward;

    public UILabel lblMapName;
    public UILabel lblKill;
    public UILabel lblVictory;
    public UILabel lblPercent;
    public UILabel lblMVP;

    public UITexture txtMap;

    /// <summary>
    /// 开始战斗按钮
    /// </summary>
    public GameObject btnBattle;
    /// <summary>
    /// 准备状态
    /// </summary>
    public GameObject btnReady;

    public UIPVPMapItem mapRamdom;
    public UIPVPMapItem mapDeath;
    public UIPVPMapItem mapTen;
    /// <summary>
    /// 切换模式效果特效
    /// </summary>
    public GameObject modeEffect;

    void Awake()
    {
        // UIBase's setup is run explicitly before any lookups, since this class declares its own
        // Awake.
        base.Awake();

        // Transform.Find returns null for a path that does not exist, so a renamed or moved child
        // makes the GetComponent or gameObject access that follows throw during Awake.
        caechTr = transform;
        uiTop = caechTr.Find("Top").GetComponent<UITop>();
        tglTeam = caechTr.Find("LeftContain/btnTeam").GetComponent<UIToggle>();
        tglScore = caechTr.Find("LeftContain/btnScore").GetComponent<UIToggle>();
        btnRank = caechTr.Find("LeftContain/btnRank").gameObject;
        // The countdown label is a child of the rank bar, so deactivating btnRank hides it too.
        lblCountDown = caechTr.Find("LeftContain/btnRank/lblCountDown").GetComponent<UILabel>();

        txtScoreIcon = caechTr.Find("RightContain/rightTop/txtScoreIcon").GetComponent<UITexture>();
        lblScoreName = caechTr.Find("RightContain/rightTop/lblScoreName").GetComponent<UILabel>();
        lblScoreNum = caechTr.Find("RightContain/rightTop/Score/lblNum").GetComponent<UILabel>();
        lblRank = caechTr.Find("RightContain/rightTop/Rank/lblNum").GetComponent<UILabel>();

        btnHonorShop = caechTr.Find("RightContain/btnHonorShop").gameObject;
        btnAthReward = caechTr.Find("RightContain/btnAthReward").gameObject;

        // rightTop is the parent of the score icon, grade name, score and rank widgets bound
        // above, so toggling it shows or hides that whole block.
        rightTop = caechTr.Find("RightContain/rightTop").gameObject;

        lblMapName = caechTr.Find("CenterContain/lblMapName").GetComponent<UILabel>();
        lblKill = caechTr.Find("CenterContain/lblKill").GetComponent<UILabel>();
        lblVictory = caechTr.Find("CenterContain/lblVictory").GetComponent<UILabel>();
        lblPercent = caechTr.Find("CenterContain/lblPecent").GetComponent<UILabel>();
        lblMVP = caechTr.Find("CenterContain/lblMVP").GetComponent<UILabel>();

        btnBattle = caechTr.Find("CenterContain/btnBattle").gameObject;
        btnReady = caechTr.Find("CenterContain/btnReady").gameObject;

        txtMap = caechTr.Find("CenterContain/Dynamic/txtMap").GetComponent<UITexture>();
        // The three map items and txtMap share the CenterContain/Dynamic parent.
        mapRamdom = caechTr.Find("CenterContain/Dynamic/mapRamdom").GetComponent<UIPVPMapItem>();
        mapDeath = caechTr.Find("CenterContain/Dynamic/mapDeath").GetComponent<UIPVPMapItem>();
        mapTen = caechTr.Find("CenterContain/Dynamic/mapTen").GetComponent<UIPVPMapItem>();

        // The mode-switch effect sits directly under the root, outside the three containers.
        modeEffect = caechTr.Find("ef_qiehuanmoshi").gameObject;
    }

    
}
