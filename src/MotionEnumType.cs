/// <summary>
/// The way an agent is moving at the moment, kept in its blackboard.
/// </summary>
public enum MotionEnumType
{
    None = 0,
    Walk,
    Run,
    Sprint,
    Roll,
}
