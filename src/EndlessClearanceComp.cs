/*
 * Runs the endless mode's countdown and end screen. Initialize subscribes to hero death, clearance
 * start, battle-UI-ready and score-upload responses, and reads the relive cap from common config
 * row 1. The countdown starts at waveTime once the battle UI exists. Timeout, hero death or a
 * clearance message stop the timer and show the clearance UI, which pauses all AI and shows the
 * EndlessComp score. OnMsgboxCallback can instead resume from the remembered remaining time.
 * Uninitialize closes any open panels, removes the listeners and ends the timer.
 */
using System;
using UnityEngine;

public class EndlessClearanceComp : ModeCompBase
{
    private const int reliveItemID = 999;
    private object timer;
    private TimeElapse elapse;  
    private int leftTime; //总剩余时间
    /// <summary>
    /// Saved by every StopTimer so the continue button in OnMsgboxCallback can restart from where
    /// the countdown paused.
    /// </summary>
    private int remindLeftTime; //记录暂停前的剩余时间
    private UIClearance clearUI;
    private ClearanceFailPanel clearFailUI;

    /// <summary>
    /// Counts hero deaths up to maxReliveTime and stops increasing at that cap.
    /// </summary>
    private int reliveTime = 0;
    private int maxReliveTime;
    /// <summary>
    /// Countdown length used by the UI-ready message and by ResetTimer.
    /// </summary>
    private int waveTime = 180;

    public EndlessClearanceComp()
    {
    }

    public override void Initialize()
    {
        m_type = ModeComponentType.COMP_CLEARANCE;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH); //主角死亡
        Messenger.AddListener<bool>("MSG_LEVEL_BEGIN_CLEARANCE", onMSG_LEVEL_BEGIN_CLEARANCE);  //关卡胜利开始结算
        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Net.HttpHelper.HH.AddListener(rallario.CSCmdType.CS_UPLOAD_SCORE_RES, GetUploadScoreBack);
        elapse = new TimeElapse();
        CommonConfig config = DataCenter.Instance.CommonConfigDB[1];
        // maxReliveTime stays 0 if row 1 is absent; a non-numeric param1 makes int.Parse throw.
        if (config != null)
        {
            maxReliveTime = int.Parse(config.param1);
        } 
    }

    /// <summary>
    /// 重置计时器
    /// </summary>
    public void ResetTimer()
    {
        // Stopping first saves remindLeftTime and ends the old countdown before a fresh full one
        // starts.
        StopTimer();
        StartTimer(waveTime);
    }

    public override void Uninitialize()
    {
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


        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<bool>("MSG_LEVEL_BEGIN_CLEARANCE", onMSG_LEVEL_BEGIN_CLEARANCE);
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Net.HttpHelper.HH.RemoveListener(rallario.CSCmdType.CS_UPLOAD_SCORE_RES, GetUploadScoreBack);

        if (elapse != null)
        {
            elapse.End();
            elapse = null;
        }
    }

    void GetUploadScoreBack(Net.Message msg)
    {
        // A null message is treated as a network failure and only shows a warning tip.
        if(msg == null)
        {
            TipMgr.Instance.setTipInfo("联网失败，下次结算会自动上传历史最高积分",TipType.TP_WARING);
            return;
        }
        rallario.CSUploadScoreRes Res = msg.Body<rallario.CSUploadScoreRes>();
        // The success tip appears only when RetCode is 0; any other code shows nothing.
        if (msg!=null && Res!=null && Res.RetCode == 0)
        {
            TipMgr.Instance.setTipInfo("上传成功");
        }
    }

    ///<summary>
    ///开始关卡计时器
    /// NormalStyle new wave:
    /// 积分泳道计时
    ///</summary>
    public void StartTimer(int lTime)
    {
        // Does nothing once Uninitialize has cleared elapse. The countdown drives
        // uiBattle.endlessTime, which is why the first start waits for MSG_BATTLEUI_INITED, and
        // calls OnTimeOver when it expires.
        if (elapse != null)
        {
            leftTime = lTime;
            elapse.Begin(leftTime, BattleMgr.Ins.uiBattle.endlessTime, OnTimeOver,true,true);
        }
    }

    ///<summary>
    ///停止关卡计时器
    ///</summary>
    public void StopTimer()
    {
        if (elapse != null)
        {
            remindLeftTime = elapse.GetLeftTime();
            elapse.End();
        }
    }

    ///<summary>
    ///关卡时间到了
    ///</summary>
    public void OnTimeOver()
    {
        // Running out of time ends the run like a win: the clearance UI is shown as success and
        // MSG_BATTLE_VICTORY is broadcast.
        DataStatistics.StatisticsEndlessEnter(ChapterState.Timeout);
        StopTimer();
        ShowClearanceUI(true);
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID());
    }

    ///检查是否通过关卡
    bool CheckOver()
    {
        bool bWin = false;
        LevelSys levelSys = LevelSys.Instance;
        // Stops the timer as a side effect when every enemy is dead and every batch is over.
        if(levelSys.IsAllEnemyDied() && levelSys.IsAllBatchOver())
        {
            StopTimer();
            bWin = true;
            return true;
        }
        return bWin;
    }

    /// <summary>
    /// 主角死亡，失败
    /// </summary>
    public void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath damage)
    {
        DataStatistics.StatisticsEndlessEnter(ChapterState.HeroDeath);
        StopTimer();
        // Death also ends with the success UI and a victory broadcast; reliveTime is only tallied
        // here.
        if(maxReliveTime > reliveTime)
        {
            reliveTime++;
        }

        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", LevelSys.Instance.GetLevelType(), LevelSys.Instance.GetCurLevelID());
        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", true);
        ShowClearanceUI(true);
    }

    public void onMSG_LEVEL_BEGIN_CLEARANCE(bool bSucc)
    {
        StopTimer();

        // Re-broadcasts the result as MSG_LEVEL_CLEARANCE, which EndlessAchieveComp listens to,
        // before showing the UI.
        Messenger.Broadcast<bool>("MSG_LEVEL_CLEARANCE", bSucc);
        ShowClearanceUI(bSucc);
    }

    public void onMSG_BATTLEUI_INITED()
    {
        StartTimer(waveTime);
    }

    public void OnMsgboxCallback(int btnIdx, object customData)
    {
        // Button 1 continues: the countdown resumes from the remindLeftTime saved at the last
        // stop, the hero is revived and AI resumes. Any other button goes to the clearance UI.
        if (btnIdx == 1)////继续game
        {
            StartTimer(remindLeftTime);
            LevelSys.Instance.Realive();

            AISystem.Instance.ResumeAllAI();
        }
        else
        {
            ShowClearanceUI(true);
        }

    }

    public void ShowClearanceUI(bool bSucc)
    {
        AISystem.Instance.PauseAllAI();
        // The score is read before the branch, so both the reuse path and the load callback show
        // the same value.
        float score = LevelSys.Instance.GetPlayMode().GetComponent<EndlessComp>(ModeComponentType.COMP_ENDLESS).LastScore;
        // The panel is loaded once and then reused. The first time, the battle UI is hidden and
        // the panel is filled in the load callback with the captured bSucc and score.
        if (clearUI != null)
        {
            clearUI.levelType = LevelType.Level_Endless_Type;
            clearUI.Show(bSucc);
            clearUI.endlessTitle.SetActive(true);
            clearUI.normalTitle.SetActive(false);
            clearUI.endlessTitle.transform.Find("score").GetComponent<UILabel>().text = "本次积分：" + score.ToString();
            clearUI.task.SetActive(false);
        }
        else
        {
            BattleMgr.Ins.Show(false);
            Action<UIBase> uicb = (ui) =>
            {
                clearUI = ui as UIClearance;
                clearUI.levelType = LevelType.Level_Endless_Type;
                clearUI.Show(bSucc);
                clearUI.endlessTitle.SetActive(true);
                clearUI.normalTitle.SetActive(false);
                clearUI.endlessTitle.transform.Find("score").GetComponent<UILabel>().text = "本次积分：" + score.ToString();
                clearUI.task.SetActive(false);
            };
            UIManager.Instance.LoadUI("UI/Prefab/LevelClearance", uicb);
        }
    }
}
