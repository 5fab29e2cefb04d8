/*
 * Runs the end-of-level flow for a normal stage. A countdown starts when the battle UI is ready.
 * Victory, cutscene end, timeout or the player's death set timeScale to 0.2 and show a success or
 * fail banner with a sound. After a two-second wait the coroutine restores timeScale, broadcasts
 * the result and opens a result or revive panel. Deaths within the configured revive limit lead to
 * a revive offer priced from reliveNum, and accepting it restarts the countdown from the time
 * StopTimer saved.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NormalClearanceComp : ModeCompBase
{
    private const int reliveItemID = 999;
    private object timer = null;

    /// <summary>
    /// Countdown driver created in Initialize and nulled in Uninitialize, after which StartTimer
    /// and StopTimer do nothing.
    /// </summary>
    public TimeElapse elapse;
    private int leftTime = 0;
    /// <summary>
    /// Time left, captured by StopTimer, so that a revive can resume the countdown instead of
    /// restarting it.
    /// </summary>
    private int remindLeftTime = 0;

    private UIClearance clearUI = null;
    private ClearanceFailPanel clearFailUI = null;

    /// <summary>
    /// Revives granted so far; it also picks the price, since reliveNum is read at reliveTime - 1.
    /// </summary>
    private int reliveTime = 0;
    /// <summary>
    /// Revive limit from config param1; if the config entry is null it stays 0 and every death is a
    /// final failure.
    /// </summary>
    private int maxReliveTime = 0;
    private List<int> reliveNum = new List<int>();

    /// <summary>
    /// Fallback duration, replaced in Initialize by the level's lifeTimeInS.
    /// </summary>
    private int waveTime = 900;

    public NormalClearanceComp()
    {
    }

    public override void Initialize()
    {
        DataStatistics.StatisticsChapterState(ChapterState.LoadFinish, LevelSys.Instance.GetCurLevelID());

        waveTime = LevelSys.Instance.GetCurLevelAttr().lifeTimeInS;
        m_type = ModeComponentType.COMP_CLEARANCE;

        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener("MSG_CUTSCENE_OVER", onMSG_CUTSCENE_OVER);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);

        elapse = new TimeElapse();

        // Config entry 1 carries the revive limit and the comma-free parsing of per-revive prices;
        // int.Parse throws if param1 is not an integer.
        CommonConfig config = DataCenter.Instance.CommonConfigDB[1];
        if (config != null)
        {
            maxReliveTime = int.Parse(config.param1);
            reliveNum = Utility.Str2IntList(config.param2);
        }
    }

    public override void Uninitialize()
    {
        // Panels are closed and dropped so a later run reloads them rather than reusing stale
        // instances.
        if (clearUI != null)
        {
            clearUI.Close(20f);
            clearUI = null;
        }

        if (clearFailUI != null)
        {
            clearFailUI.Close(20f);
            clearFailUI = null;
        }

        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener("MSG_CUTSCENE_OVER", onMSG_CUTSCENE_OVER);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);
        if (elapse != null)
        {
            elapse.End();
            elapse = null;
        }
    }

    public void StartTimer(int lTime)
    {
        if(elapse != null)
        {
            leftTime = lTime;
            // OnTimeOver is the expiry callback, so a countdown reaching zero ends the level as a
            // failure.
            elapse.Begin(leftTime, BattleMgr.Ins.GetCountTimeLabel(), new Action(OnTimeOver),true,true);
        }
    }

    public void StopTimer()
    {
        if (elapse != null)
        {
            // Left time must be read before End, or a later revive would have nothing to resume
            // from.
            remindLeftTime = elapse.GetLeftTime();
            elapse.End();
        }
    }

    public void OnTimeOver()
    {
        DataStatistics.StatisticsChapterState(ChapterState.Timeout, LevelSys.Instance.GetCurLevelID());
        StopTimer();
        Time.timeScale = 0.2f;

        Client.StartMonoCoroutine(PlayFailAnim(false));
    }

    /// <summary>
    /// True only when every enemy is dead and every batch is over; it also stops the timer in that
    /// case.
    /// </summary>
    private bool CheckOver()
    {
        bool result = false;
        LevelSys sys = LevelSys.Instance;
        if (sys.IsAllEnemyDied() && sys.IsAllBatchOver())
        {
            StopTimer();
            result = true;
            return true;
        }
        return result;
    }

    public void onMSG_BATTLEUI_INITED()
    {
        StartTimer(waveTime);
    }

    /// <summary>
    /// A finished cutscene is treated as a successful clearance.
    /// </summary>
    public void onMSG_CUTSCENE_OVER()
    {
        StopTimer();
        Time.timeScale = 0.2f;

        Client.StartMonoCoroutine(PlayFailAnim(true));
    }

    private void onMSG_BATTLE_VICTORY(LevelType type, int curLevelID)
    {
        StopTimer();
        Agent hero = LevelSys.Instance.GetHero();

        hero.BlackBoard.bRealiving = true;
        //关掉自动射击
        ComponentAutoFireOwner autoFireOwner = hero.gameObject.GetComponent<ComponentAutoFireOwner>();
        if(autoFireOwner != null)
        {
            autoFireOwner.enabled = false;
        }
        BattleMgr.Ins.WinAndDefeatIconShowProccess();
        Time.timeScale = 0.2f;
        Client.StartMonoCoroutine(PlayFailAnim(true));
    }

    public void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath damage)
    {
        // With maxReliveTime 2, the first two deaths offer a revive and the third goes straight to
        // the failure result.
        if (maxReliveTime > reliveTime)
        {
            reliveTime++;
            DataStatistics.StatisticsChapterState(ChapterState.HeroDeath, LevelSys.Instance.GetCurLevelID());
            Time.timeScale = 0.2f;

            Client.StartMonoCoroutine(PlayFailAnim());
        }
        else
        {
            DataStatistics.StatisticsChapterState(ChapterState.HeroDeath, LevelSys.Instance.GetCurLevelID());
            StopTimer();
            Time.timeScale = 0.2f;

            Client.StartMonoCoroutine(PlayFailAnim(false));
        }
    }

    /// <summary>
    /// Death-with-revive variant: always shows the fail banner and broadcasts false, but records no
    /// Failure statistic and ends on the revive panel, not the result panel.
    /// </summary>
    IEnumerator PlayFailAnim()
    {
        BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
        BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
        SoundMgr.Instance.PlayClip("MissonFail");
        yield return new WaitForRealSeconds(2.0f);

        // Undoes the 0.2 slowdown that every caller sets before starting this coroutine.
        Time.timeScale = 1f;

        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", false);
        if (LevelSys.Instance.GetLevelType() == LevelType.Level_Guard_Type)
        {
            Messenger.Broadcast("MSG_GUARD_BATTLE_FINISH");
        }

        ShowClearanceFailUI();
        Client.StopMonoCoroutine(PlayFailAnim());

    }

    /// <summary>
    /// isBool true is a success; it chooses the banner, sound, statistic, broadcast value and
    /// result panel.
    /// </summary>
    IEnumerator PlayFailAnim(bool isBool)
    {
        if (isBool)
        {
            DataStatistics.StatisticsChapterState(ChapterState.Success, LevelSys.Instance.GetCurLevelID());
            BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(false);
            BattleMgr.Ins.uiBattle.success.gameObject.SetActive(true);
            SoundMgr.Instance.PlayClip("MissonSuccess");
        }
        else
        {
            DataStatistics.StatisticsChapterState(ChapterState.Failure, LevelSys.Instance.GetCurLevelID());
            BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
            BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
            SoundMgr.Instance.PlayClip("MissonFail");
        }
        yield return new WaitForRealSeconds(2.0f);

        Time.timeScale = 1f;

        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", isBool);
        if (LevelSys.Instance.GetLevelType() == LevelType.Level_Guard_Type)
        {
            Messenger.Broadcast("MSG_GUARD_BATTLE_FINISH");
        }

        ShowClearanceUI(isBool);
    }

    public void OnMsgboxCallback(int btnIdx, object customData)
    {
        // Button 1 accepts the revive; any other index ends the level with the failure result.
        if (btnIdx == 1)
        {
            LevelSys.Instance.Realive();
            StartTimer(remindLeftTime);
        }
        else
        {
            ShowClearanceUI(false);
        }
    }

    public void ShowClearanceUI(bool bSucc)
    {
        // AI is paused before the panel appears, whichever branch shows it.
        AISystem.Instance.PauseAllAI();
        if (clearUI != null)
        {
            clearUI.levelType = LevelType.Level_Normal_Type;
            clearUI.Show(bSucc);
            clearUI.ShowNextBtn();
        }
        else
        {
            BattleMgr.Ins.Show(false);
            // The callback caches the loaded panel, so later calls take the branch above instead
            // of loading it again.
            System.Action<UIBase> act = (ui) =>
            {
                clearUI = ui as UIClearance;
                clearUI.levelType = LevelType.Level_Normal_Type;
                clearUI.Show(bSucc);
                clearUI.ShowNextBtn();
            };
            UIManager.Instance.LoadUI("UI/Prefab/LevelClearance", act);
        }
    }

    public void ShowClearanceFailUI()
    {
        StopTimer();
        BattleMgr.Ins.Show(false);
        // reliveTime was already incremented by onMSG_PLAYER_DEATH, so the first revive costs
        // reliveNum[0], the second reliveNum[1].
        int reliveMoneyNum = reliveNum[reliveTime - 1];
        if (clearFailUI != null)
        {
            clearFailUI.Show(reliveMoneyNum,OnMsgboxCallback);
        }
        else
        {
            System.Action<UIBase> act = (ui) =>
            {
                clearFailUI = ui as ClearanceFailPanel;
                clearFailUI.Show(reliveMoneyNum,OnMsgboxCallback);
            };
            UIManager.Instance.LoadUI("UI/Prefab/ClearanceFail", act);
        }
    }
}
