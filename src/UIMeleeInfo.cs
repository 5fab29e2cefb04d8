/*
 * Instance detail panel with achievement labels for team rank, kills, victories and MVP count, a
 * rank button, and the treasure box cells under Down/Grid. Awake binds everything by path.
 * SetAchievement only writes the four numbers, formatting each through
 * ConstStringTable.GetNumIntern. The box array and rank button are public so an owner can fill and
 * wire them.
 */
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
/// <summary>
/// 通用副本详情
/// </summary>
public class UIMeleeInfo : UIBase 
{
    public UIMeleeBox[] meleeBoxArray; //宝箱数组
    public GameObject btnRank;
    private Transform cacheTr;
    private UILabel lblRank;
    private UILabel lblKill;
    private UILabel lblVictory;
    private UILabel lblMVP;

    void Awake()
    {
        base.Awake();
        cacheTr = transform;
        btnRank = cacheTr.Find("btnRank").gameObject;
        lblRank = cacheTr.Find("Achievement/lblRank").GetComponent<UILabel>();
        lblKill = cacheTr.Find("Achievement/lblKill").GetComponent<UILabel>();
        lblVictory = cacheTr.Find("Achievement/lblVictory").GetComponent<UILabel>();
        lblMVP = cacheTr.Find("Achievement/lblMVP").GetComponent<UILabel>();
        meleeBoxArray = cacheTr.Find("Down/Grid").GetComponentsInChildren<UIMeleeBox>();
    }

    /// <summary>
    /// 设置成就信息
    /// </summary>
    /// <param name="rank">队伍排序</param>
    /// <param name="kill">杀孽</param>
    /// <param name="battleNum">胜利次数</param>
    /// <param name="mvp">mvp次数</param>
    public void SetAchievement(int rank,int kill,int battleNum,int mvp)
    {
        lblKill.text = ConstStringTable.GetNumIntern(kill);
        lblRank.text = ConstStringTable.GetNumIntern(rank);
        lblVictory.text = ConstStringTable.GetNumIntern(battleNum);
        lblMVP.text = ConstStringTable.GetNumIntern(mvp);
    }
}
