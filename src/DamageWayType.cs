/// <summary>
/// Where damage came from (伤害来源): a normal hit, or a collision such as a unit destroying itself.
/// </summary>
public enum DamageWayType
{
    Normal = 0,
    Collision,
}
