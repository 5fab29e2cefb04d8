/// <summary>
/// What kind of unit an Agent is. Player is the default of every agent; Actor marks the locally
/// controlled hero, Objects and Laser the scene objects that do not count as enemies.
/// </summary>
public enum EAgentType
{
    Player = 0,
    Actor,
    Objects,
    Tank,
    Laser,
}
