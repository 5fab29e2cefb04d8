/// <summary>
/// How a hit is shown: normal, critical, headshot, or a critical headshot.
/// </summary>
public enum DamageType
{
    Normal = 0,
    Crit,
    HeadShot,
    HeadCirt,
}
