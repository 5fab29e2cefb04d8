using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using LuaInterface;

/// <summary>
/// Scene switching between the hall scene "Main" and the battle scenes (LevelDataInfo.SceneName).
/// LoadLevel first closes the scene being left (the battle through LevelSys.Exit and BattleMgr, or
/// the hall screens through HallSys) and destroys the screens still waiting to be destroyed, then
/// asks the engine for the scene. OnLevelWasLoaded tells Lua and routes the loaded scene: the hall
/// to HallSys, a battle to its level, for which it sets up the ProjectileManager before
/// GameAppInstaller enters the level.
/// </summary>
public class SceneMgr
{
    public const string HALL_SCENE = "Main";

    public static SceneMgr Instance;

    private Client m_client;

    private int m_curLevelId;

    private bool m_inHall;

    /// <summary>
    /// Closed screens that destroy themselves after a delay (DestroyAsset); a scene switch destroys
    /// them at once.
    /// </summary>
    private List<GameObject> m_autoDestructs = new List<GameObject>();

    public SceneMgr(Client client)
    {
        m_client = client;
        Instance = this;
    }

    public void LoadLevel(string name)
    {
        if (LevelSys.Instance != null && LevelSys.Instance.IsActive())
        {
            LevelSys.Instance.Exit();
            BattleMgr.Ins.Close();
            // The hold a battle's end puts on the AI ends with that battle.
            AISystem.Instance.ResumeAllAI();
        }
        if (m_inHall)
        {
            m_inHall = false;
            HallSys.Instance.UnInit();
        }
        m_curLevelId = name == HALL_SCENE ? 0 : LevelSys.Instance.GetCurLevelID();
        DestroyAutoDestructs();
        SceneManager.LoadScene(name);
    }

    /// <summary>
    /// level is a scene index (from Client) or a level id (from GameAppInstaller); a battle scene
    /// whose installer gives no level id belongs to the level LevelSys.GotoScene chose.
    /// </summary>
    public void OnLevelWasLoaded(int level, LuaFunction luaFunction)
    {
        if (luaFunction != null)
        {
            luaFunction.BeginPCall();
            luaFunction.Push(level);
            luaFunction.PCall();
            luaFunction.EndPCall();
        }

        if (SceneManager.GetActiveScene().name == HALL_SCENE)
        {
            m_curLevelId = 0;
            m_inHall = true;
            HallSys.Instance.Init();
        }
        else
        {
            m_curLevelId = DataCenter.Instance.LevelAttrDB[level] != null ? level : LevelSys.Instance.GetCurLevelID();
            if (ProjectileManager.Instance == null)
            {
                new GameObject("ProjectileManager").AddComponent<ProjectileManager>();
            }
        }
    }

    public int GetCurLevelId()
    {
        return m_curLevelId;
    }

    public void AddAutoDestruct(GameObject go)
    {
        if (!m_autoDestructs.Contains(go))
        {
            m_autoDestructs.Add(go);
        }
    }

    public void RemoveAutoDestruct(GameObject go)
    {
        m_autoDestructs.Remove(go);
    }

    private void DestroyAutoDestructs()
    {
        for (int i = 0; i < m_autoDestructs.Count; i++)
        {
            if (m_autoDestructs[i] != null)
            {
                GameObject.Destroy(m_autoDestructs[i]);
            }
        }
        m_autoDestructs.Clear();
    }

    public void Dispose()
    {
        DestroyAutoDestructs();
        m_client = null;
        Instance = null;
    }
}
