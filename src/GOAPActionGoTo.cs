/// <summary>
/// Walks to the world state's TargetNode, at a run once an enemy has shown itself.
/// </summary>
public class GOAPActionGoTo : GOAPAction
{
    private AgentActionGoTo action;

    public GOAPActionGoTo(Agent owner) : base(GOAPActionType.Goto, owner, 1)
    {
        WorldEffects.SetProperty(PropertyKey.AtTargetPos, true);
    }

    public override bool ValidateContextPreconditions()
    {
        return Owner.NavMeshAgent != null && Owner.WorldState.IsSet(PropertyKey.TargetNode);
    }

    public override void Activate()
    {
        action = GoTo(Owner.WorldState.GetProperty(PropertyKey.TargetNode).GetVector(), Owner.BlackBoard.DangerousEnemy != null);
    }

    public override void Deactivate()
    {
        // A walk still under way is called off.
        if (action != null && action.IsActive())
        {
            action.SetFailed();
        }
        action = null;
    }

    public override bool ValidateAction()
    {
        return action != null && !action.IsFailed();
    }

    public override bool IsActionComplete()
    {
        return action != null && action.IsSuccess();
    }
}
