/*
 * Runs the timed defend mode's win, loss and revive flow. Initialize reads the time limit and
 * revive config and subscribes to four messages, and the timer starts when the battle UI reports
 * it is ready. A player death offers a paid revive while revives remain and otherwise ends the
 * level. A Good-team agent death or the timer running out also ends it as a loss, and the victory
 * message ends it as a win. bOutcomePending and bClearance block further death handling once an
 * outcome is under way, and each outcome shows a two-second banner before its panel.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;

public class DefendClearance : ModeCompBase
{
    UIClearance clearUI;
    private TimeElapse elapse;
    /// <summary>
    /// Seconds the win or loss banner stays up before the result or revive panel appears.
    /// </summary>
    private static float delay = 2.0f;
    private int leftTime;
    /// <summary>
    /// Time left when the timer was last stopped; a revive restarts the timer from it.
    /// </summary>
    private int remindLeftTime;
    private ClearanceFailPanel clearFailUI;

    private int reliveTime;
    private int maxReliveTime;
    private bool bClearance;
    private bool bOutcomePending;
    private List<int> reliveNum = new List<int>();

    /// <summary>
    /// Initialize replaces this default with the level's lifeTimeInS.
    /// </summary>
    private int waveTime = 15 * 60;

    public override void Initialize()
    {
        base.Initialize();
        waveTime = LevelSys.Instance.GetCurLevelAttr().lifeTimeInS;
        m_type = ModeComponentType.COMP_CLEARANCE;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        elapse = new TimeElapse();

        // 读配置获取复活信息
        CommonConfig config = DataCenter.Instance.CommonConfigDB[(int)CommonConfigLabel.RELIVE];
        // Without the revive config, maxReliveTime stays 0, so the first player death ends the
        // level.
        if (config != null)
        {
            maxReliveTime = int.Parse(config.param1);
            reliveNum = Utility.Str2IntList(config.param2);
        }
    }

    private void onMSG_PLAYER_DEATH(Agent arg1, AgentActionDeath arg2)
    {
        if (bClearance || bOutcomePending)
        {
            return;
        }

        // Each death spends one revive. For example, with maxReliveTime 2 the first two deaths
        // offer a revive and the third ends the level. The timer keeps running through the revive
        // banner until ShowClearanceFailUI stops it.
        if (maxReliveTime > reliveTime)
        {
            reliveTime++;
            Client.StartMonoCoroutine(PlayFailAnim());
        }
        else
        {
            StopTimer();
            Client.StartMonoCoroutine(PlayFailAnim(false));
        }
    }

    private void onMSG_BATTLEUI_INITED()
    {
        // 开始计时
        StartTimer(waveTime);
    }

    /// <summary>
    /// Ends the timer, closes whichever panels are open and removes the same four listeners that
    /// Initialize added.
    /// </summary>
    public override void Uninitialize()
    {
        base.Uninitialize();

        if (elapse != null)
        {
            elapse.End();
            elapse = null;
        }

        if (clearUI != null)
        {
            clearUI.Close(20.0f);
            clearUI = null;
        }

        if (clearFailUI != null)
        {
            clearFailUI.Close(20.0f);
            clearFailUI = null;
        }

        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
    }

    private void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath deathInfo)
    {
        // Only a Good-team agent's death counts here; it pauses all AI and ends the level as a
        // loss.
        if(agent.Team == TeamType.Good)
        {
            if (bClearance || bOutcomePending)
            {
                return;
            }

            AISystem.Instance.PauseAllAI();

            StopTimer();
            Client.StartMonoCoroutine(PlayFailAnim(false));
        }
    }

    /// <summary>
    /// Victory does not check the outcome flags, so it can still replace a revive offer that is
    /// waiting out its delay.
    /// </summary>
    private void onMSG_BATTLE_VICTORY(LevelType type, int curLevelID)
    {
        StopTimer();

        SoundMgr.Instance.PlayClip("Mine_end");
        Client.StartMonoCoroutine(PlayFailAnim(true));
        return;
    }

    /// <summary>
    /// Revive path: shows the fail banner, then after the delay broadcasts MSG_LEVEL_CLEARANCE with
    /// false and opens the revive panel.
    /// </summary>
    IEnumerator PlayFailAnim()
    {
		BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
		BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
        yield return new WaitForSeconds(delay);
        // A win or loss decided meanwhile takes the place of the revive offer.
        if (bOutcomePending)
            yield break;

        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", false);
        ShowClearanceFailUI();
        Client.StopMonoCoroutine(PlayFailAnim());
    }
    
    /// <summary>
    /// Final outcome. Setting bOutcomePending first makes later deaths ignored and cancels a revive
    /// offer still in its delay; true shows the win banner and false the loss banner.
    /// </summary>
    IEnumerator PlayFailAnim(bool isBool)
    {
        bOutcomePending = true;
        if (isBool)
        {
			BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(false);
			BattleMgr.Ins.uiBattle.success.gameObject.SetActive(true);
        }
        else
        {
			BattleMgr.Ins.uiBattle.success.gameObject.SetActive(false);
			BattleMgr.Ins.uiBattle.fail.gameObject.SetActive(true);
        }
        yield return new WaitForSeconds(delay);

        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", isBool);
        ShowClearanceUI(isBool);
        Client.StopMonoCoroutine(PlayFailAnim(isBool));
    }

    public void ShowClearanceUI(bool bSucc)
    {
        // Marks the level decided before the panel exists, since loading may finish later through
        // the callback.
        bClearance = true;

        if (clearFailUI != null)
        {
            clearFailUI.Close(20.0f);
            clearFailUI = null;
        }

        if (clearUI != null)
        {
            // The guard level type is set before Show, so UIClearance skips its normal and endless
            // branches.
            clearUI.levelType = LevelType.Level_Guard_Type;
            clearUI.Show(bSucc);
        }
        else
        {
            BattleMgr.Ins.Show(false);

            Action<UIBase> action = (ui) =>
            {
                clearUI = ui as UIClearance;
                clearUI.levelType = LevelType.Level_Guard_Type;
                clearUI.Show(bSucc);
            };
            UIManager.Instance.LoadUI("UI/Prefab/LevelClearance", action);
        }
    }

	public void ShowClearanceFailUI()
	{
        StopTimer();
        
		BattleMgr.Ins.Show (false);

        // reliveTime is at least 1 here, because only the revive path calls this, after
        // incrementing it; for example, the second revive uses reliveNum[1].
        int reliveMoneyNum = reliveNum[reliveTime - 1];

		if (clearFailUI != null)
		{
            clearFailUI.Show(reliveMoneyNum, OnMsgboxCallback);
            // The relive button is hidden after Show on both the cached and the newly loaded
            // panel.
            clearFailUI.btnRelive.gameObject.SetActive(false);
		}
		else
		{
            Action<UIBase> action = (ui) =>
            {
                clearFailUI = ui as ClearanceFailPanel;
                clearFailUI.Show(reliveMoneyNum, OnMsgboxCallback);
                clearFailUI.btnRelive.gameObject.SetActive(false);
            };
            UIManager.Instance.LoadUI("UI/Prefab/ClearanceFail", action);
		}
	}

    public void StartTimer(int lTime)
    {
        if (elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, BattleMgr.Ins.GetCountTimeLabel(), OnTimeOver, true, true);
        }
    }

    /// <summary>
    /// Button 1 revives the player and resumes the timer from the time saved by StopTimer; any
    /// other button shows the final loss panel.
    /// </summary>
    public void OnMsgboxCallback(int btnIdx, object customData)
    {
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

    public void StopTimer()
    {
        if (elapse != null)
        {
            // Save the remaining time before End so a revive can resume from it.
            remindLeftTime = elapse.GetLeftTime();
            elapse.End();
        }
    }

    /// <summary>
    /// Timer expiry is a loss, handled the same way as a Good-team death.
    /// </summary>
    public void OnTimeOver()
    {
        AISystem.Instance.PauseAllAI();

        StopTimer();
        Client.StartMonoCoroutine(PlayFailAnim(false));
    }
}
