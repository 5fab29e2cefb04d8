using System.Collections.Generic;

/// <summary>
/// Hands out agent actions from one pool per type. AgentBlackBoard gives finished actions back
/// through Return.
/// </summary>
public static class AgentActionFactory
{
    public enum Type
    {
        Attack = 0,
        Death,
        Injury,
        WeaponChange,
        Reload,
        ReleaseSkill,
        EarlyWarning,
        Goto,
        Melee,
        PlayAnim,
        Roll,
        Rotate,
        Suicide,
        /// <summary>
        /// Count is not an action; it sizes the pool array, so new types must go before it.
        /// </summary>
        Count,
    }

    /// <summary>
    /// A slot stays null until the first action of that type is returned.
    /// </summary>
    private static readonly Stack<AgentAction>[] pools = new Stack<AgentAction>[(int)Type.Count];

    public static AgentAction Create(Type type)
    {
        Stack<AgentAction> pool = pools[(int)type];
        AgentAction action = (pool != null && pool.Count > 0) ? pool.Pop() : New(type);
        // Reset runs on pooled and new actions alike, so every caller starts from a clean action.
        action.Reset();
        return action;
    }

    public static void Return(AgentAction action)
    {
        int index = (int)action.Type;
        if (pools[index] == null)
        {
            pools[index] = new Stack<AgentAction>();
        }
        // Each push makes the action available to exactly one later Create, so an action must be
        // returned only once.
        pools[index].Push(action);
    }

    /// <summary>
    /// True for actions that are over as soon as their handlers have seen them; the others last
    /// until a handler ends them.
    /// </summary>
    public static bool IsInstant(Type type)
    {
        switch (type)
        {
            case Type.Goto:
            case Type.Reload:
            case Type.ReleaseSkill:
            case Type.PlayAnim:
            case Type.Roll:
                return false;
        }
        return true;
    }

    private static AgentAction New(Type type)
    {
        switch (type)
        {
            case Type.Attack: return new AgentActionAttack();
            case Type.Death: return new AgentActionDeath();
            case Type.Injury: return new AgentActionInjury();
            case Type.WeaponChange: return new AgentActionWeaponChange();
            case Type.ReleaseSkill: return new AgentActionReleaseSkill();
            case Type.EarlyWarning: return new AgentActionEarlyWarning();
            case Type.Goto: return new AgentActionGoTo();
            case Type.Melee: return new AgentActionMelee();
            case Type.PlayAnim: return new AgentActionPlayAnim();
            case Type.Roll: return new AgentActionRoll();
            case Type.Rotate: return new AgentActionRotate();
        }
        // Types without their own subclass, such as Reload and Suicide, get a plain action that
        // carries only its type.
        return new AgentAction(type);
    }
}
