/*
 * Builds the endless lobby view. Awake finds child widgets by path, wires the achievement and
 * reward buttons, and creates a UIPlayer under panel_charactor holding the equipped regular gun.
 * EndlessMgr reads its public fields to set the high score, hook the rank button, set the return
 * action and refresh the player.
 */
using System;
using UnityEngine;
using Object = UnityEngine.Object;
using DG.Tweening;

public class UIEndless : UIBase
{
    public UIPlayer curPlayer;
    public GameObject heroParent;
    public UILabel max;
    public UITop uitop;
    UITextList text;
    GameObject btnReward;
    public GameObject btnRank;
    UIButton btnAchieve;
    public UILabel endlessTip;

    private void Awake()
    {
        base.Awake();
        InitComp();
    }

    private void InitComp()
    {
        endlessTip = UIHelper.SubComponentGet<UILabel>(transform, "show/tip/lblTips");
        btnRank = transform.Find("show/btnRank").gameObject;

        btnAchieve = UIHelper.SubComponentGet<UIButton>(transform, "btnAchieve");
        btnReward = transform.Find("show/reward").gameObject;

        // Assigning with = replaces any handlers already on these buttons; btnRank is left to
        // EndlessMgr, which adds its handler with +=.
        UIEventListener.Get(btnAchieve.gameObject).onClick = ShowAchieve;

        text = UIHelper.SubComponentGet<UITextList>(transform, "rule/background");
        UIEventListener.Get(btnReward).onClick = GotoReward;

        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
        max = UIHelper.SubComponentGet<UILabel>(transform, "show/highest/score");


        curPlayer = new UIPlayer();
        PlayerDataComp data = DataCenter.Instance.GetPlayerDataComp();
        curPlayer.Initialize(data.GetConfigID(),heroParent, data,550);
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);
    }

    private void RestartGame(GameObject go)
    {
        // Clears the saved wave and score before entering the scene, then closes the lobby.
        EndlessMgr.Instance.Clear();
        SoundMgr.Instance.PlayClip("Click");
        LevelSys.Instance.GotoScene(140101);
        // Close
        EndlessMgr.Instance.CloseSelf();
    }

    private void GotoReward(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // The reward button only shows a tip.
        TipMgr.Instance.setTipInfo("敬请期待");
    }

    private void ShowAchieve(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");

        UIAchievementMgr.Instance.LoadUI(null,TaskType.Endless);
    }

    private void CloseRule(GameObject go)
    {
    }

    private void ShowRule(GameObject go)
    {
        // Clearing first stops reopened rules from stacking the same text.
        text.Clear();
        text.Add("诸神的黄昏\r\n\r\n诸神的黄昏");
        transform.Find("rule").gameObject.SetActive(true);
    }

    void Start()
    {
        base.Start();
        uitop.Awake();
    }

    void Return()
    {
        EndlessMgr.Instance.Close();
    }
}
