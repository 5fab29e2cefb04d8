/// <summary>
/// What a Fact in an agent's memory reports. The latest one is also the agent's Event world-state
/// property.
/// </summary>
public enum EventTypes
{
    None = 0,
    EnemySee,
    EnemyLost,
    EnemyFire,
    EnemyInjuredMe,
    Died,
}
