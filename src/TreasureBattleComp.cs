/*
 * Runs a timed treasure hunt: it counts the treasure boxes the hero opens, shows opening progress
 * on a treasure UI, and ends the battle on exit, hero death or timeout. The countdown starts only
 * after the battle UI reports it is ready and the treasure UI has loaded. Every ending closes the
 * UI, records the box count with a reason, and broadcasts MSG_BATTLE_VICTORY, which the clearance
 * and enemy-wave components react to.
 */
using UnityEngine;
using SimpleSQL;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

public class TreasureBattleComp : ModeCompBase
{
    private TimeElapse elapse;  //挑战模式的倒计时
    private int leftTime;                 //倒计时时间
    private LevelSys levelSys;
    private LevelAttr levelAttr;
    /// <summary>
    /// Read through an int cast everywhere it is used. GetOpenBoxCount exposes it to other
    /// components.
    /// </summary>
    private ObscuredInt GetTotalBox = 0;

    UITreasureBattle caechUI;

    Dictionary<int, Agent> boxDict;
    bool isPushGun;
    public TreasureBattleComp()
        : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_TREASUREBATTLE;
        levelSys = LevelSys.Instance;
        levelAttr = levelSys.GetCurLevelAttr();
        elapse = new TimeElapse();
        leftTime = levelAttr.lifeTimeInS;
        boxDict = new Dictionary<int, Agent>();

        Messenger.AddListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<TrapTrigger.TrapMSGData>("MSG_TRAP_PROGRESS", OnTrapProgress);
        Messenger.AddListener("MSG_TREASURE_SET_EXIT", OnSetExit);
    }
    public override void Uninitialize()
    {
        base.Uninitialize();
        elapse.End();
        Messenger.RemoveListener("MSG_BATTLEUI_INITED", onMSG_BATTLEUI_INITED);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<TrapTrigger.TrapMSGData>("MSG_TRAP_PROGRESS", OnTrapProgress);
        Messenger.RemoveListener("MSG_TREASURE_SET_EXIT", OnSetExit);
    }

    void OnTrapProgress(TrapTrigger.TrapMSGData data)
    {
        if (data.isSuccess)
        {
            if (data.trapType == TrapTrigger.ETrapType.Treasure)
            {
                if (data.owner != null)
                {
                    // Each box id counts only once, so a repeated success for the same box is
                    // ignored.
                    if (boxDict.ContainsKey(data.id))
                        return;

                    if (!isPushGun)
                    {
                        isPushGun = true;
                        WeaponPushMgr.Instance.PushGunStep(LevelSys.Instance.GetCurLevelID());
                    }

                    boxDict.Add(data.id, data.owner);
                    GetTotalBox ++;
                    // The box's owner agent is reported as dead with DisappearTime 0, so
                    // enemy-death listeners treat an opened box like a kill.
                    Messenger.Broadcast<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", data.owner, new AgentActionDeath { DisappearTime = 0 });
                    if (caechUI != null)
                    {
                        caechUI.SetTreasureCount((int)GetTotalBox);
                        caechUI.SetReadlineActive(false);
                    }
                }
            }
        }
        else
        {
            if (caechUI != null && data != null)
            {
                if (!caechUI.GetReadlineActive())
                    caechUI.SetReadlineActive(true);

                // For a Stay event the bar shows passTime / allTime, so 1.5 of 3 seconds gives
                // 0.5. Leaving before allTime hides the bar.
                if (data.trapEvent == TrapTrigger.ETrapEvent.Stay)
                    caechUI.SetReadlineNum(data.passTime / data.allTime);
                else if (data.trapEvent == TrapTrigger.ETrapEvent.Exit)
                {
                    if (data.passTime < data.allTime)
                        caechUI.SetReadlineActive(false);
                }
            }
        }
    }

    private void OnSetExit()
    {
        caechUI.Close(20);
        DataStatistics.StatisticsSeekTreasure(ChapterState.PauseExit, (int)GetTotalBox);
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", levelSys.GetLevelType(), levelSys.GetCurLevelID());
    }

    private void onMSG_PLAYER_DEATH(Agent arg1, AgentActionDeath arg2)
    {
        caechUI.Close(20);
        elapse.End();
        DataStatistics.StatisticsSeekTreasure(ChapterState.HeroDeath, (int)GetTotalBox);
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", levelSys.GetLevelType(), levelSys.GetCurLevelID());
    }

    private void onMSG_BATTLEUI_INITED()
    {
        BattleMgr.Ins.uiBattle.taskGo.SetActive(false);
        UIManager.Instance.LoadUI("UI/Prefab/TreasureBattle", OnLoadTreasureUI);
    }

    void OnLoadTreasureUI(UIBase obj)
    {
        caechUI = obj as UITreasureBattle;
        caechUI.SetTreasureCount((int)GetTotalBox);
        caechUI.SetReadlineActive(false);
        // leftTime comes from the level's lifeTimeInS, and OnTimeOver is passed as the countdown's
        // callback.
        elapse.Begin(leftTime, BattleMgr.Ins.GetCountTimeLabel(), OnTimeOver);
    }
    void OnTimeOver()
    {
        caechUI.Close(20);
        elapse.End();
        DataStatistics.StatisticsSeekTreasure(ChapterState.Timeout, (int)GetTotalBox);
        Messenger.Broadcast<LevelType, int>("MSG_BATTLE_VICTORY", levelSys.GetLevelType(), levelSys.GetCurLevelID());
    }

    public int GetOpenBoxCount()
    {
        return (int)GetTotalBox;
    }
}
