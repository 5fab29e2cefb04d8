/*
 * Boss challenge panel. Awake caches child widgets by fixed paths and hooks the top bar's return
 * to go back to mode selection; boss entries are cloned from a template under Grids and tracked in
 * bossItemList.
 */
using System.Collections.Generic;
using UnityEngine;

public class UIBossChallenge : UIBase
{
    public UITop top;
    public UILabel lblTips;
    public UILabel lblHonor;
    public UILabel lblRemainTimes;
    public UIButton btnAddTimes;
    public GameObject bossItemPrefab;
    public GameObject bossItemGrids;
    public UIButton btnAchieve;
    private Transform cacheTrans;
    /// <summary>
    /// base.Awake runs first so UIBase setup precedes the lookups; a renamed child makes Find
    /// return null and GetComponent throw.
    /// </summary>
    private void Awake()
    {
        base.Awake();
        cacheTrans = transform;
        top = cacheTrans.Find("Top").GetComponent<UITop>();
        lblTips = cacheTrans.Find("sprTips/lblTips").GetComponent<UILabel>();
        lblHonor = cacheTrans.Find("lblHonor").GetComponent<UILabel>();
        lblRemainTimes = cacheTrans.Find("lblRemainTimes").GetComponent<UILabel>();
        btnAddTimes = cacheTrans.Find("btnAddTimes").GetComponent<UIButton>();
        bossItemPrefab = cacheTrans.Find("Grids/BossItem").gameObject;
        bossItemGrids = cacheTrans.Find("Grids").gameObject;
        btnAchieve = cacheTrans.Find("btnAchieve").GetComponent<UIButton>();

        top.SetReturn(ReturnModeSelect);
    }
    public List<UIBossChallengeItem> bossItemList = new List<UIBossChallengeItem>();
    public UIBossChallengeItem CreateAchieveBossItem()
    {
        var temp = NGUITools.AddChild(bossItemGrids, bossItemPrefab);
        temp.SetActive(true);
        var script = temp.GetComponent<UIBossChallengeItem>();
        bossItemList.Add(script);
        return script;
    }
    private void ReturnModeSelect()
    {
        // Only the list is cleared; the cloned entry objects are not destroyed here.
        bossItemList.Clear();
        UIChallengeModeSelectMgr.Instance.LoadUI(null);
        UIBossChallengeMgr.Instance.CloseSelf();
    }
}
