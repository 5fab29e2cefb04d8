/*
 * Challenge-level panel that wires the back, start and difficulty buttons, shows the player's
 * character holding the equipped Regula-type gun, and lays out four task star sprites. Start fills
 * the top bar with currency and routes its return button to ChaLevelMgr.returnUP. Starting picks a
 * scene from whichever difficulty toggle is on, then closes the panel through the manager so that
 * the manager's isExist flag and panel reference are reset.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class UIChaLevel : UIBase
{
    private UIButton btnPre;
    private UIButton btnStart;
    private GameObject  heroParent;
    private UIPlayer curPlayer;
    private UIToggle toggleDiff;
    private UIToggle toggleSimple;
    public UITop uitop;
    private static Action uy;
    /// <summary>
    /// Keyed 1 to 4, matching the child names spr_task1 to spr_task4; UpdatePanel indexes it with
    /// the same range.
    /// </summary>
    private Dictionary<int, UISprite> taskSprite = new Dictionary<int, UISprite>();
    private void InitComp()
    {
        btnPre = (UIButton)UIHelper.SubComponentGet(transform, "btn_pre", typeof(UIButton).ToString());
        UIHelper.AddClickCallbackSelf(btnPre.gameObject.transform, OnClickPre);

        btnStart = (UIButton)UIHelper.SubComponentGet(transform, "btn_go", typeof(UIButton).ToString());
        UIHelper.AddClickCallbackSelf(btnStart.gameObject.transform, OnClickStart);
        UIHelper.AddClickCallback(transform, "view/story_bg/Container/btn_simple", OnClickSimple);
        UIHelper.AddClickCallback(transform, "view/story_bg/Container/btn_difficult", OnClickDifficult);
        toggleDiff = UIHelper.SubComponentGet<UIToggle>(transform, "view/story_bg/Container/btn_difficult");
        toggleSimple = UIHelper.SubComponentGet<UIToggle>(transform, "view/story_bg/Container/btn_simple");

        heroParent = UIHelper.Child(transform, "panel_charactor").gameObject;
        curPlayer = new UIPlayer();
        PlayerDataComp player = DataCenter.Instance.GetPlayerDataComp();
        curPlayer.Initialize(player.GetConfigID(), heroParent, player, 350);
        curPlayer.ChangeGun(GunMgr.Instance.GetEquipGunByType(GunMgr.GunType.Regula).WeaponConfig.weaponModel);

        for (int i = 1; i <= 4; i++)
        {
            taskSprite[i] = UIHelper.SubComponentGet<UISprite>(transform, "view/task/spr_task" + i);
        }
        UpdatePanel();
    }

    void Start()
    {
        base.Start();
        uitop.RefreshGold((float)CurrencyMgr.Instance.Gold);
        uitop.RefreshDiamond((float)CurrencyMgr.Instance.Diamond);
        uitop.SetReturn(ChaLevelMgr.Instance.returnUP);
    }

    private void OnClickPre(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // Opens the backpack first and closes this panel only from inside the backpack's load
        // callback.
        BackpackMgr.Instance.LoadUI(() =>
        {
            ChaLevelMgr.Instance.Close();
        });
    }
    private void UpdatePanel()
    {
        for (int i = 1; i <= 4; i++)
        {
            // Every star is set to the same sprite, whatever difficulty is selected.
            taskSprite[i].spriteName = "xingxing1";
        }
    }

    private void OnClickSimple(GameObject go)
    {

        UpdatePanel();
    }

    private void OnClickDifficult(GameObject go)
    {
        UpdatePanel();
    }

    private void OnClickStart(GameObject go)
    {
        SoundMgr.Instance.PlayClip("Click");
        // If neither toggle is on, no scene is loaded, but the panel still closes below.
        if (toggleSimple.value)
        {
            LevelSys.Instance.GotoScene(100105);
        }
        else if (toggleDiff.value)
        {
            LevelSys.Instance.GotoScene(100205);
        }

        ChaLevelMgr.Instance.Close();
    }

    void Awake()
    {
        base.Awake();
        // Components are looked up here in Awake, so they already exist when Start configures the
        // top bar.
        InitComp();
    }
}
