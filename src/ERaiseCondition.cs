/// <summary>
/// What a skill's raise condition measures; the first number of the skill table's raiseCondition.
/// </summary>
public enum ERaiseCondition
{
    NONE = 0,
    HPLimit = 1,
    Distance = 2,
}
