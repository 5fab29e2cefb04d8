using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Something an agent wants: a wanted world state and how much it matters now (its relevancy).
/// When chosen, the goal prepares the world state, AStarGOAPMap finds the plan and the goal runs its
/// actions one after the other.
/// - Wait: stand still while the eyes ask for it.
/// - KillTarget: fight the enemy in sight.
/// - Alert: go where an enemy last showed itself, fired or hit from.
/// - Patrol: walk between the patrol points.
/// </summary>
public class GOAPGoal
{
    public GOAPGoalType Type { get; private set; }
    public Agent Owner { get; private set; }
    public WorldState GoalState { get; private set; }

    private readonly List<GOAPAction> plan = new List<GOAPAction>();
    private int step;
    private bool failed;
    private int patrolIndex = -1;
    private float alertFactTime = -1;

    public GOAPGoal(GOAPGoalType type, Agent owner)
    {
        Type = type;
        Owner = owner;
        GoalState = new WorldState();
        switch (type)
        {
            case GOAPGoalType.Wait:
                GoalState.SetProperty(PropertyKey.Wait, false);
                break;
            case GOAPGoalType.KillTarget:
                GoalState.SetProperty(PropertyKey.KillTarget, true);
                break;
            default:
                GoalState.SetProperty(PropertyKey.AtTargetPos, true);
                break;
        }
    }

    public float GetRelevancy()
    {
        bool seeEnemy = IsTrue(PropertyKey.SeeEnemy) && Owner.BlackBoard.VisibleTarget != null;
        switch (Type)
        {
            case GOAPGoalType.Wait:
                return IsTrue(PropertyKey.Wait) ? 0.9f : 0;
            case GOAPGoalType.KillTarget:
                return seeEnemy ? 0.8f : 0;
            case GOAPGoalType.Alert:
                // A fact already followed up counts no more once its walk is over.
                Fact fact = GetAlertFact();
                return (!seeEnemy && fact != null && (plan.Count > 0 || fact.CreateTime != alertFactTime)) ? 0.5f : 0;
            case GOAPGoalType.Patrol:
                return (!seeEnemy && Owner.BlackBoard.PatrolPoint != null && Owner.BlackBoard.PatrolPoint.Length > 0) ? 0.2f : 0;
        }
        return 0;
    }

    public bool IsSatisfied()
    {
        for (int i = 0; i < (int)PropertyKey.Count; i++)
        {
            WorldStateProperty prop = GoalState.GetProperty((PropertyKey)i);
            if (prop != null && !Owner.WorldState.Matches(prop))
            {
                return false;
            }
        }
        return true;
    }

    /// <summary>
    /// Sets the world state up for a new plan: the target not yet beaten, a new place to go.
    /// </summary>
    public void Prepare()
    {
        switch (Type)
        {
            case GOAPGoalType.KillTarget:
                Owner.WorldState.SetProperty(PropertyKey.KillTarget, false);
                break;
            case GOAPGoalType.Alert:
                Fact fact = GetAlertFact();
                alertFactTime = fact.CreateTime;
                Owner.WorldState.SetProperty(PropertyKey.TargetNode, fact.Position);
                Owner.WorldState.SetProperty(PropertyKey.AtTargetPos, false);
                break;
            case GOAPGoalType.Patrol:
                Vector3[] points = Owner.BlackBoard.PatrolPoint;
                patrolIndex = (patrolIndex + 1) % points.Length;
                // A random spot within PatrolRadius of the point.
                Vector3 offset = Quaternion.Euler(0, Random.Range(0f, 360f), 0) * Vector3.forward * Random.Range(0f, Owner.BlackBoard.PatrolRadius);
                Owner.WorldState.SetProperty(PropertyKey.TargetNode, points[patrolIndex] + offset);
                Owner.WorldState.SetProperty(PropertyKey.AtTargetPos, false);
                break;
        }
    }

    public bool BuildPlan()
    {
        plan.Clear();
        return AStarGOAPMap.FindPlan(Owner, GoalState, plan) && plan.Count > 0;
    }

    public void Activate()
    {
        step = 0;
        failed = false;
        plan[0].Activate();
    }

    public void Deactivate()
    {
        if (step < plan.Count)
        {
            plan[step].Deactivate();
        }
        plan.Clear();
        step = 0;
    }

    /// <summary>
    /// Runs the current action; a finished one writes its effects and hands over to the next, whose
    /// preconditions must then hold.
    /// </summary>
    public void Update()
    {
        if (failed || step >= plan.Count)
        {
            return;
        }
        GOAPAction action = plan[step];
        if (!action.ValidateAction())
        {
            failed = true;
            return;
        }
        action.Update();
        if (!action.IsActionComplete())
        {
            return;
        }
        action.ApplyEffects(Owner.WorldState);
        action.Deactivate();
        step++;
        if (step < plan.Count)
        {
            GOAPAction next = plan[step];
            if (!next.ValidateContextPreconditions() || !next.PreconditionsHold(Owner.WorldState))
            {
                failed = true;
                return;
            }
            next.Activate();
        }
    }

    public bool IsPlanOver()
    {
        return failed || step >= plan.Count;
    }

    private bool IsTrue(PropertyKey key)
    {
        WorldStateProperty prop = Owner.WorldState.GetProperty(key);
        return prop != null && prop.Type == WorldStateProperty.PropType.Bool && prop.GetBool();
    }

    private Fact GetAlertFact()
    {
        Fact fact = Owner.Memory.GetValidFact(EventTypes.EnemyInjuredMe);
        if (fact == null)
        {
            fact = Owner.Memory.GetValidFact(EventTypes.EnemyFire);
        }
        if (fact == null)
        {
            fact = Owner.Memory.GetValidFact(EventTypes.EnemyLost);
        }
        return fact;
    }
}
