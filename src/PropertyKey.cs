/// <summary>
/// The facts an agent's WorldState holds, read by its planner. Count is the number of keys.
/// </summary>
public enum PropertyKey
{
    Start = 0,          // the agent does nothing
    Event,              // the type of the last fact added to memory
    Wait,               // the agent should stand still for WaitTime seconds
    WaitTime,
    SeeEnemy,
    LookingAtTarget,
    AheadOfEnemy,
    EnemyLookingAtMe,
    InWeaponRange,
    InMeleeRange,
    InPatrolRange,
    LossTarget,
    RotateShoot,
    FightBack,          // the agent turns on whoever injures it
    WeaponLoaded,
    UseGadget,
    AtTargetPos,
    TargetNode,         // the position the agent is to go to
    KillTarget,
    UseWorldObject,
    PlayAnim,
    InDodge,
    Count,
}
