/*
 * Builds and tears down the runtime objects of one level from a level data file. Initialize stores
 * the object manager, the switch manager and the config, creates a root object with child roots
 * for flock triggers, scene actors and switches, and loads the level data. CreateLevelObjects then
 * preloads from that data, spawns blocks, switches and scene enemies, and starts the
 * LevelBatchMgr. CreatePlayer spawns the player at the first birth point and equips guns, which
 * stay in dataList until Uninitialize clears them. Uninitialize drops the data and destroys the
 * objects spawned under the flock and scene-actor roots.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using LuaInterface;

public class LevelBatchDataCenter
{
    /// <summary>
    /// Top-level root created in Initialize; the three roots below are created as its children.
    /// </summary>
    private GameObject m_Root;
    /// <summary>
    /// Parent for batch trigger objects and the default parent in CreateEnemy; CleanAllObject
    /// destroys two levels of its children but keeps the root itself.
    /// </summary>
    private GameObject m_SceneFlocksRoot;
    /// <summary>
    /// Parent for scene blocks and scene enemies, returned by GetEnemyRoot; CleanAllObject destroys
    /// it and sets it to null, so only the next Initialize creates it again.
    /// </summary>
    private GameObject m_SceneConnaturalRoot;
    /// <summary>
    /// Parent for switch objects, which are created inactive.
    /// </summary>
    private GameObject m_SceneSwitchRoot;
    

    /// <summary>
    /// Loaded level data. It is null before Initialize, after Uninitialize, when levelID is 0 and
    /// when loading fails; most creation methods read it.
    /// </summary>
    private LevelDataInfo m_DataInfo = null;
    private LevelObjectMgr m_ActorObjectMgr = null;
    private LevelSwitchMgr m_levelSwitchMgr = null;

    private LevelAttr levelAttr = null;


    /// <summary>
    /// Set by CreateLevelDataWithFile and reset to false by Initialize and Uninitialize.
    /// </summary>
    private bool levelDataInfoInited = false;

    public LevelBatchDataCenter()
    {
        
    }

    /// <summary>
    /// The managers and config are stored before the levelID check, so they are available even for
    /// level 0, which creates no roots and loads no data. A failed load only logs a warning and
    /// leaves m_DataInfo null.
    /// </summary>
    public void Initialize(int levelID, LevelAttr config, LevelObjectMgr actorObjectMgr ,LevelSwitchMgr levelSwitchMgr)
    {
        levelDataInfoInited = false;

        m_ActorObjectMgr = actorObjectMgr;
        m_levelSwitchMgr = levelSwitchMgr;
        levelAttr = config;
        if (levelID == 0) return;

        m_Root = m_ActorObjectMgr.CreateRoot("LevelObjectMgr", null);
        m_SceneFlocksRoot = m_ActorObjectMgr.CreateRoot("SceneFlocksRoot", m_Root);
        m_SceneConnaturalRoot = m_ActorObjectMgr.CreateRoot("ConnaturalActorRoot", m_Root);
        m_SceneSwitchRoot = m_ActorObjectMgr.CreateRoot("m_SceneSwitchRoot", m_Root);
        if (!levelDataInfoInited)
        {
            m_DataInfo = CreateLevelObjectWithFile(config.levelDataName);
        }

   

        if (m_DataInfo == null)
        {
            Debugger.LogWarning("invalid level data info : " + config.levelDataName);
            return;
        }
    }

    #region Getters
    public GameObject GetEnemyRoot()
    {
        return m_SceneConnaturalRoot;
    }
    public LevelAttr GetLevelAttr()
    {
        return levelAttr;
    }
    #endregion

    #region Level Object Mgr

    /// <summary>
    /// Needs m_DataInfo loaded with at least one birth entry. The steps run in this order: preload
    /// setup, scene blocks, switches, scene enemies, the broadcast carrying the whole data, enemy
    /// preload, and finally the batch manager start, which registers the batch timer.
    /// </summary>
    public void CreateLevelObjects()
    {
        m_ActorObjectMgr.PreloadInit(m_DataInfo);

        CreateSceneBlocksObjects();
        CreateSceneSwitchsObjects();
        CreateConnaturalActor();

        // 预载当前波
        Messenger.Broadcast("MSG_LEVEL_SINGLE_ALL_ENEMY_KNOWED", m_DataInfo);


        // The preload point lies 100 units behind the first birth point on z: a birth point at
        // (10, 0, 50) gives (10, 0, -50).
        Vector3 birthPos = new Vector3(m_DataInfo.birth[0].Position.x, m_DataInfo.birth[0].Position.y, m_DataInfo.birth[0].Position.z - 100.0f);
        m_ActorObjectMgr.PreloadEnemys(birthPos, false);
        


        LevelSys levelSys = LevelSys.Instance;
        LevelBatchMgr levelBatchMgr = levelSys.GetLevelBatchMgr();
        levelBatchMgr.Start();
    }

    /// <summary>
    /// The gun list is cleared and the data dropped, the manager's preload state is undone, and
    /// then the spawned objects are destroyed. The manager and config references are kept.
    /// </summary>
    public void Uninitialize()
    {
        ResetHeroGuns();
        m_DataInfo = null;
        levelDataInfoInited = false;
        if (m_ActorObjectMgr != null)
        {
            m_ActorObjectMgr.PreloadUnInit();

        }

        CleanAllObject();
    }

    #endregion //Level Object Mgr
    public LevelDataInfo GetDataInfo()
    {
        return m_DataInfo;
    }

    #region Player Mgr

    /// <summary>
    /// Heroes come from CreateHero, and other players from CreatePlayer with 0 as its first
    /// argument; the method returns null if creation fails. The result is used as an AgentHuman: it
    /// is marked as owner, given the guns chosen by SetHeroGuns, and parented under the scene
    /// object named Agent when that object exists.
    /// </summary>
    public Agent CreatePlayer(int roleID,PlayerDataComp playerData, bool isHero = true)
    {
        Agent member = null;
        if (isHero)
        {
            member = m_ActorObjectMgr.CreateHero(roleID, null);
        }
        else
        {
            member = m_ActorObjectMgr.CreatePlayer(0, roleID, null);
        }
        
        if (member == null)
            return member;

        AgentHuman humanPlayer = member as AgentHuman;
        humanPlayer.IsOwner = true;
        SetHeroGuns(humanPlayer);

        GameObject agentRoot = GameObject.Find("Agent");
        if (agentRoot != null)
            member.Transform.parent = agentRoot.transform;

        // 设置出生地点
        if (m_DataInfo != null && m_DataInfo.birth.Length > 0)
        {
            // Only the first birth entry's position, rotation and scale are used.
            Utility_GameObject.SetObjectPosion(member.gameObject, m_DataInfo.birth[0].Position, m_DataInfo.birth[0].Rotate, m_DataInfo.birth[0].Scale);
        }
        else
        {
            // With no data or no birth entries, the player gets zero local position and rotation
            // under the parent chosen above.
            member.Transform.localPosition = Vector3.zero;
            member.Transform.localEulerAngles = Vector3.zero;
        }

        // Activate is sent only after the player has been positioned.
        member.GameObject.SendMessage("Activate");

        return member;
    }

    // 获取用户枪械
    public int[] GetLockGunArray()
    {
        // Index 0 is never set and stays 0. Indices 1 to 4 come from the mode rule for this level
        // type, and all of them stay 0 when the rule is null.
        int[] lockGunArr = new int[5];
        ModeRule modeRule = DataCenter.Instance.ModeRuleDB[levelAttr.levelType];
        if (modeRule != null)
        {
            lockGunArr[1] = modeRule.lockRegula;
            lockGunArr[2] = modeRule.lockGravity;
            lockGunArr[3] = modeRule.lockExperiment;
            lockGunArr[4] = modeRule.lockSnipe;
        }
        return lockGunArr;
    }

    /// <summary>
    /// Fills dataList and adds each gun to the player's weapon component. It then chooses the
    /// current weapon from the weapon type saved after the last battle.
    /// </summary>
    private void SetHeroGuns(AgentHuman humanPlayer)
    {
        int[] gunLimits = this.GetLockGunArray();

        // Level type 9 gets one random gun instead of the equipped ones, and that gun is also
        // stored as the blackboard's temporary gun.
        if (levelAttr.levelType == 9)
        {
            dataList = new List<GunData>();
            GunData normalGun = new GunData();

            int gunid = MasterActorMgr.Instance.GetRandomGunID(0);
            // The id is split into decimal fields: 12345 passes 12, 1, 3 and 45 to Init.
            normalGun.Init(gunid / 1000, 1, (gunid % 1000) / 100, (gunid % 1000) % 100);
            dataList.Add(normalGun);
            humanPlayer.BlackBoard.TempGunData = normalGun;
        }
        else
        {
            //获取打开关卡时，装备列表中枪
            dataList = GunMgr.Instance.GetEquipGunByLimit(gunLimits);

            // Sorts by ascending weaponType, so dataList[0] holds the lowest type and serves as
            // the fallback choice below.
            dataList.Sort(delegate(GunData x, GunData y)
            {
                return x.WeaponConfig.weaponType.CompareTo(y.WeaponConfig.weaponType);
            });
        }

        // 开始战斗时,将装备的枪添加给玩家
        for (int i=0; i<dataList.Count; i++)
        {
            humanPlayer.WeaponComponent.AddWeapon(dataList[i]);
        }

        // 通过上次使用的枪类型获取该类型中的当前武器
        StorageModel sm = LocalStorageMgr.Instance.GetLocalData<StorageModel>(GoodsFactory.Types.TFire_LastBattleUseGun);
        // When nothing is saved yet, the first gun's type is stored for next time and no current
        // weapon is set here. With an empty list nothing is saved.
        if (String.IsNullOrEmpty(sm.SaveValue))
        {
            // 默认情况
            if (dataList.Count > 0)
            {
                sm.SaveValue = dataList[0].WeaponConfig.weaponType.ToString();
                sm.Save();
            }
        }
        else
        {
            // Picks the first gun of the saved type. If the loop reaches the last gun without a
            // match, the first gun in the list is used; an empty list selects nothing.
            int weaponType = int.Parse((string)sm.SaveValue);

            // 判断当前用户的装备栏中是否有该类型的枪
            for (int i = 0; i < dataList.Count; i++)
            {
                if (dataList[i].WeaponConfig.weaponType == weaponType)
                {
                    humanPlayer.WeaponComponent.SetCurrentWeapon(dataList[i].WeaponConfig.id);
                    break;
                }
                else if (i == dataList.Count - 1)
                {
                    // 不存在则直接拿第一把装备上去
                    humanPlayer.WeaponComponent.SetCurrentWeapon(dataList[0].WeaponConfig.id);
                }
            }
        }
    }

    /// <summary>
    /// Guns given to the player by SetHeroGuns; ResetHeroGuns empties this list during
    /// Uninitialize.
    /// </summary>
    private List<GunData> dataList = null;
    private void ResetHeroGuns()
    {
        if (dataList != null)
            dataList.Clear();
    }
    #endregion //Player Mgr

    #region RightBoard Objects

    /// <summary>
    /// The parent defaults to m_SceneFlocksRoot. Ids that pass IsEnemy are created as monsters and
    /// returned; other ids go through CreateEnemyByPos, and for them the method returns null.
    /// </summary>
    public Agent CreateEnemy(int RoleID, Vector3 Position, Vector3 Rotate, Vector3 Scale, Transform parent = null)
    {
        Agent member = null;
        if (parent == null)
        {
            parent = m_SceneFlocksRoot.transform;
        }

        if (Utility_GameObject.IsEnemy(RoleID))
        {
            member = m_ActorObjectMgr.CreateMontserObject(RoleID, Position, Rotate, Scale, parent != null, null);
        }
        else
        {
            m_ActorObjectMgr.CreateEnemyByPos(RoleID, Position, Rotate, Scale);
        }

        return member;
    }


    /// <summary>
    /// Appends enemy data to one flock of the loaded data without spawning anything. Nothing
    /// happens when the data, the flock or its enemy list is null.
    /// </summary>
    public void AddEnemy(int flockIndex, int RoleID, Vector3 Position, Vector3 Rotate, Vector3 Scale, float patrolRadius)
    {
        if (m_DataInfo != null && m_DataInfo.Flock[flockIndex] != null && m_DataInfo.Flock[flockIndex].Enemy != null)
        {
            LevelEnemy enemyAttr = new LevelEnemy();
            enemyAttr.RoleID = RoleID;
            enemyAttr.normalAttr.Set(Position, Rotate, Scale);
            enemyAttr.patrolRadius = patrolRadius;
            m_DataInfo.Flock[flockIndex].AddEnemy(enemyAttr);
        }
    }
    #endregion//RightBoard Objects

    #region Create Game Objects

    /// <summary>
    /// Registers a new switch in the loaded data, so m_DataInfo must be set, and spawns its object
    /// right away. The position is passed through AdjustPosition before it is stored and used.
    /// </summary>
    public GameObject AddSceneSwitch(int roleID, int startID, int endID, Vector3 switchPos, Vector3 switchRotate, Vector3 switchScale)
    {
        LevelSceneSwitch sceneSwitch = this.m_DataInfo.AddSceneSwitch();
        sceneSwitch.RoleID = roleID;
        sceneSwitch.switchID = startID;
        sceneSwitch.switchEndID = endID;

        switchPos = Utility_GameObject.AdjustPosition(switchPos);
        sceneSwitch.normalAttr.Set(switchPos, switchRotate, switchScale);

        return m_ActorObjectMgr.CreateSceneSwitchObject(sceneSwitch).gameObject;
    }

    /// <summary>
    /// 根据当前关卡配置的数据创建场景怪
    /// </summary>
    public void CreateConnaturalActor()
    {
        CreateSceneEnemyObjects();
    }

    /// <summary>
    /// 创建波次功能触发器
    /// </summary>
    public void CreateBatchTriggerObject(LevelTrigger triggerInfo, int nFlockID, int nGroupID, int nTriggerCount)
    {
        // Trigger objects are placed under m_SceneFlocksRoot, so CleanAllObject removes them.
        GameObject triggerObj = m_ActorObjectMgr.CreateBatchTriggerObject(triggerInfo.normalAttr.Position, triggerInfo.normalAttr.Rotate, triggerInfo.normalAttr.Scale, nFlockID, nGroupID, nTriggerCount);
        triggerObj.transform.parent = m_SceneFlocksRoot.transform;

        LevelEnemyFlockTrigger trigger = triggerObj.GetComponent<LevelEnemyFlockTrigger>();
        // Script-controlled triggers broadcast MSG_LEVEL_TRIGGER_DONE_SCRIPT instead of
        // MSG_LEVEL_TRIGGER_DONE, so LevelBatchMgr does not spawn their flock when the hero
        // touches them.
        trigger.controledByScript = triggerInfo.Birth == TriggerBirth.CONTROL_BY_SCRIPTS ? true : false;
    }

    /// <summary>
    /// 获取一般道具掉落配置idx
    /// </summary>
    private int GeneralItemDropIdx(int enemyIndex)
    {
        // Drop ids are offset by 99000000: enemy index 3 gives 99000003.
        return 99000000 + enemyIndex;
    }

    /// <summary>
    /// Maps each scene enemy's drop id to its role id. Existing keys are overwritten, and nothing
    /// is added when no data is loaded.
    /// </summary>
    public void GetAllEnemyItemDropIdx(Dictionary<int, int> container)
    {
        int enemy_drop_config_idx = 0;
        int enemy_role_id = 0;

        if (this.m_DataInfo != null)
        {
            int nCount = this.m_DataInfo.SceneEnemyCount;

            for (int i = 0; i < nCount; i++)
            {
                enemy_role_id = this.m_DataInfo.SceneEnemys[i].RoleID;
                enemy_drop_config_idx = GeneralItemDropIdx(i);

                container[enemy_drop_config_idx] = enemy_role_id;
            }
        }
    }

    #endregion  //Create Game Objects

    #region privates

    /// <summary>
    /// Scene blocks are placed under m_SceneConnaturalRoot and shown right away. The method returns
    /// true in every case.
    /// </summary>
    private bool CreateSceneBlocksObjects()
    {
        if (m_DataInfo != null && m_DataInfo.SceneBlocks != null && m_DataInfo.SceneBlocksCount > 0)
        {
            GameObject blockObj = null;
            int nBlockCount = m_DataInfo.SceneBlocksCount;
            for (int i = 0; i < nBlockCount; i++)
            {
                blockObj = m_ActorObjectMgr.CreateSceneBlockObject(m_DataInfo.SceneBlocks[i]);
                if (blockObj != null)
                {
                    blockObj.transform.parent = m_SceneConnaturalRoot.transform;
                    blockObj.SetActive(true);
                }
            }
        }              return true;
    }

    /// <summary>
    /// Switches are created hidden and registered with the switch manager by role id, and
    /// SetNotifySwitch runs once after all of them are added. The method returns true in every
    /// case.
    /// </summary>
    private bool CreateSceneSwitchsObjects()
    {
        if (m_DataInfo != null && m_DataInfo.SceneSwitchs != null && m_DataInfo.SceneSwitchs.Length > 0)
        {
            BaseSwitch switchObj = null;
            int count = m_DataInfo.SceneSwitchsCount;
            for (int i = 0; i < count; i++)
            {
                switchObj = m_ActorObjectMgr.CreateSceneSwitchObject(m_DataInfo.SceneSwitchs[i]);
                if (switchObj != null)
                {
                    switchObj.transform.parent = m_SceneSwitchRoot.transform;
                    switchObj.gameObject.SetActive(false);
                    // 添加到管理者那里去
                    m_levelSwitchMgr.AddLevelSwitch(m_DataInfo.SceneSwitchs[i].RoleID, switchObj);
                }
            }

            m_levelSwitchMgr.SetNotifySwitch();
        }
        return true;
    }

    /// <summary>
    /// 创建场景怪实例
    /// </summary>
    private bool CreateSceneEnemyObjects()
    {
        // Requires the scene-actor root, so nothing spawns when Initialize ran with levelID 0.
        // Only non-null results from CreateEnemy are activated.
        if (m_DataInfo != null && m_DataInfo.SceneEnemys != null && m_SceneConnaturalRoot != null)
        {
            Agent member = null;
            int count = m_DataInfo.SceneEnemyCount;
            for (int i = 0; i < count; i++)
            {
                member = CreateEnemy(m_DataInfo.SceneEnemys[i].RoleID,
                    m_DataInfo.SceneEnemys[i].normalAttr.Position,
                    m_DataInfo.SceneEnemys[i].normalAttr.Rotate,
                    m_DataInfo.SceneEnemys[i].normalAttr.Scale,
                    m_SceneConnaturalRoot.transform);

                if (member != null)
                {
                    member.GameObject.SetActive(true);
                }
            }

            if (count == 0)
            {
                Debugger.Log("当前关卡没有,配置出兵!!");
            }
        }

        return true;
    }

    #endregion //privates

    #region HideSelf

    /// <summary>
    /// The flock root loses its children and grandchildren but is kept. The scene-actor root is
    /// emptied, destroyed and set to null. Nothing happens without an object manager.
    /// </summary>
    private void CleanAllObject()
    {

        if (m_ActorObjectMgr != null)
        {
            if (m_SceneFlocksRoot != null)
                CleanObjectChildren(m_SceneFlocksRoot, 2);
            if (m_SceneConnaturalRoot != null)
            {
                CleanObjectChildren(m_SceneConnaturalRoot);
                m_ActorObjectMgr.DestoryObject(m_SceneConnaturalRoot);
                m_SceneConnaturalRoot = null;
            }
        }
    }

    /// <summary>
    /// 清除所有子物体
    /// </summary>
    private void CleanObjectChildren(GameObject Parents, int depth = 1)
    {
        // Depth counts the levels destroyed. With 1, only direct children are destroyed; with 2,
        // each child's own children are destroyed first, then the child.
        if (Parents != null && depth > 0)
        {
            GameObject childObj = null;

            int count = Parents.transform.childCount;

            for(int i=0;i<count;i++){
                childObj = Parents.transform.GetChild(i).gameObject;
                CleanObjectChildren(childObj, depth - 1);
            
                m_ActorObjectMgr.DestoryObject(childObj);
            }
        }
    }

    #endregion  //HideSelf

    #region StaticMethod

    /// <summary>
    /// Loads from LocalConfig/SubLevelData/ followed by FilePath through DataEdit; for example,
    /// level1 gives LocalConfig/SubLevelData/level1.
    /// </summary>
    public static LevelDataInfo CreateLevelObjectWithFile(string FilePath)
    {
        string filename = "LocalConfig" + "/" + "SubLevelData" + "/" + FilePath;
        DataEdit de = new DataEdit(0);

        return de.Load<LevelDataInfo>(filename);
    }
    #endregion



    /// <summary>
    /// Replaces the loaded data with data from another file and rebuilds the batch manager around
    /// it. The old batches and the listener are removed first, then batches are built from the new
    /// data using the level config of the current level id. Roots and already spawned objects are
    /// left unchanged.
    /// </summary>
    public LevelDataInfo CreateLevelDataWithFile(string FilePath)
    {        
        this.m_DataInfo = CreateLevelObjectWithFile(FilePath);
        this.levelDataInfoInited = true;
        LevelSys lvs = LevelSys.Instance;

        LevelBatchMgr batchMgr = lvs.GetLevelBatchMgr();
        batchMgr.Uninitialize();

        LevelAttr levelAttr = DataCenter.Instance.LevelAttrDB[lvs.GetCurLevelID()];
        batchMgr.Initialize(this,levelAttr);
        return m_DataInfo;
    }
}
