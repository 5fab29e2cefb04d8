/// <summary>
/// The side an agent turns to.
/// </summary>
public enum RotationType
{
    Left = 0,
    Right,
}

/// <summary>
/// A turn toward the desired rotation, queued by ComponentBody once the body lags behind it.
/// </summary>
public class AgentActionRotate : AgentAction
{
    public RotationType Rotation;

    public AgentActionRotate() : base(AgentActionFactory.Type.Rotate)
    {
    }

    public override void Reset()
    {
        base.Reset();
        Rotation = RotationType.Left;
    }
}
