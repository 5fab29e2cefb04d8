/*
 * Spawns and respawns the agents of a melee match. It places the owner's hero and one configured
 * AI agent per other match player at random spare points from the level data, and gives each agent
 * an overhead arrow. A death queues the agent with a due time five seconds ahead. Update respawns
 * it at a fresh point once that time passes, until MSG_BATTLE_VICTORY sets GameOver. Birth points
 * are locked for the same five seconds after use, so spawns close together pick different points.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;


public class MeleeEnemyMgrComp : ModeCompBase
{
    private List<NormalAttr> birthPoints = new List<NormalAttr>();
    /// <summary>
    /// Agent to match data. MeleeBattleComp reads it through GetAgent and GetMatchData.
    /// </summary>
    private Dictionary<Agent, MatchPlayer> matchAgentDict = new Dictionary<Agent, MatchPlayer>();
    private Dictionary<Agent, GameObject> agentArrowDict = new Dictionary<Agent, GameObject>();

    /// <summary>
    /// Points used within the last waitBornTime seconds, index-aligned with birthLockList, which
    /// holds the unlock time for each.
    /// </summary>
    private List<NormalAttr> cacheBirthList;
    private List<float> birthLockList;

    /// <summary>
    /// Dead agents waiting to respawn, index-aligned with bornLockList, which holds each agent's
    /// due time.
    /// </summary>
    private List<Agent> cacheAgentList;
    private List<float> bornLockList;

    private LevelSys levelSys;

    private LevelAttr curLevelAttr;
    private int matchListCount;

    private float waitBornTime = 5f;

    private bool GameOver;
    /// <summary>
    /// All birth-point and respawn lists must exist before the spawn loop, because RamdomBirthPoint
    /// writes into them.
    /// </summary>
    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_MELEEMGR;
        levelSys = LevelSys.Instance;
        curLevelAttr = levelSys.GetCurLevelAttr();
        List<MatchPlayer> matchList = MatchDataMgr.Instance.GetMatchDataList();
        matchListCount = matchList.Count;
        GenerateBirthPoints();
        cacheBirthList = new List<NormalAttr>(birthPoints.Count);
        birthLockList = new List<float>(birthPoints.Count);

        cacheAgentList = new List<Agent>(matchListCount);
        bornLockList = new List<float>(matchListCount);
        NormalAttr birth = new NormalAttr();
        for (int i = 0; i < matchListCount; i++)
        {
            birth = RamdomBirthPoint();
            CreateActor(matchList[i], birth);
        }

        // Every spawned agent gets an arrow created with IsFriend false, so only the red marker is
        // shown on each.
        Dictionary<Agent, MatchPlayer>.Enumerator enumerator = matchAgentDict.GetEnumerator();
        GameObject arrow = null;
        while (enumerator.MoveNext())
        {
            arrow = AddArrow(enumerator.Current.Key.Transform, false);
            agentArrowDict.Add(enumerator.Current.Key, arrow);
        }
        enumerator.Dispose();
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

    /// <summary>
    /// The owner's death is queued like any other. Its arrow hides until ResetToBorn shows it
    /// again.
    /// </summary>
    void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        cacheAgentList.Add(agent);
        bornLockList.Add(Time.time + waitBornTime);

        GameObject arrow = agentArrowDict[agent];
        arrow.SetActive(false);
        BattleMgr.Ins.ProccessPVPReborn(false);
    }

    void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        cacheAgentList.Add(agent);
        bornLockList.Add(Time.time + waitBornTime);
        GameObject arrow = agentArrowDict[agent];
        arrow.SetActive(false);
    }
    /// <summary>
    /// Both loops walk backward, so RemoveAt does not shift entries not yet visited. Each removal
    /// drops the same index from both lists of a pair to keep them aligned.
    /// </summary>
    public override void Update()
    {
        base.Update();
        if (GameOver) return;
        try
        {
            int birthCount = birthLockList.Count;
            for (int i = birthCount - 1; i >= 0; i--)
            {
                if (birthLockList[i] <= Time.time)
                {
                    birthLockList.RemoveAt(i);
                    cacheBirthList.RemoveAt(i);
                }
            }

            int bornCount = bornLockList.Count;
            for (int j = bornCount - 1; j >= 0; j--)
            {
                if (bornLockList[j] <= Time.time)
                {
                    ResetToBorn(cacheAgentList[j]);
                    bornLockList.RemoveAt(j);
                    cacheAgentList.RemoveAt(j);
                }
            }
        }
        catch
        {
            Debugger.LogError("maybe lock the game,plese restart game");
        }
    }
    
    /// <summary>
    /// Only the level's sparePoints become birth points. A missing file or array leaves the list
    /// empty.
    /// </summary>
    void GenerateBirthPoints()
    {
        LevelDataInfo levelData = LevelBatchDataCenter.CreateLevelObjectWithFile(curLevelAttr.levelDataName);
        if (levelData != null && levelData.sparePoints != null)
        {
            for (int i = 0; i < levelData.sparePoints.Length; i++)
            {
                birthPoints.Add(levelData.sparePoints[i]);
            }
        }
    }

    /// <summary>
    /// Draws random points until one is not locked, then locks it for waitBornTime seconds.
    /// </summary>
    NormalAttr RamdomBirthPoint()
    {
        int bc = birthPoints.Count;
        NormalAttr born = birthPoints[UnityEngine.Random.Range(0, bc)];
        while (cacheBirthList.Contains(born))
        {
            born = birthPoints[UnityEngine.Random.Range(0, bc)];
        }
        cacheBirthList.Add(born);
        birthLockList.Add(Time.time + waitBornTime);
        return born;
    }

    void CreateActor(MatchPlayer matchData, NormalAttr birth)
    {
        if (matchData.isOwn)
        {
            Agent hero = LevelSys.Instance.GetHero();
            hero.GameObject.SetActive(false);
            Utility_GameObject.SetObjectPosion(hero.GameObject, birth.Position, birth.Rotate, birth.Scale);
            hero.Team = TeamType.Good;
            hero.BlackBoard.Desires.Rotation = hero.Transform.rotation;
            hero.GameObject.SetActive(true);
            matchAgentDict.Add(hero, matchData);
		}
		else
		{
            // Builds a fresh role from the model id with the match player's hp and a single enemy
            // gun.
            RoleAttr rattr = RoleAttr.Create(matchData.model_id, false).Clone() as RoleAttr;
            rattr.EAttr.hp = matchData.hp;
            GunData gdata = new GunData();

            // The gun id is split into two parts, for example 3005 gives 3 (the /1000 part, also
            // used to pick the weapon) and 5 (the %1000 part).
            gdata.EnemyInit(matchData.gun_id / 1000, matchData.gun_id % 1000);
            rattr.defaultWeapons.Add(gdata);
            rattr.defaultWeapons[0] = gdata;

            Agent enemy = LevelSys.Instance.CreateEnemy(rattr, birth.Position);

			enemy.WeaponComponent.SwitchWeapons(matchData.gun_id / 1000);
			enemy.WeaponComponent.GetCurrentWeapon().SetDamage(matchData.damage);
            enemy.Team = TeamType.None;
            UnGfx.SetLayerRecursively(enemy.WeaponComponent.hand, enemy.GameObject.layer);
            ComponentEnemy comp = enemy.gameObject.GetComponent<ComponentEnemy>();
            GameObject.Destroy(comp);

            enemy.BlackBoard.BaseSetup.disappearTime = float.MaxValue;
            // Unity defers Destroy to the end of the frame, so comp still tests non-null here. The
            // enemy AI component is then replaced with ComponentRobotMelee driven by the player's
            // ai_id.
            if (comp != null)
            {
                GameObject.Destroy(comp);
                ComponentRobotMelee compRobotMelee = enemy.gameObject.AddComponent<ComponentRobotMelee>();
                compRobotMelee.GenAIData(matchData.ai_id);
            }

            ComponentSensors oldSensors = enemy.gameObject.GetComponent<ComponentSensors>();
            GameObject.Destroy(oldSensors);
            // The same deferral applies here: the old sensors are replaced by PvPComponentSensors,
            // which also become the agent's SensorsComponent.
            if (oldSensors != null)
            {
                GameObject.Destroy(oldSensors);
                PvPComponentSensors pvpSensors = enemy.gameObject.AddComponent<PvPComponentSensors>();
                enemy.SensorsComponent = pvpSensors;
            }

            enemy.GameObject.SetActive(false);
            Utility_GameObject.SetObjectPosion(enemy.GameObject, birth.Position, birth.Rotate, birth.Scale);
            enemy.GameObject.SetActive(true);
            matchAgentDict.Add(enemy, matchData);
		}

    }

    /// <summary>
    /// Moves the agent to a newly locked birth point and shows its arrow again. The owner is
    /// revived through LevelSys and BattleMgr; the others revive themselves and announce
    /// MSG_ENEMY_BORN.
    /// </summary>
    void ResetToBorn(Agent agent)
    {
        NormalAttr birth = RamdomBirthPoint();
        agent.GameObject.SetActive(false);
        Utility_GameObject.SetObjectPosion(agent.GameObject, birth.Position, birth.Rotate, birth.Scale);
        agent.BlackBoard.Desires.Rotation = agent.Transform.rotation;
        agent.GameObject.SetActive(true);
        GameObject arrow = agentArrowDict[agent];
        arrow.SetActive(true);
        if (agent.IsOwner)
        {
            LevelSys.Instance.Realive();
            BattleMgr.Ins.ProccessPVPReborn(true);
        }
        else
        {
            agent.Realive();
            Messenger.Broadcast<Agent>("MSG_ENEMY_BORN", agent);
        }
    }

    /// <summary>
    /// Linear scan that compares with ==. It returns the last matching agent, or null when the
    /// player has none.
    /// </summary>
    public Agent GetAgent(MatchPlayer player)
    {
        Agent result = null;
        Dictionary<Agent, MatchPlayer>.Enumerator enumerator = matchAgentDict.GetEnumerator();
        while (enumerator.MoveNext())
        {
            if (enumerator.Current.Value == player)
            {
                result = enumerator.Current.Key;
            }
        }
        enumerator.Dispose();
        return result;
    }

    /// <summary>
    /// Throws KeyNotFoundException for an agent that CreateActor did not register.
    /// </summary>
    public MatchPlayer GetMatchData(Agent agent)
    {
        return matchAgentDict[agent];
    }

    /// <summary>
    /// Stops only the respawn queue in Update; agents already alive are untouched.
    /// </summary>
    void StopReborn( LevelType levelType, int levelID )
    {
        GameOver = true;
    }

    /// <summary>
    /// Attaches the marker 2 units above the parent at double scale. IsFriend chooses the green
    /// child, otherwise the red one.
    /// </summary>
    private GameObject AddArrow(Transform parent,bool IsFriend)
    {
        GameObject go = UnityEngine.Object.Instantiate(Resources.Load("Prefabs/Effect/AentArrow")) as GameObject;
        UnGfx.Attach(parent, go.transform);
        go.transform.localPosition = new Vector3(0, 2, 0);
        go.transform.localScale = Vector3.one * 2;

        go.transform.Find("red").gameObject.SetActive(!IsFriend);
        go.transform.Find("green").gameObject.SetActive(IsFriend);
        return go;
    }
}
