/// <summary>
/// Casts a skill through the agent's SkillLauncher. With AutoRelease and SkillId 0 the launcher's
/// AI graph picks the skill. IsCastAnimationEnd turns true once the cast animation is over, which
/// can be before the skill itself ends.
/// </summary>
public class AgentActionReleaseSkill : AgentAction
{
    public int SkillId;
    public bool AutoRelease;
    public bool IsCastAnimationEnd;

    public AgentActionReleaseSkill() : base(AgentActionFactory.Type.ReleaseSkill)
    {
    }

    public override void Reset()
    {
        base.Reset();
        SkillId = 0;
        AutoRelease = true;
        IsCastAnimationEnd = false;
    }
}
