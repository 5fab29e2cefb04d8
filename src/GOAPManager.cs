using System.Collections.Generic;
using LuaInterface;

/// <summary>
/// An agent's goals. ManageGoals switches to the most relevant goal that a plan can be found for,
/// and drops the running goal once nothing makes it relevant; UpdateCurrentGoal runs the plan and
/// ends the goal when the plan is over or the goal is reached.
/// </summary>
public class GOAPManager
{
    private readonly Agent owner;
    private readonly List<GOAPGoal> goals = new List<GOAPGoal>();
    private readonly List<GOAPGoal> candidates = new List<GOAPGoal>();
    private static readonly System.Comparison<GOAPGoal> byRelevancy = (a, b) => b.GetRelevancy().CompareTo(a.GetRelevancy());

    public GOAPGoal CurrentGoal { get; private set; }

    public GOAPManager(Agent agent)
    {
        owner = agent;
    }

    public void AddGoal(GOAPGoalType type)
    {
        if (GetGoal(type) == null)
        {
            goals.Add(new GOAPGoal(type, owner));
        }
    }

    public GOAPGoal GetGoal(GOAPGoalType type)
    {
        for (int i = 0; i < goals.Count; i++)
        {
            if (goals[i].Type == type)
            {
                return goals[i];
            }
        }
        return null;
    }

    /// <summary>
    /// Starts the agent over with no goal running.
    /// </summary>
    public void Initialize()
    {
        Reset();
    }

    public void Reset()
    {
        if (CurrentGoal != null)
        {
            CurrentGoal.Deactivate();
            CurrentGoal = null;
        }
    }

    public void UpdateCurrentGoal()
    {
        if (CurrentGoal == null)
        {
            return;
        }
        if (AgentBlackBoard.BaseSettings.StopAI || !owner.IsAlive)
        {
            Reset();
            return;
        }
        CurrentGoal.Update();
        if (CurrentGoal.IsPlanOver() || CurrentGoal.IsSatisfied())
        {
            Reset();
        }
    }

    public void ManageGoals()
    {
        if (AgentBlackBoard.BaseSettings.StopAI || !owner.IsAlive)
        {
            return;
        }
        float currentRelevancy = 0;
        if (CurrentGoal != null)
        {
            currentRelevancy = CurrentGoal.GetRelevancy();
            if (currentRelevancy <= 0)
            {
                Reset();
            }
        }

        // Goals more relevant than the running one, most relevant first.
        candidates.Clear();
        for (int i = 0; i < goals.Count; i++)
        {
            if (goals[i] != CurrentGoal && goals[i].GetRelevancy() > currentRelevancy)
            {
                candidates.Add(goals[i]);
            }
        }
        candidates.Sort(byRelevancy);

        for (int i = 0; i < candidates.Count; i++)
        {
            GOAPGoal goal = candidates[i];
            goal.Prepare();
            if (goal.BuildPlan())
            {
                Reset();
                CurrentGoal = goal;
                CurrentGoal.Activate();
                if (owner.debugGOAP)
                {
                    Debugger.Log(owner.name + " goal " + goal.Type);
                }
                return;
            }
        }
    }
}
