/*
 * Spawns the players of a PVP match at level birth points and revives each one a fixed delay after
 * it dies. Initialize pairs each match player with the birth point at the same index. It reuses
 * the hero for the local player, builds AI-driven agents for the others, and attaches a
 * team-colored marker above every agent. Death messages queue the agent with a revival time, and
 * Update revives queued agents once that time passes, until a battle-victory message stops all
 * further revivals. A revived agent goes back to its own birth point and is restored through the
 * hero path or the agent path.
 */
using UnityEngine;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

/**
 * PVP死亡重复点生成
 */
public class PVPEnemyMgrComp : ModeCompBase
{

    /// <summary>
    /// The local player's agent, set inside CreateEnemy. The marker loop compares each agent's team
    /// with it, so it must be set before that loop runs.
    /// </summary>
    Agent owner;
    LevelAttr curLevelAttr;

    bool stopBorn = false;

    /// <summary>
    /// Seconds from death to revival.
    /// </summary>
    float waitBornTime = 5.0f;

    /// <summary>
    /// Kept parallel with bornTimeList: index i of both lists belongs to the same pending revival,
    /// so they are always added to and removed from together.
    /// </summary>
    List<Agent> bornAgentList = new List<Agent>();
    List<float> bornTimeList = new List<float>();

    List<NormalAttr> birthPoints = new List<NormalAttr>();                  //出生点
    Dictionary<Agent, MatchPlayer> matchAgentDict = new Dictionary<Agent, MatchPlayer>();
    Dictionary<Agent, NormalAttr> agentBirthDict = new Dictionary<Agent, NormalAttr>();
    Dictionary<Agent, GameObject> agentArrowDict = new Dictionary<Agent, GameObject>();

    public PVPEnemyMgrComp()
            : base()
    {
    }

    public override void Initialize()
    {
        base.Initialize();
        m_type = ModeComponentType.COMP_ENEMYMGR;
        curLevelAttr = LevelSys.Instance.GetCurLevelAttr();
        GenerateBirthPoints();

        List<MatchPlayer> list = MatchDataMgr.Instance.GetMatchDataListByPVP();
        // Needs at least as many birth points as match players. Player i spawns at point i, so the
        // third player uses the third spare point.
        for (int i = 0; i < list.Count; i++)
        {
            CreateEnemy(list[i], birthPoints[i]);
        }

        foreach (var pair in matchAgentDict)
        {
             GameObject arrow = null;
             // The local player's teammates, including the player itself, get the green marker,
             // and everyone else gets red.
             if(pair.Key.Team == owner.Team)
                 arrow = AddArrow(pair.Key.Transform, true);
             else
                 arrow = AddArrow(pair.Key.Transform, false);

             agentArrowDict.Add(pair.Key, arrow);
        }
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public override void Uninitialize()
    {
        base.Uninitialize();
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_ENEMY_DEATH", onMSG_ENEMY_DEATH);
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", OnBattleVictory);
    }

    public override void Update()
    {
        base.Update();

        //先观战，游戏结束
        if (stopBorn)
            return;

        // Walks backwards so RemoveAt keeps both lists aligned and leaves unvisited entries in
        // place. An agent that dies at Time.time 12.0 is revived on the first frame where
        // Time.time reaches 17.0.
        for (int i = bornAgentList.Count - 1; i >= 0; i--)
        {
            if (bornTimeList[i] <= Time.time)
            {
                WaitToBorn(bornAgentList[i]);
                bornAgentList.RemoveAt(i);
                bornTimeList.RemoveAt(i);
            }
        }
    }

    private void OnBattleVictory(LevelType levelType, int levelID)
    {
        stopBorn = true;
    }

    public Agent GetAgent(MatchPlayer player)
    {
        Agent agent = null;
        foreach (var pair in matchAgentDict)
        {
            // The loop has no break, so the last pairing with this player wins. Returns null if
            // there is none.
            if (pair.Value == player)
                agent = pair.Key;
        }

        return agent;
    }

    public MatchPlayer GetMatchData(Agent agent)
    {
        // The Dictionary indexer throws KeyNotFoundException for an agent that was not registered
        // in Initialize.
        return matchAgentDict[agent];
    }

    GameObject AddArrow(Transform parent, bool IsFriend)
    {
        GameObject arrow = GameObject.Instantiate(Resources.Load("Prefabs/Effect/AentArrow")) as GameObject;
        UnGfx.Attach(parent, arrow.transform);
        // The marker sits two units above the agent's origin at double scale. Exactly one of its
        // "red" and "green" children stays active.
        arrow.transform.localPosition = new Vector3(0, 2.0f, 0);
        arrow.transform.localScale = Vector3.one * 2.0f;
        arrow.transform.Find("red").gameObject.SetActive(!IsFriend);
        arrow.transform.Find("green").gameObject.SetActive(IsFriend); 

        return arrow;
    }

    private void onMSG_PLAYER_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        bornAgentList.Add(agent);
        bornTimeList.Add(Time.time + waitBornTime);
        // The marker stays hidden while the agent is dead and is shown again in ResetToBorn.
        GameObject go = agentArrowDict[agent];
        go.SetActive(false);
        // Reports the local player's death with false. WaitToBorn reports the revival with true.
        BattleMgr.Ins.ProccessPVPReborn(false);
    }

    private void onMSG_ENEMY_DEATH(Agent agent, AgentActionDeath actionDeath)
    {
        bornAgentList.Add(agent);
        bornTimeList.Add(Time.time + waitBornTime);
        GameObject go = agentArrowDict[agent];
        go.SetActive(false);
    }

    private void WaitToBorn(Agent agent)
    {
        // The agent returns to the birth point it was given in Initialize, not to a newly chosen
        // one.
        ResetToBorn(agent);

        if (agent.IsOwner)
        {
            LevelSys.Instance.Realive();
            BattleMgr.Ins.ProccessPVPReborn(true);
        }
        else
        {
            agent.Realive();
            Messenger.Broadcast<Agent>("MSG_ENEMY_BORN", agent);      //复活敌人
        }
    }

    private void ResetToBorn(Agent agent)
    {
        if (agent != null)
        {
            NormalAttr birth = agentBirthDict[agent];
            GameObject go = agentArrowDict[agent];
            go.SetActive(true);
            // The agent is moved while inactive and reactivated afterwards. The blackboard's
            // desired rotation is synced to the new facing.
            agent.GameObject.SetActive(false);
            Utility_GameObject.SetObjectPosion(agent.GameObject, birth.Position, birth.Rotate, birth.Scale);
            agent.BlackBoard.Desires.Rotation = agent.Transform.rotation;
            agent.GameObject.SetActive(true);
        }
    }
    private void GenerateBirthPoints()
    {
        LevelDataInfo levelObj = LevelBatchDataCenter.CreateLevelObjectWithFile(curLevelAttr.levelDataName);
        if (levelObj != null && levelObj.sparePoints != null)
        {
            for (int i = 0; i < levelObj.sparePoints.Length; i++)
            {
                birthPoints.Add(levelObj.sparePoints[i]);
            }
        }
    }

    private void CreateEnemy(MatchPlayer matchData, NormalAttr birth)
    {
        if (matchData.isOwn)
        {
            Agent hero = LevelSys.Instance.GetHero();
            hero.Team = matchData.teamType;
            matchAgentDict.Add(hero, matchData);
            agentBirthDict.Add(hero, birth);
            owner = hero;

            hero.GameObject.SetActive(false);
            Utility_GameObject.SetObjectPosion(hero.GameObject, birth.Position, birth.Rotate, birth.Scale);
            hero.BlackBoard.Desires.Rotation = hero.Transform.rotation;
            hero.GameObject.SetActive(true);
        }
        else
        {
            // Works on a clone of the role template and sets its hp from the match data.
            RoleAttr c = RoleAttr.Create(matchData.model_id, false).Clone() as RoleAttr;
            c.EAttr.hp = matchData.hp;
            GunData  starGun = new GunData( );
            // gun_id carries two parts. For example, 3012 gives 3 by integer division by 1000 and
            // 12 as the remainder, and the first part also selects the weapon in SwitchWeapons
            // below.
            starGun.EnemyInit(matchData.gun_id / 1000, matchData.gun_id % 1000);
            c.defaultWeapons.Add(starGun);
            c.defaultWeapons[0] = starGun;

            Agent agent = LevelSys.Instance.CreateEnemy(c, birth.Position);
            agent.Team = matchData.teamType;

            agent.WeaponComponent.SwitchWeapons(matchData.gun_id / 1000);

            IGun weapon = agent.WeaponComponent.GetCurrentWeapon();
            weapon.SetDamage(matchData.damage);
            // Moves the weapon hand onto the agent's own layer.
            UnGfx.SetLayerRecursively(agent.WeaponComponent.hand, agent.GameObject.layer);

            matchAgentDict.Add(agent, matchData);
            agentBirthDict.Add(agent, birth);

            ComponentEnemy enemy = agent.GameObject.GetComponent<ComponentEnemy>();
            if (enemy != null)
            {
                // Replaces the enemy component with a robot AI built from the match's ai_id, and
                // sets disappearTime to 999999.
                GameObject.Destroy(enemy);
                ComponentRobot robot = agent.GameObject.AddComponent<ComponentRobot>();             //add AI
                robot.GenAIData(matchData.ai_id);
                agent.BlackBoard.BaseSetup.disappearTime = 999999;
            }

            ComponentSensors a = agent.GameObject.GetComponent<ComponentSensors>();
            if (a != null)
            {
                GameObject.Destroy(a);
                // The sensors are replaced by the PVP variant in the same way, and the agent's
                // sensor reference is pointed at the new component.
                PvPComponentSensors p = agent.GameObject.AddComponent<PvPComponentSensors>();
                agent.SensorsComponent = p;
            }

            agent.GameObject.SetActive(false);
            Utility_GameObject.SetObjectPosion(agent.GameObject, birth.Position, birth.Rotate, birth.Scale);
            agent.GameObject.SetActive(true);
        }
    }
}
