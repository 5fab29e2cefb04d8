/*
 * On scene start, waits one frame, installs and enters the level named by s_levelID, passes the
 * Lua OnLevelWasLoaded function to SceneMgr, then initialises the battle and loads its UI.
 */
using UnityEngine;
using System.Collections;
using LuaInterface;

public class GameAppInstaller : MonoBehaviour
{
    [SerializeField]
    private int levelID;
    public static int s_levelID;
    public void Awake()
    {
        // A zero levelID leaves s_levelID unchanged, so a value set earlier persists.
        if (levelID != 0)
            s_levelID = levelID; 
    }

    public void Start()
    {
        Client.StartMonoCoroutine( OnStartScene() );
    }

    //测试接口
    public void SetTestLevelID(int id)
    {
        // Changes only the serialized field; s_levelID is copied from it only in Awake.
        this.levelID = id;
    }

    private IEnumerator OnStartScene()
    {
        yield return null;
        LevelSys.Instance.InstallScene( s_levelID );
        LuaFunction levelLoaded = LuaClient.GetMainState().GetFunction("OnLevelWasLoaded", true);
        SceneMgr.Instance.OnLevelWasLoaded(s_levelID, levelLoaded);
        LevelSys.Instance.Enter();

        BattleMgr.Ins.Init();
        BattleMgr.Ins.LoadUI();
    }
}
