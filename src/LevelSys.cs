/*
 * Runs one level from scene load to teardown: it reads the level config, builds the enemy, batch
 * and hero managers, picks a play mode and hooks battle messages, then undoes all of it on exit.
 * The constructor publishes the object as the static Instance and Dispose clears it, so other code
 * reaches the running level through that field. GotoScene records the level ID and loads the
 * scene; Enter later resets the player lists and calls StartLevel, which sets things up in
 * dependency order. Update forwards each frame to the play mode. Exit calls ClearLevel and then
 * stops the guide. Most queries, such as level type, mode rules and enemy lists, read state that
 * StartLevel set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using CodeStage.AntiCheat.ObscuredTypes;
using LuaInterface;

public class LevelSys : IUpdateable
{
    /// <summary>
    /// Shared object manager. StartLevel initializes it and hands it to the enemy container and the
    /// batch data center, and ClearLevel uninitializes it.
    /// </summary>
    private LevelObjectMgr m_ActorObjectMgr = LevelObjectMgr.Instance;

    private LevelBatchMgr m_LevelBatchMgr = new LevelBatchMgr();

    private LevelBatchDataCenter m_LevelBatchDataCenter = new LevelBatchDataCenter();

    private LevelEnemyContainer m_LevelEnemyDieProcess = new LevelEnemyContainer();

    private LevelHero m_LevelHero = new LevelHero();

    private List<LevelHero> m_listOtherPlayer = new List<LevelHero>();

    /// <summary>
    /// Holds the local hero, added in Enter. Both player lists are emptied by calling Uninitialize
    /// on each entry before Clear.
    /// </summary>
    private List<LevelHero> m_listAllPlayer = new List<LevelHero>();

    private int m_levelID;

    /// <summary>
    /// Cache of enemy item drop indices, built on first request. StartLevel and ClearLevel reset it
    /// to null so each level rebuilds its own.
    /// </summary>
    private Dictionary<int, int> m_allEnemyItemDropIdx;

    private LevelAttr m_levelConfig;

    private LevelSwitchMgr m_levelSwitchMgr;

    public static LevelSys Instance;

    public bool isCutScene;

    private ModeBase m_playMode;

    /// <summary>
    /// While non-null, this replaces the hero as the monsters' target and comes first in
    /// GetCurOwner.
    /// </summary>
    private Agent m_mosntersTarget;

    private Agent m_curOwner;

    private bool m_isActive;

    public LevelSys()
    {
        LevelSys.Instance = this;
    }

    public void Dispose()
    {
        LevelSys.Instance = null;
    }

    public ModeBase GetPlayMode()
    {
        return m_playMode;
    }

    /// <summary>
    /// 设置怪物的锁定目标
    /// </summary>
    public Agent SetEnemysTarget(Agent actor)
    {
        // Hands back the previous target so a caller can restore it with a second call.
        Agent result = m_mosntersTarget;
        m_mosntersTarget = actor;
        return result;
    }

    /// <summary>
    /// 获取怪物的锁定目标
    /// </summary>
    public Agent GetEnemysTarget()
    {
        return m_mosntersTarget;
    }

    public void SetPlayerBornPos(Vector3 p, Vector3 r)
    {
        m_LevelHero.SetPlayerBornPos(p, r);
    }

    public Agent CreateEnemy(int nEnemyID, Vector3 position, string bossType = "")
    {
        Agent a = null;
        // BOSS_1 and BOSS_3 spawn at double scale (Vector3.one * 2). Every other bossType,
        // including the default empty string, spawns at unit scale.
        if (string.Equals(bossType, "BOSS_1") || string.Equals(bossType, "BOSS_3"))
        {
            a = this.m_ActorObjectMgr.CreateMontserObject(nEnemyID, position, Vector3.forward, Vector3.one * 2f, useCache: false);
        }
        else
        {
            a = this.m_ActorObjectMgr.CreateMontserObject(nEnemyID, position, Vector3.forward, Vector3.one, useCache: false);
        }
        // The enemy goes under the level's enemy root when one exists; otherwise it stays where
        // the object manager placed it.
        GameObject enemyRoot = LevelSys.Instance.m_LevelBatchDataCenter.GetEnemyRoot();
        if (enemyRoot != null)
        {
            a.Transform.parent = enemyRoot.transform;
        }
        return a;
    }

    public Agent CreateEnemy(int nEnemyID, Vector3 position)
    {
        Agent a = this.m_ActorObjectMgr.CreateMontserObject(nEnemyID, position, Vector3.forward, Vector3.one, false, null);
        GameObject enemyRoot = LevelSys.Instance.m_LevelBatchDataCenter.GetEnemyRoot();
        if (enemyRoot != null)
        {
            a.Transform.parent = enemyRoot.transform;
        }
        return a;
    }

    /// <summary>
    /// Builds the monster from a RoleAttr that is passed in, rather than from an enemy ID.
    /// </summary>
    public Agent CreateEnemy(RoleAttr attr, Vector3 position)
    {
        Agent a = this.m_ActorObjectMgr.CreateMonsterObject(attr, position, Vector3.forward, Vector3.one, false, null);
        GameObject enemyRoot = LevelSys.Instance.m_LevelBatchDataCenter.GetEnemyRoot();
        if (enemyRoot != null)
        {
            a.Transform.parent = enemyRoot.transform;
        }
        return a;
    }

    public void InstallScene(int levelID)
    {
        // An unknown level returns before m_levelID changes; the ID is stored only once its config
        // is found.
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];
        if (levelAttr == null)
        {
            return;
        }
        this.m_levelID = levelID;
        string name = "LocalConfig/SubLevelData/" + levelAttr.levelDataName;
        DataEdit dataEdit = new DataEdit(0);
        LevelDataInfo levelDataInfo = dataEdit.Load<LevelDataInfo>(name);
        if (levelDataInfo == null)
        {
            return;
        }
    }

    public void GotoScene(int levelID)
    {
        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[levelID];
        if (levelAttr == null)
        {
            return;
        }
        this.m_levelID = levelID;
        // The level data file is found by the config's levelDataName under
        // LocalConfig/SubLevelData/.
        string name = "LocalConfig/SubLevelData/" + levelAttr.levelDataName;
        DataEdit dataEdit = new DataEdit(0);
        LevelDataInfo levelDataInfo = dataEdit.Load<LevelDataInfo>(name);
        if (levelDataInfo == null)
        {
            return;
        }
        string sceneName = levelDataInfo.SceneName;
        // The scene named in the level data is loaded; a missing data file returns before any load
        // starts.
        SceneMgr.Instance.LoadLevel(sceneName);
    }

    /// <summary>
    /// 做好关卡的初始化 包括放怪 和 待机点位置
    /// </summary>
    public void Enter()
    {
        // Both lists are emptied before the hero is added back, so after Enter the all-player list
        // holds exactly the hero. RemoveAllPlayer uninitializes the hero, and StartLevel
        // initializes it again.
        RemoveAllOtherPlayer();
        RemoveAllPlayer();
        this.m_listAllPlayer.Add(m_LevelHero);
        LevelActorMgr.Instance.RemoveAllActor();
        Debugger.Log("LevelSys:Enter");
        // Marks the level active before StartLevel, which uses the m_levelID stored by GotoScene
        // or InstallScene.
        SetActive(true);
        StartLevel(m_levelID);
    }

    /// <summary>
    /// 从游戏的动作场景退出
    /// </summary>
    public void Exit()
    {
        SetActive(false);
        Debugger.Log("LevelSys:Exit");
        // ClearLevel runs before the guide is stopped; the active flag is already false by then.
        ClearLevel();
        ClearGuide();
    }

    public Dictionary<int, int> GetAllEnemyItemDropIdx()
    {
        if (this.m_allEnemyItemDropIdx == null)
        {
            this.m_allEnemyItemDropIdx = new Dictionary<int, int>();
            // Both sources fill the same dictionary on the first call; later calls return the
            // cached result until it is reset.
            this.m_LevelBatchDataCenter.GetAllEnemyItemDropIdx(this.m_allEnemyItemDropIdx);
            this.m_LevelBatchMgr.GetAllEnemyItemDropIdx(this.m_allEnemyItemDropIdx);
        }
        return this.m_allEnemyItemDropIdx;
    }

    /// <summary>
    /// 每一轮创建完所有的怪物，等待现在的怪物消失
    /// </summary>
    public bool IsAllBatchOver()
    {
        // Returns false when there is no batch manager.
        return this.m_LevelBatchMgr != null && this.m_LevelBatchMgr.IsAllBatchOver();
    }

    public void Realive()
    {
        this.m_LevelHero.Realive();
    }

    public void ReadyOver()
    {
        // Unhooks the battle messages and stops the batch manager, leaving the hero, enemies and
        // play mode in place.
        this.UnRegisterEvent();
        this.m_LevelBatchMgr.Uninitialize();
    }

    public void AllEnemyDie()
    {
        this.m_LevelEnemyDieProcess.AllEnemyDie();
    }

    public void AllEnemyStand()
    {
        this.m_LevelEnemyDieProcess.AllEnemyStand();
    }

    /// <summary>
    /// 清空其他玩家的Agent
    /// </summary>
    public void RemoveAllOtherPlayer()
    {
        // Walks backwards and skips null entries; each player is uninitialized before the list is
        // cleared.
        for (int i = this.m_listOtherPlayer.Count - 1; i >= 0; i--)
        {
            if (this.m_listOtherPlayer[i] != null)
            {
                this.m_listOtherPlayer[i].Uninitialize();
            }
        }

        this.m_listOtherPlayer.Clear();
    }

    /// <summary>
    /// 清空所有玩家的Agent
    /// </summary>
    public void RemoveAllPlayer()
    {
        for (int i = this.m_listAllPlayer.Count - 1; i >= 0; i--)
        {
            if (this.m_listAllPlayer[i] != null)
            {
                this.m_listAllPlayer[i].Uninitialize();
            }
        }

        this.m_listAllPlayer.Clear();
    }

    public Agent GetHero()
    {
        return this.m_LevelHero.GetHero();
    }

    public bool IsAllEnemyDied()
    {
        // Neutral agents (TeamType.None) are skipped. With one neutral NPC and one friendly to the
        // hero alive, the result is true; a single non-friendly NPC makes it false.
        List<Agent> list = this.GetAllAliveNPC();
        for (int i = 0; i < list.Count; i++)
        {
            if (list[i].Team == TeamType.None)
            {
                continue;
            }

            if (!list[i].IsFriend(this.GetHero()))
            {
                return false;
            }
        }
        return true;
    }

    public List<Agent> GetAllAliveNPC()
    {
        return this.m_LevelEnemyDieProcess.GetAllAliveNPC();
    }

    public List<Agent> GetAllEnemysUnObj()
    {
        List<Agent> listEnemys = new List<Agent>();

        // Keeps every alive NPC whose AgentType is neither Objects nor Laser. The container's list
        // is fetched again on every access.
        for (int i = 0; i < m_LevelEnemyDieProcess.GetAllAliveNPC().Count; i++)
        {
            if (m_LevelEnemyDieProcess.GetAllAliveNPC()[i].AgentType != EAgentType.Objects
                && m_LevelEnemyDieProcess.GetAllAliveNPC()[i].AgentType != EAgentType.Laser)
            {
                listEnemys.Add(m_LevelEnemyDieProcess.GetAllAliveNPC()[i]);
            }
        }

        return listEnemys;
    }

    public void HideAllAliveEnemy()
    {
        this.m_LevelEnemyDieProcess.HideAllEnemy();
    }

    public void ShowAllAliveEnemy()
    {
        this.m_LevelEnemyDieProcess.ShowAllEnemy();
    }

    public Agent FindAliveActor(ulong id)
    {
        return LevelActorMgr.Instance.GetActor(id);
    }

    public int GetCurLevelID()
    {
        return this.m_levelID;
    }

    public LevelAttr GetCurLevelAttr()
    {
        return this.m_levelConfig;
    }

    public LevelType GetLevelType()
    {
        // Casts the config's levelType; this uses the m_levelConfig that StartLevel loaded.
        return (LevelType)GetCurLevelAttr().levelType;
    }

    public LevelBatchMgr GetLevelBatchMgr()
    {
        return this.m_LevelBatchMgr;
    }

    public LevelBatchDataCenter GetLevelBatchDataCenter()
    {
        return this.m_LevelBatchDataCenter;
    }

    public List<LevelHero> GetAllPlayers()
    {
        return this.m_listAllPlayer;
    }

    public void CheckSkillKilled(int num)
    {

    }

    private void StartLevel(int levelID)
    {
        this.m_levelID = levelID;
        // Resets the drop cache and the monster target so nothing carries over from the previous
        // level.
        this.m_allEnemyItemDropIdx = null;
        this.m_mosntersTarget = null;
        // A zero ID is only logged, and the config lookup still goes ahead.
        if (this.m_levelID == 0)
        {
            Debugger.Log("invalid level_id");
        }
        this.m_levelConfig = DataCenter.Instance.LevelAttrDB[this.m_levelID];

        // Each level gets a new switch manager, and ClearLevel disposes it.
        this.m_levelSwitchMgr = new LevelSwitchMgr();
        this.m_ActorObjectMgr.Initialize();
        // The order matters: the enemy container and batch data center receive the object manager,
        // and the batch manager receives the data center, so each is initialized after what it
        // depends on.
        this.m_LevelEnemyDieProcess.Initialize(this.m_levelID, this.m_ActorObjectMgr);
        this.m_LevelBatchDataCenter.Initialize(this.m_levelID, this.m_levelConfig, this.m_ActorObjectMgr, this.m_levelSwitchMgr);
        this.m_LevelBatchMgr.Initialize(this.m_LevelBatchDataCenter, this.m_levelConfig);

        // Instantiates the camera prefab at the origin with unit scale and names it CameraPlayer.
        GameObject cameraplayerfab = UnGfx.Load("Prefabs/Camera/cameraplayer") as GameObject;
        GameObject cameraplayer = GameObject.Instantiate(cameraplayerfab) as GameObject;
        cameraplayer.name = "CameraPlayer";
        cameraplayer.transform.localPosition = Vector3.zero;
        cameraplayer.transform.localScale = Vector3.one;

        // The hero is initialized from the batch data center and registered with LevelActorMgr
        // before the level objects are created.
        this.m_LevelHero.Initialize(this.m_LevelBatchDataCenter, 1, true);
        LevelActorMgr.Instance.AddActor(m_LevelHero.GetHero(), 0);

        this.m_LevelBatchDataCenter.CreateLevelObjects();

        // The play mode comes from the level type. A null mode is allowed here, in Update and in
        // ClearLevel.
        this.m_playMode = PlayModeFactory.Ins.CreatePlayMode((eLevelPlayMode)this.m_levelConfig.levelType);
        if (this.m_playMode != null)
        {
            this.m_playMode.Initialize();
        }

        // Stops any playing sound before starting the level music.
        this.OnStopBgMusic();
        this.OnBeginBgMusic();


        // Listeners are hooked last, after every system they call into exists; the guide then
        // starts.
        this.RegisterEvent();
        StartGuide();
    }

    private void ClearLevel()
    {
        // Stops all sound and sets volume back to 1 so the next scene starts at full volume.
        SoundMgr.Instance.Stop();
        SoundMgr.Instance.SetVolume(1.0f);

        this.UnRegisterEvent();

        this.isCutScene = false;

        if (this.m_playMode != null)
        {
            this.m_playMode.UnInitialize();
            this.m_playMode = null;
        }
        // Sets the UI camera back to a SolidColor clear when a main UI camera exists.
        if (null != UICamera.mainCamera)
        {
            UICamera.mainCamera.clearFlags = CameraClearFlags.SolidColor;
        }

        // Teardown runs in roughly the reverse order of StartLevel: hero, enemy container, data
        // center, batch manager, then object manager.
        this.m_LevelHero.Uninitialize();

        this.m_LevelEnemyDieProcess.Uninitialize();

        this.m_LevelBatchDataCenter.Uninitialize();
        this.m_LevelBatchMgr.Uninitialize();

        this.m_ActorObjectMgr.Uninitialize();

        this.RemoveAllPlayer();
        this.RemoveAllOtherPlayer();

        LevelActorMgr.Instance.RemoveAllActor();

        GunMgr.Instance.UnInitEquipGun();
        m_levelSwitchMgr.Dispose();
        // Drops the drop cache so a later query rebuilds it for the next level.
        this.m_allEnemyItemDropIdx = null;
    }

    public void Update()
    {
        if (this.m_playMode != null)
        {
            this.m_playMode.UpdateComponents();
        }
    }

    private void RegisterEvent()
    {
        // Each message hooked here has a matching RemoveListener in UnRegisterEvent with the same
        // name and type arguments; keep the two lists in step when adding messages.
        Messenger.AddListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.AddListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRelive);

        Messenger.AddListener("MSG_BATTLEUI_INITED", OnBattleUIInit);
        Messenger.AddListener("MSG_CUTSCENE_BEGIN", OnCutSceneBegin);
        Messenger.AddListener("MSG_CUTSCENE_END", OnCutSceneEnd);
        Messenger.AddListener<bool>("MSG_BATTLE_MUSIC_CONTROL", ControlBgMusic);
        Messenger.AddListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);

        // The weapon push manager starts with the level ID here, and UnRegisterEvent calls its
        // Exit.
        WeaponPushMgr.Instance.init(m_levelID);
    }

    private void UnRegisterEvent()
    {
        Messenger.RemoveListener<Agent, AgentActionDeath>("MSG_PLAYER_DEATH", onMSG_PLAYER_DEATH);
        Messenger.RemoveListener<Agent>("MSG_PLAYER_REALIVE", OnPlayerRelive);

        Messenger.RemoveListener("MSG_BATTLEUI_INITED", OnBattleUIInit);
        Messenger.RemoveListener("MSG_CUTSCENE_BEGIN", OnCutSceneBegin);
        Messenger.RemoveListener("MSG_CUTSCENE_END", OnCutSceneEnd);
        Messenger.RemoveListener<bool>("MSG_BATTLE_MUSIC_CONTROL", ControlBgMusic);
        Messenger.RemoveListener<LevelType, int>("MSG_BATTLE_VICTORY", onMSG_BATTLE_VICTORY);

        WeaponPushMgr.Instance.Exit();
    }

    private void onMSG_BATTLE_VICTORY(LevelType type, int curLevelID)
    {
        // A victory message clears the remaining enemy batches.
        m_LevelBatchMgr.ClearBatch();
    }
    private void ControlBgMusic(bool isOn)
    {
        // true restarts the level music and false stops it.
        if (isOn)
        {
            OnBeginBgMusic();
        }
        else
        {
            OnStopBgMusic();
        }
    }

    /// <summary>
    /// A cutscene stops the music when it begins and restarts it when it ends.
    /// </summary>
    private void OnCutSceneBegin()
    {
        OnStopBgMusic();
    }
    private void OnCutSceneEnd()
    {
        OnBeginBgMusic();
    }
    private void OnStopBgMusic()
    {
        // 停止关卡背景声音
        SoundMgr.Instance.Stop();
    }
    private void OnBeginBgMusic()
    {
        if (this.GetLevelType() == LevelType.Level_Normal_Type)
        {
        }
    }

    private void OnPlayerRelive(Agent player)
    {

    }

    private void onMSG_PLAYER_DEATH(Agent player, AgentActionDeath info)
    {

    }

    private double ConvertDateTime2Int(DateTime time)
    {
        double intResult = 0;
        // The epoch 1970-01-01 is converted to local time, so the result is the seconds between
        // that local instant and time. In UTC+8 the epoch becomes 08:00 on that day, and 09:00
        // local on that day gives 3600.
        DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1));

        intResult = (time - startTime).TotalSeconds;
        return intResult;
    }

    public void OnReceiveSkill()
    {

    }

    public void ReceiveHitSkill()
    {

    }

    public void Debug()
    {
        if (this.m_LevelBatchMgr != null)
        {
            this.m_LevelBatchMgr.Debug();
        }
    }

    public void SetActive(bool value)
    {
        m_isActive = value;
    }

    public bool IsActive()
    {
        return m_isActive;
    }

    public Agent GetCurOwner()
    {
        // Order of priority: the monster target, then an explicitly set owner, then the hero.
        if (GetEnemysTarget() != null)
        {
            return GetEnemysTarget();
        }

        if (m_curOwner == null)
            return GetHero();
        return m_curOwner;
    }

    public void SetCurOwner(Agent owner)
    {
        m_curOwner = owner;
    }

    public void OnBattleUIInit()
    {
        // While a cutscene runs, the battle UI message does not initialize the switch manager;
        // ReInit initializes it unconditionally.
        if (!isCutScene)
        {
            m_levelSwitchMgr.Initilize();
        }
    }

    public void ReInit()
    {
        m_levelSwitchMgr.Initilize();
    }

    public void ClearGuide()
    {
        GuideMgr.Instance.Exit();
    }

    public void StartGuide()
    {
        // The guide starts only when account record 1 has guide set to 1 and the level has a
        // non-zero guideIndex. Its key is "guide_" plus the level ID, for example "guide_12".
        AccountInfo info = DataCenter.Instance.AccountInfoDB[1];
        if (info.guide == 1 && m_levelConfig.guideIndex != 0)
        {
            GuideMgr.Instance.start(m_levelConfig.guideIndex, "guide_" + m_levelID);
        }
    }

    /// <summary>
    /// Walks up from the hit transform through its parents and returns the first alive NPC whose
    /// Transform matches. A hit on a child node of an agent therefore returns that agent; no match
    /// returns null.
    /// </summary>
    public Agent FindHitAgent(Transform node)
    {
        List<Agent> list = GetAllAliveNPC();
        while (node != null)
        {
            for (int i = 0; i < list.Count; i++)
            {
                if (list[i].Transform == node)
                {
                    return list[i];
                }
            }
            node = node.parent;
        }
        return null;
    }

    public bool IsPVP()
    {
        return GetLevelType() == LevelType.Level_PVP_Type;
    }

    public int[] GetLockGunArray()
    {
        // Five slots, one per gun type. Slot 0 is never written and stays 0, and all slots stay 0
        // when there is no config or mode rule.
        int[] m_lockGun = new int[5];

        if (null != m_levelConfig)
        {
            ModeRule modeRule = DataCenter.Instance.ModeRuleDB[m_levelConfig.levelType];

            if (modeRule != null)
            {
                m_lockGun[1] = modeRule.lockRegula;
                m_lockGun[2] = modeRule.lockGravity;
                m_lockGun[3] = modeRule.lockExperiment;
                m_lockGun[4] = modeRule.lockSnipe;
            }
        }
        return m_lockGun;
    }

    public bool CanUseCure()
    {
        if (null != m_levelConfig)
        {
            ModeRule modeRule = DataCenter.Instance.ModeRuleDB[m_levelConfig.levelType];
            // Healing is allowed when the mode's lockCure is 0, and always allowed when no level
            // config is loaded.
            return modeRule.lockCure == 0;
        }
        return true;
    }

    public bool CanUseGrenades()
    {
        if (null != m_levelConfig)
        {
            ModeRule modeRule = DataCenter.Instance.ModeRuleDB[m_levelConfig.levelType];
            // Grenades follow the same rule, keyed on lockGrenades.
            return modeRule.lockGrenades == 0;
        }

        return true;
    }

    public float GetBonus(bool isOwnWin, ObscuredInt KillCount)
    {
        ObscuredFloat weight = 1;
        ObscuredFloat res = isOwnWin ? 2 : 1;
        // Kills × weight 1 × 2 for a win or 1 for a loss. For example, 7 kills give 14 on a win
        // and 7 on a loss.
        return ((int)KillCount) * weight * res;
    }
}
