/*
 * Runs the team-matching screen: an elapsed-time clock, a return button, and two slot grids (Grid
 * and kingGrid) that fill one player at a time so opponents seem to be found gradually. Callers
 * pick a coroutine entry: ShowMatchForMaster for local actors, ShowTenMatch for Grid from a server
 * list, or ShowSixMatch for kingGrid. Each coroutine fills slot 0 at once, waits WaitingTime,
 * reveals the rest after random pauses, hides the return button, waits again and raises
 * MatchingFinish. Pressing return raises MatchingInterrupt instead, and the owner decides what
 * either callback does.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
/// <summary>
/// 组队匹配
/// </summary>
public class UIMatching : UIBase {

    /// <summary>
    /// Both callbacks are optional, and each is checked for null before it is raised.
    /// </summary>
    public delegate void MatchingDelegate();
    public MatchingDelegate MatchingFinish;
    public MatchingDelegate MatchingInterrupt;
    private GameObject btnReturn;
    private UIMatchItem[] matchArray;
    private UILabel lblTime;
    public UILabel lblMap;//副本名称
    public GameObject sprMatchType;//系统匹配 组队匹配
    public GameObject sprVS;
    /// <summary>
    /// When true, the list-driven coroutines also show each player's PVP grade derived from score
    /// and reveal sprMatchType; it must be set before ShowTenMatch or ShowSixMatch starts.
    /// </summary>
    public bool isPvpRank = false;

    public UIMatchItem[] matchArray_six;
    public GameObject grid;
    public GameObject kingGrid;

    /// <summary>
    /// Seconds since Awake, advanced each frame by Update and shown as minutes:seconds.
    /// </summary>
    private float useTime = 0;

    //等待时间
    public float WaitingTime = 1;

    void Awake()
    {
        base.Awake();
        btnReturn = transform.Find("Button").gameObject;
        // Items are collected in hierarchy order, so entry i of a player list goes to the i-th
        // UIMatchItem under Grid; a list must not have more entries than the grid has slots.
        matchArray = transform.Find("Grid").GetComponentsInChildren<UIMatchItem>();
        grid = transform.Find("Grid").gameObject;
        matchArray_six = transform.Find("kingGrid").GetComponentsInChildren<UIMatchItem>();
        kingGrid = transform.Find("kingGrid").gameObject;
        lblTime = transform.Find("lbl_time").GetComponent<UILabel>();
        lblMap = transform.Find("lblMap").GetComponent<UILabel>();
        sprMatchType = transform.Find("sprMatchType").gameObject;

        lblTime.text = "00:00";
        UIEventListener.Get(btnReturn).onClick = Return;
        useTime = 0;

        WaitingTime = 1;
    }

    private float GetRandTime()
    {
        // Random.Range with int arguments excludes the upper bound, so the pause is 0, 1 or 2
        // whole seconds.
        float tempInt=  UnityEngine.Random.Range(0, 3);
        return tempInt;
    }

    /// <summary>
    /// 清空匹配信息
    /// </summary>
    public void ClearMatchInfo()
    {
        // Only the text and grade are cleared in both grids; portraits keep their last texture.
        for (int i = 0; i < matchArray.Length; i++)
        {
            matchArray[i].UpdateItem(string.Empty, string.Empty, string.Empty);
            matchArray[i].UpdateGrade(string.Empty, string.Empty);
        }

        for (int i = 0; i < matchArray_six.Length; i++)
        {
            matchArray_six[i].UpdateItem(string.Empty, string.Empty, string.Empty);
            matchArray_six[i].UpdateGrade(string.Empty, string.Empty);
        }
    }
    /// <summary>
    /// 主机客户端Ui的显示
    /// </summary>
    public void ShowMatchForMaster()
    {
        StartCoroutine(ShowMatchInfo());
    }

    private IEnumerator ShowMatchInfo()
    {
        // Slot 0 is the local player, so its level and hero name come from the player's own
        // managers rather than from the list entry.
        List<MasterActor> list = MasterActorMgr.Instance.ActorProperly();
        matchArray[0].UpdateItem(list[0].name, "Lv." + ExpLevelMgr.Instance.GetLevel(), RoleMgr.Instance.EquipRole.GetPlayerConfigAttr().heroName);
        matchArray[0].UpdateIcon(RoleMgr.Instance.EquipRole.GetPlayerConfigAttr().pic_pvp);

        yield return new WaitForSeconds(WaitingTime);
        for (int i = 1; i < list.Count; i++)
        {

            yield return new WaitForSeconds(GetRandTime());

            // Opponent level is the player's level scaled by levelFactor and truncated by the int
            // cast; for example, a factor of 1.25 at level 15 gives 18.75, shown as Lv.18.
            matchArray[i].UpdateItem(list[i].name, "Lv." + (int)(list[i].levelFactor * ExpLevelMgr.Instance.GetLevel()), DataCenter.Instance.EnemyAttrDB[list[i].modelID].name);
            matchArray[i].UpdateIcon(DataCenter.Instance.ModelResDB[list[i].modelID].pic_pvp);
        }
        // Once every slot is filled, the match can no longer be abandoned from this screen.
        btnReturn.gameObject.SetActive(false);

        yield return new WaitForSeconds( WaitingTime);
        if (MatchingFinish != null)
        {
            MatchingFinish();
        }
    }

    /// <summary>
    /// 客户端显示
    /// </summary>
    public void ShowTenMatch(List<MatchPlayer> list)
    {
        StartCoroutine(ShowTenMatchInfo(list));
    }
    private IEnumerator ShowTenMatchInfo(List<MatchPlayer> list)
    {
        // The local player's model is looked up in PlayerAttrDB, while the other entries use
        // EnemyAttrDB with the same model_id field.
        string modelName = DataCenter.Instance.PlayerAttrDB[list[0].model_id].heroName;
        matchArray[0].UpdateItem(list[0].name, "Lv." + list[0].level, modelName);
        matchArray[0].UpdateIcon(list[0].icon);

        if (isPvpRank)
        {
            PVPGrad grad = GetGrad(list[0].score);
            matchArray[0].UpdateGrade(grad.gradIcon, grad.gradName);
            // This class only turns sprMatchType on and does not hide it again.
            sprMatchType.SetActive(true);
        }

        yield return new WaitForSeconds(WaitingTime);
        for (int i = 1; i < list.Count; i++)
        {
            yield return new WaitForSeconds(GetRandTime());
            modelName = DataCenter.Instance.EnemyAttrDB[list[i].model_id].name;

            matchArray[i].UpdateItem(list[i].name, "Lv." + list[i].level, modelName);
            matchArray[i].UpdateIcon(list[i].icon);

            if (isPvpRank)
            {
                PVPGrad grade = GetGrad(list[i].score);
                matchArray[i].UpdateGrade(grade.gradIcon, grade.gradName);
            }
        }
        btnReturn.gameObject.SetActive(false);

        yield return new WaitForSeconds(WaitingTime);
        if (MatchingFinish != null)
        {
            MatchingFinish();
        }
    }

    public void ShowSixMatch(List<MatchPlayer> list)
    {
        StartCoroutine(ShowSixMatchInfo(list));
    }
    /// <summary>
    /// Same sequence as ShowTenMatchInfo, but it writes to the kingGrid slots in matchArray_six.
    /// </summary>
    private IEnumerator ShowSixMatchInfo(List<MatchPlayer> list)
    {
        string modelName = DataCenter.Instance.PlayerAttrDB[list[0].model_id].heroName;
        matchArray_six[0].UpdateItem(list[0].name, "Lv." + list[0].level, modelName);
        matchArray_six[0].UpdateIcon(list[0].icon);

        if (isPvpRank)
        {
            PVPGrad grad = GetGrad(list[0].score);
            matchArray_six[0].UpdateGrade(grad.gradIcon, grad.gradName);
            sprMatchType.SetActive(true);
        }

        yield return new WaitForSeconds(WaitingTime);
        for (int i = 1; i < list.Count; i++)
        {
            yield return new WaitForSeconds(GetRandTime());
            modelName = DataCenter.Instance.EnemyAttrDB[list[i].model_id].name;

            matchArray_six[i].UpdateItem(list[i].name, "Lv." + list[i].level, modelName);
            matchArray_six[i].UpdateIcon(list[i].icon);

            if (isPvpRank)
            {
                PVPGrad grade = GetGrad(list[i].score);
                matchArray_six[i].UpdateGrade(grade.gradIcon, grade.gradName);
            }
        }
        btnReturn.gameObject.SetActive(false);

        yield return new WaitForSeconds(WaitingTime);
        if (MatchingFinish != null)
        {
            MatchingFinish();
        }
    }

    /// <summary>
    /// Plays the click sound, then raises MatchingInterrupt. A running match coroutine is not
    /// stopped here, so it can still reach MatchingFinish unless the owner stops or destroys this
    /// UI.
    /// </summary>
    private void Return(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        if (MatchingInterrupt != null)
        {
            MatchingInterrupt();
        }
    }

    void Update()
    {
        // Minutes are useTime/60 truncated and seconds are the remainder; 125.4 s gives 2 and 5.
        // Minutes are not capped at 59.
        useTime += Time.deltaTime;
        lblTime.text = ConstStringTable.GetTimeIntern((int)(useTime / 60)) + ":" +
            ConstStringTable.GetTimeIntern((int)(useTime % 60));
    }

    /// <summary>
    /// Scans every grade and keeps the last one whose range holds score. pointDown and pointUp are
    /// both inclusive, and a pointUp of -1 means no upper limit. With grades [0,999] and [1000,-1],
    /// a score of 1200 matches only the second. Callers dereference the result, so the grade table
    /// must cover every possible score.
    /// </summary>
    private PVPGrad GetGrad(int score)
    {
        PVPGrad grad = null;
        List<PVPGrad> gradList = DataCenter.Instance.PVPGradDB.GetAllList();
        for (int i = 0; i < gradList.Count; i++) 
        {
            if (gradList[i].pointDown <= score )
            {
                if (gradList[i].pointUp == -1)
                {
                    grad = gradList[i];
                }
                else if(gradList[i].pointUp >= score)
                {
                    grad = gradList[i];
                }
            }
        }
        return grad;
    }
}
