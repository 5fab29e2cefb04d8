using System.Collections.Generic;

/// <summary>
/// Holds and frees the AI of the level's agents, for guide steps, cut-ins and the end of a battle.
/// While held no planner starts a goal and every agent but the player's own stands still.
/// </summary>
public class AISystem
{
    public static AISystem Instance { get; private set; }

    public AISystem()
    {
        Instance = this;
    }

    public void PauseAllAI()
    {
        AgentBlackBoard.BaseSettings.StopAI = true;
        StopAgents(true);
    }

    public void ResumeAllAI()
    {
        AgentBlackBoard.BaseSettings.StopAI = false;
        StopAgents(false);
    }

    public void Dispose()
    {
        AgentBlackBoard.BaseSettings.StopAI = false;
        Instance = null;
    }

    private void StopAgents(bool stop)
    {
        List<Agent> agents = LevelActorMgr.Instance.GetActorList();
        for (int i = 0; i < agents.Count; i++)
        {
            if (agents[i] != null && !agents[i].IsOwner)
            {
                agents[i].Stop(stop);
            }
        }
    }
}
