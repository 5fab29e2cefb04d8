/*
 * Spawns and respawns the participants of the same kill race. Initialize loads the level's spare
 * points and places the owner (aiID 0) and one enemy per other actor, each on its own random
 * point. It also swaps each enemy's components for master AI and PvP sensors and attaches an arrow
 * above its head. Each death queues the agent with a respawn time waitBornTime seconds later.
 * Update revives queued agents in order, at most one per frame, at a random spare point, until
 * MSG_BATTLE_VICTORY sets GameOver.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class MasterEnemyMgrComp : ModeCompBase
{
    private Agent player;
    private MasterActor playerActor;
    private LevelSys levelSys;
    private MasterActorMgr masterActorMgr;

    //生点信息
    private LevelDataInfo levelDataInfo;
    /// <summary>
    /// Working copy of the spare points used for first spawns; each actor removes one, so there
    /// must be at least as many points as actors.
    /// </summary>
    List<NormalAttr> birthPoints = new List<NormalAttr>();

    //复活列表
    private List<float> reliveTime = new List<float>();
    private List<Agent> reliveAgents = new List<Agent>();
    float waitBornTime = 5;
    /// <summary>
    /// Index of the last respawn point, so the same point is not picked twice in a row.
    /// </summary>
    int lastRand = int.MinValue;

    //Master真实信息
    private List<MasterActor> allActors = new List<MasterActor>();
    private Dictionary<int, MasterActor> allDatasDic = new Dictionary<int, MasterActor>();
    private bool GameOver = false;

    //动态加载小箭头
    private Dictionary<int, GameObject> allArrowDic = new Dictionary<int, GameObject>();

    public MasterEnemyMgrComp() { }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_MASTER_ENEMY;
        levelSys = LevelSys.Instance;
        player = levelSys.GetHero();
        masterActorMgr = MasterActorMgr.Instance;

        allActors = masterActorMgr.ActorProperly();
        levelDataInfo = LevelBatchDataCenter.CreateLevelObjectWithFile(levelSys.GetCurLevelAttr().levelDataName);

        GenerateBirthPoints();
        for (int i = 0; i < allActors.Count; i++)
        {
            if (allActors[i].aiID != 0)
                GenerateEnemy(allActors[i]);
            else
            {
                playerActor = allActors[i];
                GeneratePlayer();
            }
        }

        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", StopReborn);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();

        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", StopReborn);
    }

    public override void Update()
    {
        if (GameOver)
            return;
        // Every death waits the same delay, so the queued times never decrease and checking only
        // the head is enough.
        if (reliveTime.Count > 0 && UnityEngine.Time.timeSinceLevelLoad > reliveTime[0])
        {
            reliveTime.RemoveAt(0);
            ReliveAgent(reliveAgents[0]);
            reliveAgents.RemoveAt(0);
        }
    }

    /// <summary>
    /// The loop repeats until it draws an index different from lastRand. The owner is revived
    /// through LevelSys; enemies revive themselves, get their arrow back and announce
    /// MSG_ENEMY_BORN.
    /// </summary>
    private void ReliveAgent(Agent agent)
    {
        NormalAttr pos;
        while (true)
        {
            // Picks from all spare points. With a single spare point, that point is reused.
            int rand = UnityEngine.Random.Range(0, levelDataInfo.sparePoints.Length);
            if (rand != lastRand || levelDataInfo.sparePoints.Length <= 1)
            {
                pos = levelDataInfo.sparePoints[rand];
                lastRand = rand;
                break;
            }
            rand = UnityEngine.Random.Range(0, levelDataInfo.sparePoints.Length);
        }
        Utility_GameObject.SetObjectPosion(agent.GameObject, pos.Position, pos.Rotate, pos.Scale);
        // Syncs the desired rotation to the new facing so the agent does not turn back towards its
        // old heading.
        agent.BlackBoard.Desires.Rotation = agent.Transform.rotation;

        if (agent.IsOwner)
            levelSys.Realive();
        else
        {
            agent.Realive();
            allArrowDic[agent.DiffModeAIId].SetActive(true);
            Messenger.Broadcast("MSG_ENEMY_BORN", agent);
        }
    }

    private void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath deathInfo)
    {
        reliveTime.Add(UnityEngine.Time.timeSinceLevelLoad + waitBornTime);
        reliveAgents.Add(player);
    }

    private void onMSG_ENEMY_DEATH(Agent enemy, AgentActionDeath deathInfo)
    {
        reliveTime.Add(UnityEngine.Time.timeSinceLevelLoad + waitBornTime);
        reliveAgents.Add(enemy);

        // Hides the arrow while the enemy waits to respawn.
        allArrowDic[enemy.DiffModeAIId].SetActive(false);
    }

    private void StopReborn(LevelType arg1, int arg2)
    {
        GameOver = true;
    }

    private void GenerateBirthPoints()
    {
        if (levelDataInfo != null && levelDataInfo.sparePoints != null)
        {
            int num = levelDataInfo.sparePoints.Length;
            for (int i = 0; i < num; i++)
            {
                birthPoints.Add(levelDataInfo.sparePoints[i]);
            }
        }
    }

    private void GeneratePlayer()
    {
        NormalAttr pos = birthPoints[UnityEngine.Random.Range(0, birthPoints.Count)];
        // Removing this exact point keeps two actors from starting on the same spot.
        birthPoints.Remove(pos);

        Agent agent = levelSys.GetHero();
        Utility_GameObject.SetObjectPosion(agent.GameObject, pos.Position, pos.Rotate, pos.Scale);
        agent.Team = TeamType.Good;
        agent.DiffModeAIId = 0;
        agent.BlackBoard.Desires.Rotation = agent.Transform.rotation;
        allDatasDic.Add(agent.DiffModeAIId, playerActor);
    }

    /// <summary>
    /// Enemy stats scale with the player: an hpFactor of 1.5 against 200 max health gives 300 hp.
    /// The gun id is divided by 1000 with integer division, so 12003 becomes 12.
    /// </summary>
    private void GenerateEnemy(MasterActor masterActor)
    {
        NormalAttr pos = birthPoints[UnityEngine.Random.Range(0, birthPoints.Count)];
        birthPoints.Remove(pos);

        RoleAttr modelInstance = RoleAttr.Create(masterActor.modelID, false).Clone() as RoleAttr;
        modelInstance.EAttr.hp = (int)(masterActor.hpFactor * player.BlackBoard.BaseSetup.MaxHealth);
        modelInstance.EAttr.defense = (int)(masterActor.defFactor * player.BlackBoard.defense);
        
        GunData gunData = new GunData();
        gunData.EnemyInit(masterActor.gunID / 1000, 99);
        
        modelInstance.defaultWeapons.Add(gunData);
        modelInstance.defaultWeapons[0] = gunData;
        Agent agent = LevelSys.Instance.CreateEnemy(modelInstance, pos.Position);
        agent.Team = TeamType.None;
        agent.DiffModeAIId = masterActor.aiID;
        UnGfx.SetLayerRecursively(agent.WeaponComponent.hand, agent.GameObject.layer);
        // An endless disappear time keeps the body in the scene so it can be revived in place.
        agent.BlackBoard.BaseSetup.disappearTime = float.MaxValue;
        // Replaces the standard enemy AI and sensors with master and PvP versions when they exist;
        // the new sensor component is also assigned to the agent.
        ComponentEnemy componentEnemy = agent.gameObject.GetComponent<ComponentEnemy>();
        if (componentEnemy != null)
        {
            GameObject.Destroy(componentEnemy);
            ComponentMaster componentMaster = agent.gameObject.AddComponent<ComponentMaster>();
            componentMaster.GenAIData(masterActor.aiID);
        }
        ComponentSensors componetSensor = agent.gameObject.GetComponent<ComponentSensors>();
        if (componetSensor != null)
        {
            GameObject.Destroy(componetSensor);
            PvPComponentSensors componentMasterSensor = agent.gameObject.AddComponent<PvPComponentSensors>();
            agent.SensorsComponent = componentMasterSensor;
        }
        Utility_GameObject.SetObjectPosion(agent.GameObject, pos.Position, pos.Rotate, pos.Scale);
        GameObject arrow = AddArrow(agent.Transform);
        allArrowDic.Add(agent.DiffModeAIId, arrow);
        allDatasDic.Add(agent.DiffModeAIId, masterActor);
    }

    /// <summary>
    /// 实例化Master目标头顶箭头
    /// </summary>
    GameObject AddArrow(Transform parent)
    {
        // The arrow sits 2 units above the parent at double scale, with its red child shown and
        // its green child hidden.
        GameObject arrowPrefab = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/AentArrow")) as GameObject;
        UnGfx.Attach(parent, arrowPrefab.transform);
        arrowPrefab.transform.localPosition = new Vector3(0, 2, 0);
        arrowPrefab.transform.localScale = Vector3.one * 2;
        arrowPrefab.transform.Find("red").gameObject.SetActive(true);
        arrowPrefab.transform.Find("green").gameObject.SetActive(false);
        return arrowPrefab;
    }

}
