/// <summary>
/// The kind of close attack; skill nodes give it as a number.
/// </summary>
public enum MeleeType
{
    Normal = 0,
}

/// <summary>
/// A close attack on Target. The agent turns to it; the skill that asked for it deals the damage.
/// </summary>
public class AgentActionMelee : AgentAction
{
    public Agent Target;
    public MeleeType MeleeType;

    public AgentActionMelee() : base(AgentActionFactory.Type.Melee)
    {
    }

    public override void Reset()
    {
        base.Reset();
        Target = null;
        MeleeType = MeleeType.Normal;
    }
}
