/// <summary>
/// A direction relative to the agent's facing.
/// </summary>
public enum DirectionType
{
    Forward = 0,
    Backward,
    Left,
    Right,
}

/// <summary>
/// A dodge roll in Direction; AnimStateRoll carries it out.
/// </summary>
public class AgentActionRoll : AgentAction
{
    public DirectionType Direction;

    public AgentActionRoll() : base(AgentActionFactory.Type.Roll)
    {
    }

    public override void Reset()
    {
        base.Reset();
        Direction = DirectionType.Forward;
    }
}
