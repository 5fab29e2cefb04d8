/// <summary>
/// Comparison of a skill's raise condition; SkillData.Parse maps '&lt;' to -1, '=' to 0 and '&gt;' to 1.
/// </summary>
public enum ECompareType
{
    LESSER = -1,
    EQUAL = 0,
    GREATER = 1,
}
