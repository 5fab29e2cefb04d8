using UnityEngine;

/// <summary>
/// Runs toward the target until the eyes report it in weapon range. The walk is aimed again once
/// the target has moved two metres from where it was.
/// </summary>
public class GOAPActionGoToTarget : GOAPAction
{
    private AgentActionGoTo action;
    private Vector3 aimedAt;

    public GOAPActionGoToTarget(Agent owner) : base(GOAPActionType.GotoTarget, owner, 2)
    {
        WorldEffects.SetProperty(PropertyKey.InWeaponRange, true);
    }

    public override bool ValidateContextPreconditions()
    {
        return Owner.NavMeshAgent != null && GetTarget() != null;
    }

    public override void Activate()
    {
        Follow(GetTarget());
    }

    public override void Update()
    {
        Agent target = GetTarget();
        if (target != null && (action == null || !action.IsActive() || (target.Position - aimedAt).sqrMagnitude > 4))
        {
            Follow(target);
        }
    }

    public override void Deactivate()
    {
        if (action != null && action.IsActive())
        {
            action.SetFailed();
        }
        action = null;
    }

    public override bool ValidateAction()
    {
        return GetTarget() != null;
    }

    public override bool IsActionComplete()
    {
        WorldStateProperty inRange = Owner.WorldState.GetProperty(PropertyKey.InWeaponRange);
        return inRange != null && inRange.GetBool();
    }

    private void Follow(Agent target)
    {
        Deactivate();
        aimedAt = target.Position;
        action = GoTo(aimedAt, true);
    }
}
