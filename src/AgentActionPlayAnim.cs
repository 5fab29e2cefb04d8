/// <summary>
/// Plays the animation AnimName over everything else; AnimStatePlayAnim carries it out.
/// </summary>
public class AgentActionPlayAnim : AgentAction
{
    public string AnimName;

    public AgentActionPlayAnim() : base(AgentActionFactory.Type.PlayAnim)
    {
    }

    public override void Reset()
    {
        base.Reset();
        AnimName = null;
    }
}
