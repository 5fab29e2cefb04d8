/*
 * Tracks endless-mode achievements and feeds them to the task and timed-challenge systems.
 * Initialize loads the stored best score, best wave and entry wave from local storage, then
 * subscribes to battle messages. Kills bump kill counters, hero hits and item uses re-check
 * whether health is full, and finished waves record a full-health wave best. On clearance, the
 * stored bests are copied into task data. Uninitialize removes the same five listeners.
 */
using UnityEngine;

public class EndlessAchieveComp : ModeCompBase
{

    public EndlessAchieveComp()
    {
        
    }
    /// <summary>
    /// 最大积分
    /// </summary>
    public float MaxScore { get; set; }
    /// <summary>
    /// 最大波数
    /// </summary>
    public int maxWave { get; set; }

    StorageModel LocalScore;
    StorageModel MaxWave;
    StorageModel EnterWave;
    /// <summary>
    /// Defaults to 1, not 0, when nothing is stored; nothing in this class reads it after
    /// Initialize.
    /// </summary>
    public int enterWave;

    /// <summary>
    /// Reflects hero health after the latest hit or item use. It starts true so that a run with no
    /// damage counts as full health.
    /// </summary>
    bool isLifeFull;
    public override void Initialize()
    {
        base.Initialize();
        // Registers under the statistics type, so lookups by COMP_STATISTICS reach this component.
        m_type = ModeComponentType.COMP_STATISTICS;
        LocalScore = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Score);
        // SaveValue is cast to string; an empty value yields 0, while a non-numeric string makes
        // Parse throw.
        MaxScore = !string.IsNullOrEmpty((string)LocalScore.SaveValue) ? float.Parse((string)LocalScore.SaveValue) : 0;

        MaxWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Wave);
        maxWave = !string.IsNullOrEmpty((string)MaxWave.SaveValue) ? int.Parse((string)MaxWave.SaveValue) : 0;
        EnterWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Enter_Wave);
        enterWave = !string.IsNullOrEmpty((string)EnterWave.SaveValue) ? int.Parse((string)EnterWave.SaveValue) : 1;
        isLifeFull = true;
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", AddKillNum);
        Messenger.AddListener<bool>("MSG_LEVEL_CLEARANCE", OnClearance);
        Messenger.AddListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE",ProccessHealthPercent);
        Messenger.AddListener<Agent>("MSG_BATTLEITEM_USE",OnBattleItemUse);
        Messenger.AddListener<int>("MSG_ENDLESS_ENEMY_BATCH_OVER", OnWaveFinish);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", AddKillNum);
        Messenger.RemoveListener<bool>("MSG_LEVEL_CLEARANCE", OnClearance);
        Messenger.RemoveListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", ProccessHealthPercent);
        Messenger.RemoveListener<Agent>("MSG_BATTLEITEM_USE", OnBattleItemUse);
        Messenger.RemoveListener<int>("MSG_ENDLESS_ENEMY_BATCH_OVER", OnWaveFinish);


    }

    /// <summary>
    /// 增加死亡数,部位
    /// </summary>
    /// <param name="dead"></param>
    /// <param name="actionDeath"></param>
    void AddKillNum(Agent dead, AgentActionDeath actionDeath)
    {
        // Task type 1001 counts every kill, and 1003 only boss kills (EAttr.boss == 1).
        TaskMgr.Instance.AddMissionTypeDate(1001, 1);
        if (dead.BlackBoard.ModelData.EAttr.boss == 1)
        {
            TaskMgr.Instance.AddMissionTypeDate(1003, 1);
        }

        // Every kill adds 1 to the active timed challenge's kill goal, and head kills also add 1
        // to its headshot goal.
        OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId,1,(rallario.EnmActiveType)(rallario.EnmActiveType.EnmActiveTypeTimedChallengeKill));

        if (actionDeath.BodyPart == BodyPart.Head)
        {
            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, (rallario.EnmActiveType)(rallario.EnmActiveType.EnmActiveTypeTimedChallengeHeadshot));
        }
    }

    /// <summary>
    /// 满血通关
    /// </summary>
    /// <param name="agent"></param>
    /// <param name="actionInjury"></param>
    void ProccessHealthPercent(Agent agent, AgentActionInjury actionInjury)
    {
        LevelSys mgr = LevelSys.Instance;
        Agent targe = mgr.GetHero();
        if (targe == null)
        {
            return;
        }
        var blackBoard = targe.BlackBoard;
        // Exact comparison: any health below maximum, for example 99 of 100, marks the run as no
        // longer at full health.
        if (blackBoard.Health / blackBoard.BaseSetup.MaxHealth == 1)
        {
            isLifeFull = true;
        }
        else
        {
            isLifeFull = false;
        }
    }

    /// <summary>
    /// 消耗道具
    /// </summary>
    /// <param name="agent"></param>
    void OnBattleItemUse(Agent agent)
    {
        LevelSys mgr = LevelSys.Instance;
        Agent targe = mgr.GetHero();
        if (targe == null)
        {
            return;
        }
        var blackBoard = targe.BlackBoard;
        // Same check as ProccessHealthPercent, so an item that heals back to full restores the
        // flag.
        if (blackBoard.Health / blackBoard.BaseSetup.MaxHealth == 1)
        {
            isLifeFull = true;
        }
        else
        {
            isLifeFull = false;
        }
    }


    void OnClearance(bool isBool)
    {

        // The bool argument is ignored. Storage is re-read instead of using cached values, so task
        // types 1002 and 1004 get whatever bests are stored when clearance fires.
        LocalScore = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Score);
        MaxScore = !string.IsNullOrEmpty((string)LocalScore.SaveValue) ? float.Parse((string)LocalScore.SaveValue) : 0;
        TaskMgr.Instance.SetMissionTypeDate(1002, (int)MaxScore);

        MaxWave = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_Max_Wave);
        maxWave = !string.IsNullOrEmpty((string)MaxWave.SaveValue) ? int.Parse((string)MaxWave.SaveValue) : 0;
        TaskMgr.Instance.SetMissionTypeDate(1004, maxWave);
    }

    void OnWaveFinish(int wave)
    {
        // Records the wave as task 1005 only while health is full and the wave beats the stored
        // value. Example: stored 4 at full health, wave 5 sets 5; wave 3 or any hurt state leaves
        // it unchanged.
        if (isLifeFull && wave > TaskMgr.Instance.GetTaskTypeDate(1005))
        {
            TaskMgr.Instance.SetMissionTypeDate(1005, wave);
        }
    }


}
