/*
 * Registry of the level's agents, kept both as a map from guid to agent and as a list in insertion
 * order. A guid of 0 passed to AddActor is replaced by the next value of a static counter that
 * starts at 1. UnInitialize empties both collections, resets the counter and drops the singleton,
 * so the next Instance access builds a fresh manager.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 关卡角色管理器,角色管理器单元,该单元负责 玩家 + NPC + 怪 + Boss
/// </summary>
public class LevelActorMgr : IInitializeable
{
    private static LevelActorMgr s_instance;

    private LevelActorMgr()
    {

    }

    public static LevelActorMgr Instance
    {
        get
        {
            if (s_instance == null)
            {
                s_instance = new LevelActorMgr();
            }

            return s_instance;
        }
    }

    public void Initialize()
    {

    }

    public void UnInitialize()
    {
        actorList.Clear();
        actorsToRemoveList.Clear();
        actors.Clear();
        actorCount = 0;
        s_instance = null;
    }

    /// <summary>
    /// 添加角色
    /// </summary>
    /// <param name="actor"></param>
    /// <param name="guid"></param>
    public void AddActor(Agent actor, ulong guid = 0)
    {
        // An existing guid is overwritten in the map, while the list still appends the agent.
        ulong checkedGuid = GenerateGuid(guid);
        actors[checkedGuid] = actor;
        actorList.Add(actor);
    }

    /// <summary>
    /// 移除角色
    /// </summary>
    /// <param name="guid"></param>
    public void RemoveActor(ulong guid)
    {
        // The agent leaves the list only if the guid maps to one, and List.Remove drops only its
        // first occurrence.
        Agent actor = GetActor(guid);
        if (actor != null)
            actorList.Remove(actor);
        actors.Remove(guid);
    }

    /// <summary>
    /// 移除角色
    /// </summary>
    /// <param name="actor"></param>
    public void RemoveActor(Agent actor)
    {
        actorList.Remove(actor);
        actorsToRemoveList.Clear();
        // Keys are gathered first because a Dictionary cannot be changed while it is being
        // enumerated. Every guid mapped to this agent is then removed.
        foreach (var item in actors)
        {
            if (item.Value == actor)
            {
                actorsToRemoveList.Add(item.Key);
            }
        }
        for (int i = 0; i < actorsToRemoveList.Count; ++i)
        {
            actors.Remove(actorsToRemoveList[i]);
        }
    }

    public List<Agent> GetActorList()
    {
        return actorList;
    }

    public Agent[] GetActorGrpForTestGM()
    {
        return actorList.ToArray();
    }

    /// <summary>
    /// 获得角色
    /// </summary>
    /// <param name="guid"></param>
    public Agent GetActor(ulong guid)
    {
        Agent actor = null;
        if (actors.ContainsKey(guid))
        {
            actor = actors[guid];
        }
        return actor;
    }

    /// <summary>
    /// 获得玩家
    /// </summary>
    /// <returns></returns>
    public Agent GetHero()
    {
        // The hero is the agent whose guid equals the player data's ID, so it must have been added
        // under that guid.
        PlayerDataComp dc = DataCenter.Instance.GetPlayerDataComp();
        ulong guid = dc.GetID();
        return GetActor(guid);
    }

    /// <summary>
    /// Unlike UnInitialize, this leaves the guid counter and the instance in place.
    /// </summary>
    public void RemoveAllActor()
    {
        actors.Clear();
        actorList.Clear();
    }

    public void DestroyAllActors()
    {
        RemoveAllActor();
    }

    private ulong GenerateGuid(ulong guid)
    {
        ulong needGuid = guid;
        if (guid == 0)
        {
            ++actorCount;
            needGuid = actorCount;
        }
        return needGuid;
    }

    private Dictionary<ulong, Agent> actors = new Dictionary<ulong, Agent>();
    private List<Agent> actorList = new List<Agent>();
    private List<ulong> actorsToRemoveList = new List<ulong>();
    private static ulong actorCount = 0;
}
