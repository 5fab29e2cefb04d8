/// <summary>
/// The planner's actions. Agent keeps them in an array indexed by this value, so every type stays
/// below 28.
/// </summary>
public enum GOAPActionType
{
    Wait = 0,
    Goto,
    GotoTarget,
    Reload,
    Attack,
    Count,
}
