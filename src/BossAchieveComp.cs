/*
 * Records boss-challenge achievements. On each enemy death it updates task counters for headshots
 * and for the highest difficulty reached, broadcasts boss drops and feeds timed-challenge
 * progress. On clearance it raises the stored difficulty. Initialize loads the stored data of the
 * boss chosen in UIBossChallengeMgr and subscribes three handlers, which Uninitialize removes. The
 * player-damage handler keeps isLifeFull up to date, and the kill handler reads it to credit
 * full-health kills.
 */
using System.Collections.Generic;
using static GoodsFactory;
using rallario;

public class BossAchieveComp : ModeCompBase
{
    /// <summary>
    /// True while the hero is at maximum health. It starts true and is recomputed on every player
    /// damage message.
    /// </summary>
    private bool isLifeFull;
    private StorageChallengeDataModel bossDataModel;
    private StorageChallengeData bossData;
    public BossAchieveComp()
	{
	
	}

    public override void Initialize()
    {
        base.Initialize();

        m_type = ModeComponentType.COMP_STATISTICS;
        isLifeFull = true;
        bossDataModel = LocalStorageMgr.Instance.GetLocalData<StorageChallengeDataModel>(Types.TFire_ChallengeData);
        bossData = bossDataModel.GetLocalData(UIBossChallengeMgr.Instance.curBossId);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", AddKillNum);
        Messenger.AddListener<bool>("MSG_LEVEL_CLEARANCE", OnClearance);
        Messenger.AddListener<Agent,AgentActionInjury>("MSG_PLAYER_DAMAGE", ProccessHealthPercent);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", AddKillNum);
        Messenger.RemoveListener<bool>("MSG_LEVEL_CLEARANCE", OnClearance);
        Messenger.RemoveListener<Agent, AgentActionInjury>("MSG_PLAYER_DAMAGE", ProccessHealthPercent);
    }

    // 完成任务
    private void AddKillNum(Agent dead, AgentActionDeath actionDeath)
    {
        if (actionDeath.BodyPart == BodyPart.Head)
        {
            TaskMgr.Instance.AddMissionTypeDate(2006, 1);
        }
        // Task 2008 holds the highest difficulty at which a kill happened while isLifeFull was
        // true. It is written only when the current difficulty is higher, so it never goes down.
        if (isLifeFull)
        {
            if ((int)bossData.Difficulty > TaskMgr.Instance.GetTaskTypeDate(2008))
            {
                TaskMgr.Instance.SetMissionTypeDate(2008, (int)bossData.Difficulty);
            }
        }
        if ((int)bossData.Difficulty > TaskMgr.Instance.GetTaskTypeDate(2007))
        {
            TaskMgr.Instance.SetMissionTypeDate(2007, (int)bossData.Difficulty);
        }
        // Only enemies whose attributes have boss == 1 produce a drop broadcast.
        if (dead.BlackBoard.ModelData.EAttr.boss == 1)
        {
            GetDropItem(dead);
        }
        OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeKill);
        if (actionDeath.BodyPart == BodyPart.Head)
        {
            OperateCenter.Instance.AddChallengeSaveMissionComplate(OperateCenter.Instance.TimedChallengeActiveId, 1, EnmActiveType.EnmActiveTypeTimedChallengeHeadshot);
        }
    }
    /// <summary>
    /// Looks up the drop entry by the enemy's dropId and broadcasts it as a single GoodsStandard on
    /// MSG_LEVEL_ENEMY_DROP.
    /// </summary>
    public void GetDropItem(Agent dead)
    {
        EnemyAttr attr = dead.BlackBoard.ModelData.EAttr;
        DropMgr.DropItem dropItem = DropMgr.GetDrop(attr.dropId);
        GoodsStandard dropGoods = new GoodsStandard();
        dropGoods.GoodsID = dropItem.UniqueID;
        dropGoods.GoodsType = dropItem.type;
        dropGoods.Number = dropItem.Count;
        Messenger.Broadcast<GoodsStandard>("MSG_LEVEL_ENEMY_DROP", dropGoods);
    }

    // 首通
    void OnClearance(bool isSec)
    {
        // On success the win counter 2010 goes up by one, and the stored difficulty rises by one,
        // capped at 10, and is saved.
        if (isSec)
        {
            TaskMgr.Instance.AddMissionTypeDate(2010, 1);

            if ((int)bossData.Difficulty < 10)
            {
                bossData.Difficulty += 1;
                bossData.Save();
            }
        }
        int allComplete = GetAllDiffComplete();
        if (allComplete > TaskMgr.Instance.GetTaskTypeDate(2009))
        {
            TaskMgr.Instance.SetMissionTypeDate(2009, allComplete);
        }
    }

    // 监听血量
    private void ProccessHealthPercent(Agent agent, AgentActionInjury actionInjury)
    {
        LevelSys levelSys = LevelSys.Instance;
        Agent hero = levelSys.GetHero();
        if (hero == null)
        {
            return;
        }
        AgentBlackBoard heroData = hero.BlackBoard;
        // isLifeFull becomes true only when current health divided by maximum health is exactly 1.
        if (heroData.Health / heroData.BaseSetup.MaxHealth == 1)
        {
            isLifeFull = true;
        }
        else
        {
            isLifeFull = false;
        }
    }
    // 全部难度完成度
    private int GetAllDiffComplete()
    {
        // Returns the highest difficulty i, from 1 to 10, at which four boss levels, checked in
        // list order, each have a stored Difficulty above i. The scan stops at the first level or
        // difficulty that falls short. Example: stored difficulties 4, 5, 3, 6 pass at i = 1 and i
        // = 2, but at i = 3 the third level fails, so 2 is returned.
        List<int> bossId = GetBossList();
        int all = 0;
        for (int i = 1; i <= 10; i++)
        {
            int complete = 0;
            for (int j = 0; j < bossId.Count; j++)
            {
                if (i < (int)bossDataModel.GetLocalData(bossId[j]).Difficulty)
                {
                    complete++;
                }
                else
                {
                    break;
                }
            }
            if (complete == 4)
            {
                all = i;
            }
            else
            {
                break;
            }
        }
        return all;
    }
    //所有boss关卡id
    private List<int> GetBossList()
    {
        // Collects the ids of levels whose levelType value is 7, in LevelAttrDB order; that order
        // decides which levels GetAllDiffComplete checks first.
        List<LevelAttr> list = DataCenter.Instance.LevelAttrDB.GetAllList();
        List<int> bossId = new List<int>();
        for (int i = 0; i < list.Count; i++)
        {
            if ((int)list[i].levelType == 7)
            {
                bossId.Add(list[i].id);
            }
        }
        return bossId;
    }

}
