/// <summary>
/// What a skill's impact changes; the skill table's impactType holds the number.
/// </summary>
public enum ESkillImpactType
{
    None = 0,
    HP = 1,
}
