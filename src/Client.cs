/*
 * Boots the game as the Lua host component. Awake replaces any earlier LuaClient instance and
 * builds the managers in a fixed order, calling base.Awake partway through. Start then binds
 * services into a ServiceContainer, sorts them into four ordered lists for initialize, update,
 * late update and fixed update, and calls Initialize on each. Unity's per-frame callbacks walk
 * those lists. Destroy sets beQuit and uninitializes the services in reverse order before
 * disposing the managers; OnDestroy and OnApplicationQuit skip it once beQuit is set. Static
 * helpers start and stop coroutines on the current instance, and the level-load and pause events
 * are passed on to Lua functions.
 */
using System.Collections;
using System;
using System.IO;
using UnityEngine;
using LuaInterface;
using System.Collections.Generic;
using SimpleSQL;

public class Client : LuaClient
{
    /// <summary>
    /// When checked, IsTestScence reports true and StartMain runs Main.lua without calling
    /// CallMain.
    /// </summary>
    [SerializeField]
    public  bool GameTestScence = false;
    /// <summary>
    /// Handed to SqliteMgr in Awake and set to null in Destroy; nothing in this class assigns it.
    /// </summary>
    public SimpleSQL.SimpleSQLManager sqlite;
    /// <summary>
    /// Reads the flag from the current LuaClient instance and returns false while no instance
    /// exists.
    /// </summary>
    public static bool IsTestScence
    {
        get { 
            if(LuaClient.Instance == null) 
                return false;
            var client = LuaClient.Instance as Client;
            return client.GameTestScence;
        }
    }
    public  string m_crcValue = string.Empty;
    private ConsoleMgr conMgr;
    /// <summary>
    /// Set at the very start of Destroy; OnDestroy and OnApplicationQuit check it so teardown is
    /// not started a second time.
    /// </summary>
    private bool beQuit = false;
    private Timer timer;
    private SoundMgr soundMgr;
    private AssetFileMgr fileMgr;
    private SqliteMgr sqliteMgr;
    private SceneMgr sceneMgr;
    private Logger logger;
    private InputManager inputMgr;
    private DataCenter dataCenter;
    private OperateCenter operateCenter;
    private LevelSys levelSys;
    private ActorFactory actorFactory;
    private LevelActorMgr levelActorMgr;
    private AISystem aiSystem;
    private HallSys hallSys;
    private SdkSys sdkSys;
    private UIManager uiMgr;
    private RoleTalentMgr talentMgr;

    /// <summary>
    /// Filled by SortServiceInOrder during DoCreate and walked each frame by the matching Unity
    /// callback; Destroy sets all four to null.
    /// </summary>
    private IList<IInitializeable> _orderedInitializeableList = new List<IInitializeable>();
    private IList<IUpdateable> _orderedUpdateableList = new List<IUpdateable>();
    private IList<ILateUpdateable> _orderedLateUpdateableList = new List<ILateUpdateable>();
    private IList<IFixedUpdateable> _orderedFixedUpdateableList = new List<IFixedUpdateable>();

    private ServiceContainer _serviceContainer = new ServiceContainer();

    /// <summary>
    /// Types listed here come first, in list order, in the matching ordered list; nothing in this
    /// class adds to them, so while they are empty each list follows the container's AllServices
    /// order.
    /// </summary>
    private List<Type> _inializeablesOrder = new List<Type>();
    private List<Type> _updateablesOrder = new List<Type>();
    private List<Type> _lateupdateablesOrder = new List<Type>();
    private List<Type> _fixedupdateablesOrder = new List<Type>();

    /// <summary>
    /// Overrides the base loader hook with a LuaResLoader.
    /// </summary>
    protected override LuaFileUtils InitLoader()
    {
        return new LuaResLoader();
    }

    #region  Awake && Destory

    /// <summary>
    /// Builds the managers in a set order; AssetFileMgr and SceneMgr receive this object in their
    /// constructors, and SqliteMgr receives the sqlite field.
    /// </summary>
    void Awake()
    {
        // The cast to object skips Unity's overloaded null check, so an earlier instance whose
        // native object is already destroyed is still torn down through Destroy.
        if ((object)LuaClient.Instance != null) 
        {
            LuaClient.Instance.Destroy();
        }

        logger = new Logger();
        logger.Start();
        Debugger.Log("SDK Init");
        sdkSys = new SdkSys();
        Debugger.Log("Client awake");

        // From here on, the static coroutine helpers and IsTestScence see this object.
        LuaClient.Instance = this;
        Application.targetFrameRate = 60;

        CVarTable.Start();
        GameVar.Start();
        uiMgr = new UIManager();
        
        conMgr = new ConsoleMgr();
        logger.cmd = conMgr;
        Debugger.useLog = true;
        timer = new Timer();

        dataCenter = new DataCenter();
        operateCenter = new OperateCenter();
       
        soundMgr = new SoundMgr();
        fileMgr = new AssetFileMgr(this);
        sqliteMgr = new SqliteMgr(sqlite);
        inputMgr = new InputManager();
        DataStatistics.Instance.Init();
        LevelRewardActionMgr.Instance.Init();

        talentMgr = new RoleTalentMgr();

        // Runs after the data, file, SQLite and input managers exist and before SceneMgr and the
        // hall, level, actor and AI systems are created; moving it changes which of them exist
        // while the base Awake runs.
        base.Awake();
        sceneMgr = new SceneMgr(this);
        GamepadInputManager.Create();

        hallSys = new HallSys();
        levelSys = new LevelSys();
        actorFactory = new ActorFactory();
        levelActorMgr = LevelActorMgr.Instance;
        aiSystem = new AISystem();

        // Keeps the client and its managers alive across scene loads.
        GameObject.DontDestroyOnLoad(gameObject);
        PreAlloc();
    }

    /// <summary>
    /// Fills pools before first use and is called once, at the end of Awake: matching PreAlloc
    /// calls for Vector3, Vector2 and Color lists, then UIRect lists, world-state properties, the
    /// GOAP map and the RoleAttr cache.
    /// </summary>
    void PreAlloc()
    {
        BetterList<Vector3>.pool.PreAlloc(32, 320);
        BetterList<Vector2>.pool.PreAlloc(32, 160);
        BetterList<Color>.pool.PreAlloc(32, 160);

        BetterList<Vector3>.pool.PreAlloc(4, 8);
        BetterList<Vector2>.pool.PreAlloc(4, 8);
        BetterList<Color>.pool.PreAlloc(4, 8);

        BetterList<Vector3>.pool.PreAlloc(8, 8);
        BetterList<Vector2>.pool.PreAlloc(8, 8);
        BetterList<Color>.pool.PreAlloc(8, 8);

        BetterList<Vector3>.pool.PreAlloc(16, 8);
        BetterList<Vector2>.pool.PreAlloc(16, 8);
        BetterList<Color>.pool.PreAlloc(16, 8);

        BetterList<Vector3>.pool.PreAlloc(64, 64);
        BetterList<Vector2>.pool.PreAlloc(64, 32);
        BetterList<Color>.pool.PreAlloc(64, 32);

        BetterList<Vector3>.pool.PreAlloc(128, 32);
        BetterList<Vector2>.pool.PreAlloc(128, 16);
        BetterList<Color>.pool.PreAlloc(128, 16);

        BetterList<Vector3>.pool.PreAlloc(256, 16);
        BetterList<Vector2>.pool.PreAlloc(256, 8);
        BetterList<Color>.pool.PreAlloc(256, 8);

        BetterList<Vector3>.pool.PreAlloc(512, 2);
        BetterList<Vector2>.pool.PreAlloc(512, 2);
        BetterList<Color>.pool.PreAlloc(512, 2);

        BetterList<UIRect>.pool.PreAlloc(32, 160);

        WorldStatePropertyFactory.PreAlloc(4096);
        AStarGOAPMap.PreAlloc(128);

        RoleAttr.PreCache(8);
    }
    /// <summary>
    /// Start runs after Awake and before this object's first Update, so DoCreate has filled the
    /// ordered lists before any update loop reads them; talents are set up last, after every
    /// service is initialized.
    /// </summary>
    void Start()
    {
        soundMgr.Init(transform);
        dataCenter.Initialize();
        DoCreate();
        talentMgr.GameInitTalents();
    }
    /// <summary>
    /// Holds back the base completion handling until the asset file manager is ready;
    /// CoLoadFinished checks IsReady once per frame.
    /// </summary>
    protected override void OnLoadFinished()
    {
        StartCoroutine(CoLoadFinished());
    }

    IEnumerator CoLoadFinished()
    { 
        while(!fileMgr.IsReady)
        {
            yield return null;
        }
        base.OnLoadFinished();
    }

    /// <summary>
    /// All four lists are sorted before any Initialize call, so the update lists already hold every
    /// service when initialization starts; Initialize follows the sorted order.
    /// </summary>
    private void DoCreate()
    {
        CreateAllService();

        SortServiceInOrder<IInitializeable>(_inializeablesOrder, ref _orderedInitializeableList);
        SortServiceInOrder<IUpdateable>(_updateablesOrder, ref _orderedUpdateableList);
        SortServiceInOrder<ILateUpdateable>(_lateupdateablesOrder, ref _orderedLateUpdateableList);
        SortServiceInOrder<IFixedUpdateable>(_fixedupdateablesOrder, ref _orderedFixedUpdateableList);

        for (int i = 0; i < _orderedInitializeableList.Count; i++)
        {
            _orderedInitializeableList[i].Initialize();
        }
    }

    /// <summary>
    /// Only four services are bound; LevelSys and LevelActorMgr are the instances built in Awake,
    /// so Destroy later disposes the same objects the container held.
    /// </summary>
    private void CreateAllService()
    {
        IServiceLocator serviceLocator = _serviceContainer;
        serviceLocator.BindService<GameInit>(new GameInit());
        serviceLocator.BindService<StorySys>(new StorySys());
        serviceLocator.BindService<LevelSys>(levelSys);
        serviceLocator.BindService<LevelActorMgr>(levelActorMgr);
    }
    #endregion
    /// <summary>
    /// Per frame: console, timer and input first, then the ordered services, then Messenger and the
    /// SDK, so Messenger runs after every service has updated this frame.
    /// </summary>
    void Update()
    {
        conMgr.Update();

        timer.Update();
        
        inputMgr.Update();

        for (int i = 0; i < _orderedUpdateableList.Count; i++)
        {
            _orderedUpdateableList[i].Update();
        }

        Messenger.Update();
        sdkSys.Update();
    }

    void FixedUpdate()
    {
        for (int i = 0; i < _orderedFixedUpdateableList.Count; i++)
        {
            _orderedFixedUpdateableList[i].FixedUpdate();
        }
    }

    void LateUpdate() 
    {
        for (int i = 0; i < _orderedLateUpdateableList.Count; i++)
        {
            _orderedLateUpdateableList[i].LateUpdate();
        }
    }

    /// <summary>
    /// 方便调用
    /// </summary>
    public static UnityEngine.Coroutine StartMonoCoroutine(IEnumerator routine)
    {
        // Unity's bool conversion is false for a missing or destroyed instance; in that case
        // nothing starts and null is returned.
        if ((bool)Client.Instance)
        {
            return LuaClient.Instance.StartCoroutine(routine);
        }
        return null;
    }

    public static void StopMonoCoroutine(IEnumerator routine)
    {
        if ((bool)Client.Instance)
        {
            LuaClient.Instance.StopCoroutine(routine);
        }
    }

    /// <summary>
    /// Stops only coroutines that were started by name, which Unity tracks apart from ones started
    /// with an IEnumerator.
    /// </summary>
    public static void StopMonoCoroutine(string modleName)
    {
        if ((bool)Client.Instance)
        {
            LuaClient.Instance.StopCoroutine(modleName);
        }
    }

    public static void StopMonoCoroutine(UnityEngine.Coroutine con)
    {
        if ((bool)Client.Instance)
        {
            LuaClient.Instance.StopCoroutine(con);
        }
    }

    /// <summary>
    /// Builds resList from each type in orderList first, then adds every other service in
    /// AllServices that is a T, skipping any already present. Example: orderList [B] and
    /// AllServices [A, B, C], with A and B implementing T, gives [B, A]. A listed type whose lookup
    /// yields nothing castable to T throws.
    /// </summary>
    void SortServiceInOrder<T>(IList<Type> orderList, ref IList<T> resList) where T : class
    {
        resList.Clear();
        foreach (Type type in orderList)
        {

            T service = _serviceContainer.GetService(type) as T;
            if (service != null)
            {
                resList.Add(service);
            }
            else
            {
                throw new Exception(string.Format("TypeError in specified service order list: {0} is not of type {1}", type, typeof(T)));
            }
        }

        foreach (object service in _serviceContainer.AllServices)
        {
            T orderedService = service as T;
            if (orderedService != null && !resList.Contains(orderedService))
            {
                resList.Add(orderedService);
            }
        }
    }
    /// <summary>
    /// Uninitializes services in reverse initialization order, then disposes the managers; the base
    /// Destroy runs between the UI and sound managers.
    /// </summary>
    public override void Destroy()
    {
        beQuit = true;

        for (int i = _orderedInitializeableList.Count - 1; i >= 0; i--)
        {
            // Each UnInitialize is wrapped so an exception in one service does not stop the rest
            // from being uninitialized.
            try
            {
                _orderedInitializeableList[i].UnInitialize();
            }
            catch (Exception)
            {
                
            }  
        }

        _orderedInitializeableList = null;
        _orderedUpdateableList = null;
        _orderedLateUpdateableList = null;
        _orderedFixedUpdateableList = null;
        _serviceContainer = null;

        sqlite = null;

        levelSys.Dispose();
        hallSys.Dispose();
        levelActorMgr.UnInitialize();
        inputMgr.Dispose();
        timer.Dispose();
        sceneMgr.Dispose();
        uiMgr.Dispose();

        base.Destroy();
        soundMgr.Dispose();
        sqliteMgr.Dispose();
        CVarTable.Destroy();
        GameVar.Destroy();
        // Cleared before the console manager is destroyed, so the logger no longer holds it.
        logger.cmd = null;
        conMgr.Destroy();
        fileMgr.Dispose();
        logger.Dispose();
        dataCenter.Dispose();
        operateCenter.Dispose();
        aiSystem.Dispose();
        EquipMentMgr.Instance.Dispose();
        EquipDataMgr.Instance.Dispose();
        talentMgr.Dispose();
        CutSceneRecordMgr.Instance.Dispose();
        AppearLensMgr.Instance.Dispose();
        actorFactory.UnInitialize();

        StopAllCoroutines();
        GameObject.Destroy(gameObject);
        // The SDK system is disposed last, after the GameObject destroy has been requested.
        Debugger.Log("Sdk Destory");
        sdkSys.Dispose();
    }

    #region Lua Life

    /// <summary>
    /// Only level indices up to 3 are forwarded here; other levels reach Lua through
    /// LoadFightLevelWasLoaded.
    /// </summary>
    protected void OnLevelWasLoaded(int level)
    {
        if(level <= 3)
            sceneMgr.OnLevelWasLoaded(level, levelLoaded);
    }

    public void LoadFightLevelWasLoaded(int level)
    {
        sceneMgr.OnLevelWasLoaded(level, levelLoaded);        
    }

    /// <summary>
    /// Runs Main.lua and keeps its OnLevelWasLoaded function as levelLoaded, which the level
    /// callbacks above pass to SceneMgr.
    /// </summary>
    protected override void StartMain() 
    {                      
        luaState.DoFile("Main.lua");
        levelLoaded = luaState.GetFunction("OnLevelWasLoaded", true);

        if (!IsTestScence)
        {
            CallMain();
        }
    }

    /// <summary>
    /// When Destroy has already run, beQuit is set and this skips a second teardown.
    /// </summary>
    void OnDestroy()
    {
        if (!beQuit)
        {
            Debugger.Log("Client OnDestroy");
            Destroy();
        }
    }

    void OnApplicationQuit()
    {
        if (!beQuit)
        {
            Debugger.Log("Application quit");
            Destroy();
        }
    }
    
    /// <summary>
    /// A direct cast: it yields null when Instance is null and throws InvalidCastException when
    /// Instance is a LuaClient that is not a Client.
    /// </summary>
    public static Client GetInstance()
    {
        return (Client)Instance;
    }

    #endregion

    void OnApplicationFocus(bool isFocus) 
    {
        if(sdkSys != null)
        {
            sdkSys.GameFocus(isFocus);
        }
    }
    /// <summary>
    /// Looks up OnApplicationPause on every call and passes the flag through a protected call;
    /// nothing happens when Lua has not started or the function is absent.
    /// </summary>
    void OnApplicationPause(bool paused) 
    {
        if (luaState == null) return;

        LuaFunction func = luaState.GetFunction("OnApplicationPause", true);

        if (func == null) return;
        func.BeginPCall();
        func.Push(paused);
        func.Call();
        func.EndPCall();
        func.Dispose();
    }

    /// <summary>
    /// Passes the string to the SDK system unchanged and is ignored when the SDK system does not
    /// exist.
    /// </summary>
    public void AndroidCallBack(string param)
    {
        if(sdkSys != null)
        {
          sdkSys.CallBack(param);  
        }
        
    }
   
}
