/// <summary>
/// The planner's goals.
/// </summary>
public enum GOAPGoalType
{
    Wait = 0,
    KillTarget,
    Alert,
    Patrol,
}
