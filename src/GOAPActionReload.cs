/// <summary>
/// Reloads the current weapon and waits until the weapon is ready again.
/// </summary>
public class GOAPActionReload : GOAPAction
{
    private AgentAction action;

    public GOAPActionReload(Agent owner) : base(GOAPActionType.Reload, owner, 1)
    {
        // Completing this action makes WeaponLoaded true. That effect is what lets the planner
        // choose it.
        WorldEffects.SetProperty(PropertyKey.WeaponLoaded, true);
    }

    public override bool ValidateContextPreconditions()
    {
        return Owner.WeaponComponent != null && Owner.WeaponComponent.GetCurrentWeapon() != null;
    }

    public override void Activate()
    {
        // The trigger is released first, so the agent does not keep firing while the reload runs.
        Owner.BlackBoard.Desires.WeaponTriggerOn = false;
        action = AgentActionFactory.Create(AgentActionFactory.Type.Reload);
        Owner.BlackBoard.ActionAdd(action);
    }

    public override void Deactivate()
    {
        action = null;
    }

    public override bool ValidateAction()
    {
        // The action becomes invalid once Deactivate clears it or once it reports failure.
        return action != null && !action.IsFailed();
    }

    public override bool IsActionComplete()
    {
        // WeaponComponent is not null-checked here. It relies on ValidateContextPreconditions
        // having passed.
        WeaponBase weapon = Owner.WeaponComponent.GetCurrentWeapon();
        // Completion also waits for the weapon to stop being busy. A missing weapon does not block
        // completion.
        return action != null && !action.IsActive() && (weapon == null || !weapon.IsBusy());
    }
}
