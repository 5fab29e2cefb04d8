using UnityEngine;

/// <summary>
/// A step the planner can put in a plan: what must hold before it (WorldPreconditions), what holds
/// after it (WorldEffects) and what it costs. Once planned it drives the agent through AgentActions
/// until IsActionComplete; its effects then go into the agent's world state.
/// </summary>
public abstract class GOAPAction
{
    public GOAPActionType Type { get; private set; }
    public Agent Owner { get; private set; }
    public WorldState WorldPreconditions { get; private set; }
    public WorldState WorldEffects { get; private set; }
    public float Cost { get; private set; }

    protected GOAPAction(GOAPActionType type, Agent owner, float cost)
    {
        Type = type;
        Owner = owner;
        Cost = cost;
        WorldPreconditions = new WorldState();
        WorldEffects = new WorldState();
    }

    /// <summary>
    /// What the world state cannot tell: a target to shoot, a weapon, a nav mesh agent.
    /// </summary>
    public virtual bool ValidateContextPreconditions()
    {
        return true;
    }

    public virtual void Activate()
    {
    }

    public virtual void Deactivate()
    {
    }

    public virtual void Update()
    {
    }

    public abstract bool IsActionComplete();

    /// <summary>
    /// Whether the running action still makes sense; false makes its goal plan again.
    /// </summary>
    public virtual bool ValidateAction()
    {
        return true;
    }

    public bool PreconditionsHold(WorldState state)
    {
        for (int i = 0; i < (int)PropertyKey.Count; i++)
        {
            WorldStateProperty prop = WorldPreconditions.GetProperty((PropertyKey)i);
            if (prop != null && !state.Matches(prop))
            {
                return false;
            }
        }
        return true;
    }

    public void ApplyEffects(WorldState state)
    {
        for (int i = 0; i < (int)PropertyKey.Count; i++)
        {
            WorldStateProperty prop = WorldEffects.GetProperty((PropertyKey)i);
            if (prop != null)
            {
                state.SetProperty(prop);
            }
        }
    }

    /// <summary>
    /// The target the agent fights: the one in sight, else the one that last threatened it.
    /// </summary>
    protected Agent GetTarget()
    {
        Agent target = Owner.BlackBoard.VisibleTarget;
        if (target == null || !target.IsAlive)
        {
            target = Owner.BlackBoard.DangerousEnemy;
        }
        return (target != null && target.IsAlive) ? target : null;
    }

    /// <summary>
    /// Queues a walk to pos, at a run when running is set.
    /// </summary>
    protected AgentActionGoTo GoTo(Vector3 pos, bool running)
    {
        AgentActionGoTo action = AgentActionFactory.Create(AgentActionFactory.Type.Goto) as AgentActionGoTo;
        action.FinalPosition = pos;
        action.Motion = running ? MotionEnumType.Run : MotionEnumType.Walk;
        Owner.BlackBoard.ActionAdd(action);
        return action;
    }
}
