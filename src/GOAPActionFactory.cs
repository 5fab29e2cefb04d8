/// <summary>
/// Builds the planner's action of each type for an agent.
/// </summary>
public static class GOAPActionFactory
{
    public static GOAPAction CreateAction(Agent owner, GOAPActionType type)
    {
        switch (type)
        {
            case GOAPActionType.Wait: return new GOAPActionWait(owner);
            case GOAPActionType.Goto: return new GOAPActionGoTo(owner);
            case GOAPActionType.GotoTarget: return new GOAPActionGoToTarget(owner);
            case GOAPActionType.Reload: return new GOAPActionReload(owner);
            case GOAPActionType.Attack: return new GOAPActionAttack(owner);
        }
        return null;
    }
}
