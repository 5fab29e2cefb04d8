/*
 * Builds and tears down a level's runtime objects (hero, enemies, scene blocks, level switches and
 * invisible box triggers) and defines the serializable level-design records they are built from.
 * ActorFactory makes the actors and scene blocks, so Initialize must run before those create
 * calls. Enemies come from a PoolManager pool named "Agent" when it holds a template for the role
 * ID; otherwise they are built directly by the factory. Pool sizes come from the shared
 * m_dicDataFinally table, which PreloadInit fills from the level's flocks and AddPreloadInfo can
 * raise, after which PreloadEnemys or AddExtPreloadInfo builds the pool. Each enemy created is
 * added to GameZone, added to LevelActorMgr unless server controlled, and announced with
 * MSG_ENEMY_BORN; DestroyEnemy undoes this.
 */
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using PathologicalGames;
using System.Timers;
using LuaInterface;

public class LevelObjectMgr
{
    /// <summary>
    /// Name of the enemy SpawnPool registered in PoolManager.Pools; PreloadUnInit destroys the pool
    /// by its poolName, so every create and destroy cycle reuses this name.
    /// </summary>
    private const string POOL_ENEMY = "Agent";
    /// <summary>
    /// Assigned only by Instance on first access and never reset, so the same manager and its
    /// preload table live across levels, which is why Initialize and Uninitialize clear the table.
    /// </summary>
    private static LevelObjectMgr s_instance = null;
    /// <summary>
    /// Taken from ActorFactory.Instance in Initialize and nulled in Uninitialize; CreatePlayer,
    /// CreateEnemyDirect and CreateSceneBlockObject use it without a check, while DestoryObject and
    /// PreShowEnemy skip their work when it is null.
    /// </summary>
    private ActorFactory m_ActorFactory;
    /// <summary>
    /// Null until PreloadEnemys or AddExtPreloadInfo creates it, and null again after
    /// PreloadUnInit; the create and destroy paths check it, so without preloading every enemy is
    /// built directly through the factory.
    /// </summary>
    private SpawnPool m_enemyPool = null;
    /// <summary>
    /// Maps enemy role ID to the number of instances to preload; counts only grow, because
    /// PreloadInit and AddPreloadInfo both keep the larger of the stored and new value, until
    /// Initialize or Uninitialize clears the table.
    /// </summary>
    Dictionary<int, int> m_dicDataFinally = new Dictionary<int, int>();

    #region singleton
    /// <summary>
    /// Private so that Instance is the only way to obtain the manager.
    /// </summary>
    private LevelObjectMgr() { }
    static LevelObjectMgr() { }
    public static LevelObjectMgr Instance
    {
        get
        {
            if (null == s_instance) s_instance = new LevelObjectMgr();
            return s_instance;
        }
    }
    #endregion

    /// <summary>
    /// Must run before any factory-based create call, because the factory reference is read here;
    /// clearing the table lets PreloadInit for a new level start from empty counts.
    /// </summary>
    public void Initialize()
    {
        m_ActorFactory = ActorFactory.Instance;
        m_dicDataFinally.Clear();
    }

    /// <summary>
    /// Drops the factory, clears the preload table, and despawns and destroys the enemy pool;
    /// afterwards DestoryObject does nothing, and the creation methods need Initialize again.
    /// </summary>
    public void Uninitialize()
    {
        m_ActorFactory = null;
        m_dicDataFinally.Clear();
        PreloadUnInit();
    }

    //create a gameobject as root
    public GameObject CreateRoot(string strName, GameObject parent)
    {
        // The explicit reset gives zero position and rotation and unit scale; parenting afterwards
        // through transform.parent keeps that world placement, so the root sits at the world
        // origin under its parent.
        GameObject pObject = new GameObject();
        if (pObject)
        {
            Utility_GameObject.SetObjectPosion(pObject, Vector3.zero, Vector3.zero, Vector3.one);
            if (null != parent)
                pObject.transform.parent = parent.transform;
            pObject.SetActive(true);
            pObject.name = strName;
        }
        return pObject;
    }

    #region player
    /// <summary>
    /// Builds the local hero with GUID 0 and returns CreatePlayer's result unchanged: null when the
    /// model or its Agent component is missing.
    /// </summary>
    public Agent CreateHero(int roleConfigID, AgentBlackBoard playerData)
    {
        Agent pObject = CreatePlayer(0, roleConfigID, playerData);
        if (null != pObject)
        {
            return pObject;
        }
        else
        {
            return null;
        }
    }

    private void AddSharedComponets(Agent player, GameObject go)
    {
       
    }

    /// <summary>
    /// Derives player stats from the role config, the character level, talent levels and equipment.
    /// Example: heroHp 500, hpExtra 20, level 5 and 30 equipment HP give 500 + 4 × 20 + 30 = 610
    /// for both Health and MaxHealth, so the hero starts at full health; at level 1 the per-level
    /// term is zero.
    /// </summary>
    public Agent CreatePlayer(ulong guid, int roleConfigID, AgentBlackBoard playerData)
    {
        RoleAttr gameRoleAttr = null;
        gameRoleAttr = RoleAttr.Create(roleConfigID, true);
        // The model comes from the player attributes' heroModel; if no object is made, or it has
        // no Agent, the method returns null before any stats are written.
        GameObject GO = m_ActorFactory.CreatePlayer(gameRoleAttr.PAttr.heroModel, string.Empty);
        Agent pObject = null;
        if (null != GO)
        {
            GO.SetActive(true);
            pObject = GO.GetComponent<Agent>();
            AddSharedComponets(pObject, GO);
        }
        if (null == pObject)
        {
            return null;
        }
        pObject.BlackBoard.ModelData = gameRoleAttr;
        
        int charLevel = ExpLevelMgr.Instance.GetLevel();
        // Maps each of the role's talent IDs to its current level; a talent listed twice just
        // overwrites its own entry, and the map becomes the blackboard's talent bonus data.
        Dictionary<int, int> talentPackage = new Dictionary<int, int>();
        for (int i = 0; i < gameRoleAttr.talents.Count; i++)
        {
            int iResetlevel = (int)RoleTalentMgr.Instance.GetTalentLevel(gameRoleAttr.PAttr.id, gameRoleAttr.talents[i]).level;
            talentPackage[gameRoleAttr.talents[i]] = iResetlevel;
        }
        pObject.BlackBoard.TalentAddenData = RoleAttr.CreateTalentAddenData(talentPackage);
        // The same equipment speed bonus is added to both the walk and run caps, so the gap
        // between them stays as configured.
        pObject.BlackBoard.BaseSetup.MaxWalkSpeed = gameRoleAttr.PAttr.walkSpeed + EquipDataMgr.Instance.GetEquipPropertySpeed();
        pObject.BlackBoard.BaseSetup.MaxRunSpeed = gameRoleAttr.PAttr.runSpeed + EquipDataMgr.Instance.GetEquipPropertySpeed();
       
        pObject.BlackBoard.Health = gameRoleAttr.PAttr.heroHp + (charLevel - 1) * gameRoleAttr.PAttr.hpExtra + EquipDataMgr.Instance.GetExtraHp();
        pObject.BlackBoard.BaseSetup.MaxHealth = gameRoleAttr.PAttr.heroHp + (charLevel - 1) * gameRoleAttr.PAttr.hpExtra + EquipDataMgr.Instance.GetExtraHp();
        // Defense uses the same scaling as health: base plus (level − 1) times the per-level
        // increment, plus the equipment bonus.
        pObject.BlackBoard.defense = gameRoleAttr.PAttr.heroDef + (charLevel - 1) * gameRoleAttr.PAttr.defExtra + EquipDataMgr.Instance.GetExtraDefense();
        return pObject;
    }
    #endregion

    #region enemy object
    /// <summary>
    /// Spawns an enemy by role ID. It prefers a pooled instance when useCache is set and the pool
    /// has a prefab pool named by the role ID's decimal string, the name InitPreloadEnemys gives
    /// its template. A pooled spawn takes Position, Rotate and parent from the Spawn call but
    /// ignores Scale and is not snapped to the ground. A direct instance gets position, rotation
    /// and scale and is snapped to land, but parent is not applied.
    /// </summary>
    public Agent CreateMontserObject(int RoleID, Vector3 Position, Vector3 Rotate, Vector3 Scale, bool isServerControl = false, Transform parent = null, bool useCache = true)
    {
        GameObject enemyGO = null;
        if (useCache && m_enemyPool != null && m_enemyPool.prefabs.ContainsKey(RoleID.ToString()))
        {
            Transform temp = m_enemyPool.Spawn(RoleID.ToString(), Position, Quaternion.Euler(Rotate), parent);
		    if (null != temp)
		    {
                 enemyGO = temp.gameObject;
                 InitSpawnedObject(temp);
		    }
        }
        if (null == enemyGO)
        {
            // Fallback when there is no pool, the role has no pooled template, useCache is false
            // or Spawn returned null.
            enemyGO = CreateEnemyDirect(RoleID, isServerControl);
            if (null != enemyGO)
            {
                enemyGO.SetActive(true);
                Utility_GameObject.SetObjectPosion(enemyGO, Position, Rotate, Scale);
                Utility_GameObject.AdjustCharacterToLand(enemyGO);
            }
        }
        // Reached when neither path produced an object; the warning names the role ID and nothing
        // is registered.
        if (!enemyGO)
        {
            Debugger.LogWarning("create enemy error----- can't find id:" + RoleID.ToString());
            return null;
        }
        Agent enemy = enemyGO.GetComponent<Agent>();
        // Server-controlled enemies skip LevelActorMgr but are still added to GameZone and
        // announced below.
        if (!isServerControl)
        {
            LevelActorMgr.Instance.AddActor(enemy, 0);
        }
        enemy.IsOwner = false;
        // Stats come from a fresh RoleAttr created with false as the second argument, whose EAttr
        // enemy attributes supply speed, health and defense; Health equals MaxHealth, so the enemy
        // starts full.
        RoleAttr roleAttr = RoleAttr.Create(RoleID, false);
        if (null != enemy)
        {
            enemy.BlackBoard.ModelData = roleAttr;
            enemy.BlackBoard.BaseSetup.MaxWalkSpeed = roleAttr.EAttr.walkSpeed;
            enemy.BlackBoard.BaseSetup.MaxRunSpeed = roleAttr.EAttr.runSpeed;
            enemy.BlackBoard.Health = roleAttr.EAttr.hp;
            enemy.BlackBoard.BaseSetup.MaxHealth = roleAttr.EAttr.hp;
            enemy.BlackBoard.defense = roleAttr.EAttr.defense;
        }
        // Instances taken back from the pool were deactivated by DestroyEnemy, so this re-enables
        // them.
        if (!enemyGO.activeSelf)
        {
            enemyGO.SetActive(true);
        }
        
        if (null != enemyGO)
        {
            // SendMessage calls the Activate method on the object's components; it comes after the
            // stats are written, so those receivers see the final blackboard values.
            enemyGO.SendMessage("Activate");
        }
        // Here the enemy joins GameZone before MSG_ENEMY_BORN is broadcast; CreateMonsterObject
        // uses the opposite order.
        GameZone.Instance.AddEnemy(enemy);
        Messenger.Broadcast<Agent>("MSG_ENEMY_BORN", enemy);
        return enemy;
    }

    /// <summary>
    /// Works like CreateMontserObject but takes a ready RoleAttr and keys the pool and database by
    /// its EAttr.id. The pool is always tried when it exists, and Spawn is called without a
    /// position, so the code below places every instance, pooled or direct, and snaps it to land.
    /// </summary>
    public Agent CreateMonsterObject(RoleAttr roleAttr, Vector3 Position, Vector3 Rotate, Vector3 Scale, bool isServerControl = false, Transform parent = null)
    {
        GameObject enemyGO = null;
        if (m_enemyPool!=null)
        {
            if (m_enemyPool.prefabs.ContainsKey(roleAttr.EAttr.id.ToString()))
            {
                Transform temp = m_enemyPool.Spawn(roleAttr.EAttr.id.ToString());
                if (null != temp)
                {
                    enemyGO = temp.gameObject;
                    InitSpawnedObject(temp);
                }
            }            
        }
        if (null == enemyGO)
        {
            enemyGO = CreateEnemyDirect(roleAttr.EAttr.id, isServerControl);
        }
        if (!enemyGO)
        {
            Debugger.LogWarning("create enemy error----- can't find id:" + roleAttr.EAttr.id.ToString());
            return null;
        }
        Agent enemy = enemyGO.GetComponent<Agent>();
        // Deactivated while it is placed and registered, then reactivated, so components enabled
        // on activation see the final position and ground-adjusted height.
        enemyGO.SetActive(false);

        Utility_GameObject.SetObjectPosion(enemyGO, Position,Rotate, Scale);
        Utility_GameObject.AdjustCharacterToLand(enemyGO);

        if (!isServerControl)
        {
            LevelActorMgr.Instance.AddActor(enemy, 0);
        }
        enemy.IsOwner = false;

        enemyGO.SetActive(true);

        if (null != enemy)
        {
            enemy.BlackBoard.ModelData = roleAttr;
            enemy.BlackBoard.BaseSetup.MaxWalkSpeed = roleAttr.EAttr.walkSpeed;
            enemy.BlackBoard.BaseSetup.MaxRunSpeed = roleAttr.EAttr.runSpeed;
            enemy.BlackBoard.Health = roleAttr.EAttr.hp;
            enemy.BlackBoard.BaseSetup.MaxHealth = roleAttr.EAttr.hp;
            enemy.BlackBoard.defense = roleAttr.EAttr.defense;
        }
        enemyGO.SendMessage("Activate");

        Messenger.Broadcast<Agent>("MSG_ENEMY_BORN", enemy);

        GameZone.Instance.AddEnemy(enemy);

        return enemy;
    }

    /// <summary>
    /// Builds an unpooled enemy: the role ID selects an EnemyAttrDB record, and that record's
    /// modelId (not the role ID) picks the model ActorFactory instantiates; returns null when the
    /// lookup yields null.
    /// </summary>
    private GameObject CreateEnemyDirect(int roleID, bool serverControl = false)
    {
        EnemyAttr enemyAttr = DataCenter.Instance.EnemyAttrDB[roleID];
        if (enemyAttr==null)
        {
            return null;
        }
        GameObject enemyGO = m_ActorFactory.CreateEnemy(enemyAttr.modelId, string.Empty);
        return enemyGO;
    }

    /// <summary>
    /// Only places a directly created enemy; it is not activated, pooled, or added to LevelActorMgr
    /// or GameZone.
    /// </summary>
    public GameObject CreateEnemyByPos(int roleID, Vector3 Pos, Vector3 Towards, Vector3 Scale)
    {
        GameObject enemyGO = CreateEnemyDirect(roleID);
        Utility_GameObject.SetObjectPosion(enemyGO, Pos, Towards, Scale);
        return enemyGO;
    }

    /// <summary>
    /// Undoes enemy creation: pooled instances are deactivated and returned under the pool's
    /// transform, others go through ActorFactory.DestroyActor; then the enemy leaves LevelActorMgr
    /// and GameZone and is uninitialized. Null input is ignored.
    /// </summary>
    public void DestroyEnemy(Agent enemy)
    {
        if(enemy == null)
        {
            return;
        }
           
        // IsSpawned decides how the enemy is disposed of, so an enemy built by the factory
        // fallback while a pool exists is destroyed rather than despawned.
        if (m_enemyPool != null && m_enemyPool.IsSpawned(enemy.Transform))
        {
            // Despawned instances stay inactive until CreateMontserObject finds them inactive
            // after a spawn and re-enables them.
            InitDespawnedObject(enemy.Transform);
            m_enemyPool.Despawn(enemy.Transform, m_enemyPool.transform);
        }
        else
        {
            DestoryObject(enemy.GameObject);
        }

        LevelActorMgr.Instance.RemoveActor(enemy);   
        
        GameZone.Instance.RemoveEnemy(enemy);  
                            
        enemy.UnInitialize();
        
        
    }
    #endregion

    #region Scene Object
    /// <summary>
    /// Creates a scene block from the factory by RoleID, places it with the designer's transform,
    /// and attaches a LevelSceneBlockProcess that receives the block's open and close settings.
    /// </summary>
    public GameObject CreateSceneBlockObject(LevelSceneBlock info)
    {
        GameObject pObject = m_ActorFactory.CreateSceneBlock(info.RoleID, string.Empty);
        Utility_GameObject.SetObjectPosion(pObject, info.normalAttr.Position, info.normalAttr.Rotate, info.normalAttr.Scale);
        LevelSceneBlockProcess process = Utility_GameObject.AddMonoBehaviour<LevelSceneBlockProcess>(pObject);
        process.m_blockAttr = info.Attr;
        return pObject;
    }

    /// <summary>
    /// Builds a level switch from a Resources prefab named by the SwitchAttrDB record for RoleID.
    /// The object keeps unit scale while normalAttr.Scale becomes the trigger box size; for
    /// example, a Scale of (4, 2, 4) gives a 4 by 2 by 4 trigger on an unscaled model.
    /// </summary>
    public BaseSwitch CreateSceneSwitchObject(LevelSceneSwitch info)
    {
        SwitchAttr switchAttr = DataCenter.Instance.SwitchAttrDB[info.RoleID];
        string path = "Prefabs/Switch/" + switchAttr.model;
        GameObject pObject = Object.Instantiate(Resources.Load(path)) as GameObject;
        Utility_GameObject.SetObjectPosion(pObject, info.normalAttr.Position, info.normalAttr.Rotate, new Vector3(1,1,1));

        // The Ignore Raycast layer keeps physics raycasts from hitting the switch, while its
        // trigger collider still reports overlaps.
        pObject.layer = ObjectLayer.IgnoreRayCast;
        BoxCollider triggerBoxCollider = pObject.AddComponent<BoxCollider>();
        if(null != triggerBoxCollider)
        {
            triggerBoxCollider.size = info.normalAttr.Scale;
            triggerBoxCollider.isTrigger = true;
        }
        BaseSwitch process = Utility_GameObject.AddMonoBehaviour<BaseSwitch>(pObject);
        process.SetData(switchAttr);
        return process;
    }
    #endregion
    /// <summary>
    /// Finds a flock trigger by the name CreateBatchTriggerObject gives it, group ID first and then
    /// flock ID; GameObject.Find returns only active objects, so a deactivated trigger yields null.
    /// </summary>
    public GameObject GetBatchControlObject(int nFlockID, int nGroupID)
    {
        string strTriggerName = "EnemyGroupTrigger_"+ nGroupID+"_"+ nFlockID;
        GameObject pObject = GameObject.Find(strTriggerName);
        if (null != pObject)
        {
            return pObject;
        }
        return null;
    }
    /// <summary>
    /// Creates an invisible box trigger named from the group and flock IDs; for example, group 2
    /// and flock 5 give EnemyGroupTrigger_2_5. Scale sizes the collider, not the transform.
    /// </summary>
    public GameObject CreateBatchTriggerObject(Vector3 Position,Vector3 Rotate,Vector3 Scale, int nFlockID, int nGroupID, int nTriggerCount)
    {
        string strTriggerName = "EnemyGroupTrigger_" + nGroupID + "_" + nFlockID;
        GameObject pObject = new GameObject();
        Utility_GameObject.SetObjectPosion(pObject, Position, Rotate, new Vector3(1, 1, 1));
        // The object stays inactive while LevelEnemyFlockTrigger is added and its IDs and count
        // are set; Awake and OnEnable of a component added to an inactive object run only on
        // activation, so they see these values.
        pObject.SetActive(false);
        pObject.name = strTriggerName;
        pObject.layer = ObjectLayer.IgnoreRayCast;
        BoxCollider triggerBoxCollider = pObject.AddComponent<BoxCollider>();
        if (null != triggerBoxCollider)
        {
            triggerBoxCollider.size = Scale;
            triggerBoxCollider.isTrigger = true;
        }
        LevelEnemyFlockTrigger process = Utility_GameObject.AddMonoBehaviour<LevelEnemyFlockTrigger>(pObject);
        process.nFlockID = nFlockID;
        process.nGroupID = nGroupID;
        process.nTriggerCount = nTriggerCount;
        pObject.SetActive(true);
        return pObject;
    }
    //新手引导区域
    public GameObject CreateGuideTriggerObject(Vector3 Position, Vector3 Rotate, Vector3 Scale, int guideStep, int guideSubStep)
    {
        // Named by guideStep only, so triggers for different sub-steps of the same step share a
        // name.
        string strTriggerName = "GuideTrigger_" + guideStep;
        GameObject pObject = new GameObject();
        Utility_GameObject.SetObjectPosion(pObject, Position, Rotate, new Vector3(1, 1, 1));
        pObject.SetActive(false);
        pObject.name = strTriggerName;
        // Uses the MissionTrigger layer instead of Ignore Raycast, and is configured while
        // inactive for the same reason as the flock trigger.
        pObject.layer = ObjectLayer.MissionTrigger;
        BoxCollider triggerBoxCollider = pObject.AddComponent<BoxCollider>();
        if (null != triggerBoxCollider)
        {
            triggerBoxCollider.size = Scale;
            triggerBoxCollider.isTrigger = true;
        }
        GuideFlockTrigger process = Utility_GameObject.AddMonoBehaviour<GuideFlockTrigger>(pObject);
        process.guideStep = guideStep;
        process.guideSubStep = guideSubStep;
        pObject.SetActive(true);
        return pObject;
    }

    /// <summary>
    /// Does nothing for a null object or after Uninitialize has cleared the factory.
    /// </summary>
    public void DestoryObject(GameObject go)
    {
        if (null != go && m_ActorFactory!=null)
        {
            m_ActorFactory.DestroyActor(go);
        }
    }
    #region objectpool func
    /// <summary>
    /// Merges counts into the preload table, keeping the larger value per role. Example: with {7:
    /// 2} stored, merging {7: 4, 8: 1} gives {7: 4, 8: 1}, while merging {7: 1} leaves 7 at 2.
    /// </summary>
    public void AddPreloadInfo(Dictionary<int, int> extraPreloadDict)
    {
        foreach (var info in extraPreloadDict)
        {
            if (m_dicDataFinally.ContainsKey(info.Key))
            {
                if (m_dicDataFinally[info.Key] < info.Value)
                    m_dicDataFinally[info.Key] = info.Value;
            }
            else
            {
                m_dicDataFinally.Add(info.Key, info.Value);
            }
        }
    }
    /// <summary>
    /// Merges the extra counts first, so the table has an entry for every role InitPreloadEnemys is
    /// then asked about. It then creates the pool if needed and preloads only the roles in the
    /// extra set, always as not server controlled.
    /// </summary>
    public void AddExtPreloadInfo(Dictionary<int, int> extraPreloadDict, Vector3 heroPosition)
    {
        AddPreloadInfo(extraPreloadDict);
        if (null == m_enemyPool)
        {
            m_enemyPool = PoolManager.Pools.Create(POOL_ENEMY);
            m_enemyPool.logMessages = false;
        }
        foreach (var roleinfo in extraPreloadDict)
        {
            InitPreloadEnemys(roleinfo.Key, roleinfo.Value, heroPosition, false);            
        }        
    }
    /// <summary>
    /// Only fills the preload table from the level's flocks, so PreloadEnemys must follow to build
    /// the pool; a null level leaves the table unchanged.
    /// </summary>
    public void PreloadInit(LevelDataInfo levelInfo)
    {
        if(levelInfo == null) {
            return;
        }           
        CalcEnemyListTobePreload(levelInfo, m_dicDataFinally);
    }
    public void PreloadUnInit()
    {
        //初始化的时候，如果不去做空判断的话，会对其他关卡的池子进行销毁
        if (null != m_enemyPool)
        {
            m_enemyPool.DespawnAll();//所有实体放回原位
            // After this the pool name is free and m_enemyPool is null, so the next PreloadEnemys
            // or AddExtPreloadInfo creates a fresh pool; until then, enemy creation falls back to
            // the factory.
            PoolManager.Pools.Destroy(m_enemyPool.poolName);
            m_enemyPool = null;
        }
    }
    /// <summary>
    /// Counts each enemy role per flock, skipping IDs that Utility_GameObject.IsEnemy rejects, then
    /// keeps per role the largest count any single flock needs. Example: one flock with 101, 101,
    /// 102 and another with 101, 101, 101 give {101: 3, 102: 1}, not the totals {101: 5, 102: 1}.
    /// </summary>
    private void CalcEnemyListTobePreload(LevelDataInfo levelInfo, Dictionary<int, int> dicDataFinally)
    {
        Dictionary< int, int> dicData = new Dictionary<int, int>();
        int iEnemyRoleID = 0;
        // Iterates by LevelFlockCount and EnemyCount rather than array lengths, so a flock whose
        // EnemyCount is 0 adds nothing even though it holds a placeholder enemy.
        for(int flockIdx=0; flockIdx < levelInfo.LevelFlockCount; flockIdx++) {
            // The per-flock counter is reused, so it is cleared here to keep one flock's counts
            // from carrying into the next.
            dicData.Clear();
            for (int enemyIdx = 0; enemyIdx < levelInfo.Flock[flockIdx].EnemyCount; enemyIdx++)
            {
                iEnemyRoleID = levelInfo.Flock[flockIdx].Enemy[enemyIdx].RoleID;
                if (Utility_GameObject.IsEnemy(iEnemyRoleID))
                {
                    if (!dicData.ContainsKey(iEnemyRoleID))
                    {
                        dicData.Add(iEnemyRoleID, 1);
                    }
                    else
                    {
                        dicData[iEnemyRoleID] += 1;
                    }          
                }                
            }
            foreach (var roleinfo in dicData)
            {
                // 同一个flock，以上最大数量
                if (!dicDataFinally.ContainsKey(roleinfo.Key))
                {
                    dicDataFinally.Add(roleinfo.Key, roleinfo.Value);
                }
                else if (dicDataFinally[roleinfo.Key] < roleinfo.Value)
                {
                    dicDataFinally[roleinfo.Key] = roleinfo.Value;
                }
            }             
        }
    }
   
    /// <summary>
    /// Creates the pool if needed and registers a prefab pool for each role in the preload table;
    /// run it after PreloadInit, and after Initialize, since templates are made by the factory.
    /// </summary>
    public void PreloadEnemys(Vector3 heroPosition, bool IsSrvContorl = false)
    {
        if (null == m_enemyPool)
        {
            m_enemyPool = PoolManager.Pools.Create(POOL_ENEMY);//init object pool
            m_enemyPool.logMessages = false;
        }
        foreach (var roleinfo in m_dicDataFinally)
        {
            InitPreloadEnemys(roleinfo.Key, roleinfo.Value, heroPosition, IsSrvContorl);
        }

    }
    /// <summary>
    /// Despawned instances and pool templates are kept inactive, so they are neither rendered nor
    /// updated.
    /// </summary>
    private void InitDespawnedObject(Transform prefab)
    {
        prefab.gameObject.SetActive(false);        
    }
    private void InitSpawnedObject(Transform prefab)
    {
    }

    /// <summary>
    /// Coroutine that waits one frame, creates the model through the factory, shows it at the given
    /// position for two frames, and then destroys it with Object.Destroy rather than DestroyActor;
    /// it does nothing without a factory or when the model can't be created.
    /// </summary>
    private IEnumerator PreShowEnemy(int modelID,Vector3 position)
    {
       yield return null;
       if (m_ActorFactory != null)
       {
           GameObject go = m_ActorFactory.CreateEnemy(modelID, string.Empty);
        if (null != go)
        {
            InitDespawnedObject(go.transform);
            go.transform.position = position;
            go.SetActive(true);
            yield return null;
            yield return null;
            Object.Destroy(go);
        }
       }
    }
    
    /// <summary>
    /// Registers a prefab pool for a role. The first time a role is seen, its template is made by
    /// the factory, named by the role ID string so pool lookups by that name find it, parented
    /// under the pool and deactivated; if a prefab pool already exists, the count comes from the
    /// merged table instead of nCount. Example: a count of 3 gives preloadAmount 6, and cullAbove
    /// and limitAmount 9.
    /// </summary>
    private void InitPreloadEnemys(int RoleID, int nCount, Vector3 heroPosition, bool isServerControl = false)
    {
        int roleID = RoleID;
        PrefabPool prefab = m_enemyPool.GetPrefabPool(roleID.ToString());
        bool prepare = prefab == null ? true : false;
        if( prepare ) 
        {
            GameObject gameObject = CreateEnemyDirect(roleID, isServerControl);
            if (null == gameObject)
            {
                // Roles the database can't build are skipped and stay unpooled, so their creation
                // falls back to the factory.
                return;
            }
            gameObject.name = roleID.ToString();
            gameObject.transform.parent = m_enemyPool.transform;
            InitDespawnedObject(gameObject.transform);
            prefab = new PrefabPool(gameObject.transform);
        }
        else
        {
            // The key is present because callers either take it from the table or merge it in
            // first.
            nCount = m_dicDataFinally[roleID];
        }
        //往后多走一步，预分配
        int nTotalCount = nCount * 2;
        prefab.preloadAmount = nTotalCount;
        // With cullDespawned on, the pool trims despawned instances beyond cullAbove;
        // limitInstances is off, so limitAmount does not cap how many can be spawned.
        prefab.cullDespawned = true;
        prefab.cullAbove = nTotalCount + nCount;
        prefab.limitInstances = false;
        prefab.limitAmount = nTotalCount + nCount;
        m_enemyPool.CreatePrefabPool(prefab);
    }
    
}

    #endregion
    #region level data struct
    /// <summary>
    /// Design-time record of a placed NPC: role, transform, owning wave index and patrol points;
    /// the methods below keep patrolPointCount equal to the array length.
    /// </summary>
    [System.Serializable]
    public class LevelNpc
    {
        //角色ID
        [StaticCaption("角色ID")]
        public int RoleID;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //属于第几波的怪物
        [StaticCaption("所属波")]
        public int batchBelongIdx;
        //巡逻点数目
        [Omit]
        public int patrolPointCount;
        //巡逻点
        [StaticCaption("巡逻点")]
        public Vector3[] patrolPoints;

        #region level design data  interface
        /// <summary>
        /// Empty input is stored as null with a count of 0, so callers see null rather than a
        /// zero-length array.
        /// </summary>
        public void SetPatrolPoint(Vector3[] pointArray)
        {
            patrolPoints = pointArray;
            if (null != pointArray && pointArray.Length > 0)
            {
                patrolPointCount = pointArray.Length;
            }
            else
            {
                patrolPointCount = 0;
                patrolPoints = null;
            }
        }
        /// <summary>
        /// Passes a zero vector by reference to LevelDataCommFunc.Add along with the array and
        /// count, and returns that vector after the call.
        /// </summary>
        public Vector3 AddPatrolPoint()
        {
            Vector3 pVec3 = Vector3.zero;
            LevelDataCommFunc.Add<Vector3>(ref pVec3, ref patrolPoints, ref patrolPointCount);
            return pVec3;
        }
        public void DeletePatrolPoint(int index)
        {
            LevelDataCommFunc.Remove<Vector3>(index, ref patrolPoints, ref patrolPointCount);
        }
        #endregion
    }

    /// <summary>
    /// As a struct, NormalAttr is copied on assignment, so records and clones that assign it get
    /// independent transforms.
    /// </summary>
    [System.Serializable]
    public struct NormalAttr
    {
        //保存物体的相对位置，该位置相对父物体，如果没有父物体，可理解为存储绝对位置
        //参考https://docs.unity3d.com/ScriptReference/Transform-localPosition.html 
        [StaticCaption("位置")]
        public Vector3 Position;
        //保存朝向
        [StaticCaption("朝向")]
        public Vector3 Rotate;
        //缩放尺寸
        [StaticCaption("缩放")]
        public Vector3 Scale;

        public void Set(Vector3 p,Vector3 r,Vector3 s)
        {
            Position = p;
            Rotate = r;
            Scale = s;
        }
        /// <summary>
        /// Raises each scale axis to at least 1; for example, (0.5, 2, 0) becomes (1, 2, 1).
        /// </summary>
        private void AdjustScale()
        {
            if (Scale.x < 1.0f)
            {
                Scale.x = 1.0f;
            }
            if (Scale.y < 1.0f)
            {
                Scale.y = 1.0f;
            }
            if (Scale.z < 1.0f)
            {
                Scale.z = 1.0f;
            }
        }
    }

    /// <summary>
    /// Design-time record of one enemy: role, transform, birth type and patrol data, with
    /// patrolPointCount kept equal to the array length by the methods below.
    /// </summary>
    [System.Serializable]
    public class LevelEnemy
    {
        //角色ID
        [StaticCaption("角色ID")]
        public int RoleID;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //生成类型
        [StaticCaption("出生方式")]
        public EnemyBirthType BirthType;

        //-----------------动态
        //巡逻点数目
        [Omit]
        public int patrolPointCount;
        //巡逻点
        [StaticCaption("巡逻点")]
        [FixedArray]
        [System.Xml.Serialization.XmlElement]
        public Vector3[] patrolPoints;

        /// <summary>
        /// Defaults to 1 for new records and is carried over by Clone.
        /// </summary>
        [StaticCaption("巡逻半径")]
        public float patrolRadius = 1;

        /// <summary>
        /// The patrol array is copied into a new one, so edits to the clone's points don't touch
        /// the source; normalAttr is copied as a struct.
        /// </summary>
        public LevelEnemy Clone()
        {
            LevelEnemy pLevelEnemy = new LevelEnemy();
            pLevelEnemy.RoleID = RoleID;
            pLevelEnemy.BirthType = BirthType;
            pLevelEnemy.normalAttr = normalAttr;
            pLevelEnemy.patrolPointCount = patrolPointCount;
            // A null source array becomes a one-element array holding a zero vector, while
            // patrolPointCount is copied unchanged, so the count can differ from the new array's
            // length.
            pLevelEnemy.patrolPoints = new Vector3[null != patrolPoints ? patrolPoints.Length : 1];
            if (null != patrolPoints) System.Array.Copy(patrolPoints, pLevelEnemy.patrolPoints, patrolPoints.Length);
            pLevelEnemy.patrolRadius = patrolRadius;
            return pLevelEnemy;
        }

        #region level design data  interface
        /// <summary>
        /// Stores the given array itself, not a copy; null or empty input leaves patrolPoints null
        /// and the count at 0.
        /// </summary>
        public void SetPatrolPoint(Vector3[] enemyIn)
        {
            patrolPoints = enemyIn;
            if (null != enemyIn && enemyIn.Length > 0)
            {
                patrolPointCount = enemyIn.Length;
            }
            else
            {
                patrolPointCount = 0;
                patrolPoints = null;
            }
        }
        public Vector3 AddPatrolPoint()
        {
            Vector3 pVec3 = Vector3.zero;
            LevelDataCommFunc.Add<Vector3>(ref pVec3, ref patrolPoints, ref patrolPointCount);
            return pVec3;
        }
        public void DeletePatrolPoint(int index)
        {
            LevelDataCommFunc.Remove<Vector3>(index, ref patrolPoints, ref patrolPointCount);
        }
        #endregion
    }

    /// <summary>
    /// Design-time record of a functional point, whose type defaults to a random box.
    /// </summary>
    [System.Serializable]
    public class LevelCommPoint
    {
        //角色ID
        [StaticCaption("物体ID")]
        public int RoleID;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //功能类型
        [StaticCaption("作用类型")]
        public CommPointType commPointType = CommPointType.Type_RandomBox;
        /// <summary>
        /// Field-by-field copy of the ID, type and transform.
        /// </summary>
        public LevelCommPoint Clone()
        {
            LevelCommPoint pLevelCommPoint = new LevelCommPoint();
            pLevelCommPoint.RoleID = RoleID;
            pLevelCommPoint.commPointType = commPointType;
            pLevelCommPoint.normalAttr = normalAttr;
            return pLevelCommPoint;
        }
    }

    /// <summary>
    /// A flock's trigger settings: group number, placement, birth mode and its numeric parameter,
    /// the group and boss wave indices it activates, and the trigger type.
    /// </summary>
    [System.Serializable]
    public class LevelTrigger
    {
        //第几波怪物
        [StaticCaption("怪群分组ID")]
        public int groupNo;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //出生类型
        [StaticCaption("出生方式")]
        public TriggerBirth Birth;
        //类型是计时时time类型是，max或min触发时的怪物数（杀怪时使用）
        [StaticCaption("出生参数")]
        public float birthParam;
        //类型
        [StaticCaption("激活组波")]
        public int enemyIndex;       
        [StaticCaption("激活Boss波")]
        public int bossIndex;
        //波次
        [StaticCaption("触发类型")]
        public TriggerType Trig;
    }

    /// <summary>
    /// Design-time wave of enemies with its trigger; EnemyCount, not Enemy.Length, is the number of
    /// real entries, because an empty flock still carries a one-element placeholder array.
    /// </summary>
    [System.Serializable]
    public class LevelFlock
    {
        //场上敌人数量种类
        [CacheSize(1)]
        [Omit]
        public int EnemyCount;
        //敌人数组一一记录
        [StaticCaption("怪物")]
        [CacheArray(1)]
        [FixedArray]
        [System.Xml.Serialization.XmlElement]
        public LevelEnemy[] Enemy;
        [System.Xml.Serialization.XmlElement]
        [StaticCaption("是否警戒共享AI")]
        public bool isShareWarn = false;
        //怪物所属波
        [StaticCaption("触发器")]
        public LevelTrigger Trigger = new LevelTrigger();


        #region constructor
        /// <summary>
        /// Starts with one default LevelEnemy in the array but leaves EnemyCount at 0, so a new
        /// flock counts as empty.
        /// </summary>
        public LevelFlock()
        {
            Enemy = new LevelEnemy[1];
            Enemy[0] = new LevelEnemy();
        }
        #endregion
        #region level design data  interface
        /// <summary>
        /// Null or empty input is replaced by the constructor's placeholder with a count of 0, so
        /// Enemy is never null after this call; otherwise the given array is stored directly, not
        /// copied.
        /// </summary>
        public void SetEnemy(LevelEnemy[] enemyIn)
        {
            Enemy = enemyIn;
            if (null != enemyIn && enemyIn.Length > 0)
            {
                EnemyCount = enemyIn.Length;
            }
            else
            {
                EnemyCount = 0;
                Enemy = new LevelEnemy[1];
                Enemy[0] = new LevelEnemy();
            }
        }
        /// <summary>
        /// Passes the enemy by reference to LevelDataCommFunc.Add along with the array and count,
        /// and returns it after the call.
        /// </summary>
        public LevelEnemy AddEnemy(LevelEnemy enemy)
        {
            LevelDataCommFunc.Add<LevelEnemy>(ref enemy, ref Enemy, ref EnemyCount);
            return enemy;
        }
        public void DeleteEnemy(int index)
        {
            LevelDataCommFunc.Remove<LevelEnemy>(index, ref Enemy, ref EnemyCount);
        }
        #endregion

    }

    /// <summary>
    /// Like LevelTrigger but without group number, boss index or trigger type; birth mode defaults
    /// to ENEMY_DIE_ALL_ELAPSE_SEC.
    /// </summary>
    [System.Serializable]
    public class FeildTrigger
    {
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //类型是计时时time类型是，max或min触发时的怪物数（杀怪时使用）
        [StaticCaption("出生参数")]
        public float birthParam;
        //类型
        [StaticCaption("激活组波")]
        public int enemyIndex;       
        //出生类型
        [StaticCaption("出生方式")]
        public TriggerBirth Birth = TriggerBirth.ENEMY_DIE_ALL_ELAPSE_SEC;
    }

    /// <summary>
    /// Same layout and placeholder rules as LevelFlock, but triggered by a FeildTrigger.
    /// </summary>
    [System.Serializable]
    public class FeildFlock
    {
        //场上敌人数量种类
        [CacheSize(1)]
        [Omit]
        public int EnemyCount;
        //敌人数组一一记录
        [StaticCaption("怪物")]
        [FixedArray]
        [CacheArray(1)]
        [System.Xml.Serialization.XmlElement]
        public LevelEnemy[] Enemy;
        [System.Xml.Serialization.XmlElement]
        [StaticCaption("是否警戒共享AI")]
        public bool isShareWarn = false;
        //怪物所属波
        [StaticCaption("触发器")]
        public FeildTrigger Trigger = new FeildTrigger();


        #region constructor
        public FeildFlock()
        {
            Enemy = new LevelEnemy[1];
            Enemy[0] = new LevelEnemy();
        }
        #endregion
        #region level design data  interface
        /// <summary>
        /// Same as LevelFlock.SetEnemy: empty input restores the one-element placeholder with a
        /// count of 0.
        /// </summary>
        public void SetEnemy(LevelEnemy[] enemyIn)
        {
            Enemy = enemyIn;
            if (null != enemyIn && enemyIn.Length > 0)
            {
                EnemyCount = enemyIn.Length;
            }
            else
            {
                EnemyCount = 0;
                Enemy = new LevelEnemy[1];
                Enemy[0] = new LevelEnemy();
            }
        }
        public LevelEnemy AddEnemy(LevelEnemy enemy)
        {
            LevelDataCommFunc.Add<LevelEnemy>(ref enemy, ref Enemy, ref EnemyCount);
            return enemy;
        }
        public void DeleteEnemy(int index)
        {
            LevelDataCommFunc.Remove<LevelEnemy>(index, ref Enemy, ref EnemyCount);
        }
        #endregion

    }
    /// <summary>
    /// Open and close settings of a scene block, which CreateSceneBlockObject passes to
    /// LevelSceneBlockProcess; by default the block opens on Enabled and closes on Triggered, with
    /// flock indices as parameters.
    /// </summary>
    [System.Serializable]
    public class LevelSceneBlockAttr
    {
        [StaticCaption("开门参数")]
        public int openFlockIndex;
        [StaticCaption("关门参数")]
        public int closeFlockIndex;
        [StaticCaption("开门事件")]
        public SceneBlockTrigger open = SceneBlockTrigger.Enabled;
        [StaticCaption("关门事件")]
        public SceneBlockTrigger close = SceneBlockTrigger.Triggered;

    }

    //地图的障碍物
    [System.Serializable]
    public class LevelSceneBlock
    {
        //角色ID
        [StaticCaption("角色ID")]
        public int RoleID;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //生成类型
        [StaticCaption("出生方式")]
        public EnemyBirthType BirthType;

        /// <summary>
        /// CreateSceneBlockObject passes this object by reference to LevelSceneBlockProcess; RoleID
        /// selects the factory model and normalAttr places it.
        /// </summary>
        [StaticCaption("自有属性")]
        public LevelSceneBlockAttr Attr;
        
    }

    //场景的传送门
    [System.Serializable]
    public class LevelSceneSwitch
    {
        //角色ID
        [StaticCaption("角色ID")]
        public int RoleID;
        //角色变换位置
        [StaticCaption("变换属性")]
        public NormalAttr normalAttr;
        //切换关卡的结束只触发场景弹窗， 配表3501=》对应的BossNormal和BossNormal配的跳转
        [StaticCaption("目标点关卡ID")]
        public int switchEndID;
        //角色出现在新的场景的位置
        [StaticCaption("角色变换属性")]
        public NormalAttr playerNormalAttr;
        //跳到世界地图的点
        [StaticCaption("世界地图点")]
        public int worldMapPoint;
        //配表3501=》对应的BossNormal和BossNormal配的跳转
        [StaticCaption("跳转ID")]
        public int switchID;
    }

    /// <summary>
    /// Design-time record of a safe area: a resource ID, a center position and a radius.
    /// </summary>
    [System.Serializable]
    public class LevelSafeArea
    {
        //关联的场景点
        [StaticCaption("资源ID")]
        public int RoleID;
        //位置
        [StaticCaption("位置")]
        public Vector3 pos;
        //半径
        [StaticCaption("半径")]
        public float radius;

    }

    
    #endregion
