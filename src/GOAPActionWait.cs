using UnityEngine;

/// <summary>
/// Stands still for the world state's WaitTime seconds.
/// </summary>
public class GOAPActionWait : GOAPAction
{
    private float endTime;

    public GOAPActionWait(Agent owner) : base(GOAPActionType.Wait, owner, 1)
    {
        // Completing this action sets Wait to false in the world-state effects.
        WorldEffects.SetProperty(PropertyKey.Wait, false);
    }

    public override void Activate()
    {
        WorldStateProperty waitTime = Owner.WorldState.GetProperty(PropertyKey.WaitTime);
        // A missing WaitTime property means zero seconds, so the action completes on its first
        // check.
        endTime = Time.timeSinceLevelLoad + (waitTime != null ? waitTime.GetFloat() : 0);
        Owner.BlackBoard.Desires.WeaponTriggerOn = false;
    }

    public override bool IsActionComplete()
    {
        return Time.timeSinceLevelLoad >= endTime;
    }
}
