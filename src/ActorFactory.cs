using System;
using UnityEngine;
using LuaInterface;
using SkillSystem;
using Object = UnityEngine.Object;

/// <summary>
/// Builds actors from their model rows: a copy of the prefab at ModelRes.resPath under Resources,
/// named name when one is given. Heroes, enemies, bots and scene blocks are all built this way;
/// the prefab's components decide what the actor does.
/// </summary>
public class ActorFactory
{
    /// <summary>
    /// What a model shown in a menu does without: its AI, skills, path finding and body turning.
    /// </summary>
    private static readonly Type[] battleComponents =
    {
        typeof(ComponentSensors), typeof(ComponentEnemy), typeof(SkillLauncher),
        typeof(NavMeshAgent), typeof(NavMeshObstacle), typeof(ComponentBody),
    };

    public static ActorFactory Instance { get; private set; }

    public ActorFactory()
    {
        Instance = this;
    }

    /// <summary>
    /// The agent of a player's role is an Actor.
    /// </summary>
    public GameObject CreatePlayer(int modelID, string name)
    {
        GameObject go = Create(modelID, name);
        Agent agent = go != null ? go.GetComponent<Agent>() : null;
        if (agent != null)
        {
            agent.AgentType = EAgentType.Actor;
        }
        return go;
    }

    public GameObject CreateEnemy(int modelID, string name)
    {
        return Create(modelID, name);
    }

    public GameObject CreateSceneBlock(int modelID, string name)
    {
        return Create(modelID, name);
    }

    public void DestroyActor(GameObject go)
    {
        Object.Destroy(go);
    }

    /// <summary>
    /// Strips a model spawned for a menu down to what it shows.
    /// </summary>
    public void InitUIComponent(GameObject go)
    {
        for (int i = 0; i < battleComponents.Length; i++)
        {
            Component comp = go.GetComponent(battleComponents[i]);
            if (comp != null)
            {
                Object.Destroy(comp);
            }
        }
    }

    public void UnInitialize()
    {
        Instance = null;
    }

    private GameObject Create(int modelID, string name)
    {
        ModelRes res = DataCenter.Instance.ModelResDB[modelID];
        GameObject prefab = res != null ? Resources.Load(res.resPath) as GameObject : null;
        if (prefab == null)
        {
            Debugger.LogWarning("ActorFactory: no model for id " + modelID);
            return null;
        }
        GameObject go = Object.Instantiate(prefab) as GameObject;
        if (!string.IsNullOrEmpty(name))
        {
            go.name = name;
        }
        return go;
    }
}
