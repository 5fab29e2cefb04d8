using UnityEngine;

/// <summary>
/// Something an agent has learned: an event, the agent it concerns and where. It counts only after
/// Delay seconds and is forgotten LiveTime seconds after it was made.
/// </summary>
public class Fact
{
    public EventTypes Type { get; private set; }
    public Agent Agent;
    public Vector3 Position;
    public float Delay;
    public float LiveTime;
    public float CreateTime;

    public void Init(EventTypes type)
    {
        Type = type;
        Agent = null;
        Position = Vector3.zero;
        Delay = 0;
        LiveTime = 0;
        CreateTime = Time.timeSinceLevelLoad;
    }

    /// <summary>
    /// The delay has passed and the fact is not yet forgotten.
    /// </summary>
    public bool IsValid()
    {
        float age = Time.timeSinceLevelLoad - CreateTime;
        return age >= Delay && !IsExpired();
    }

    public bool IsExpired()
    {
        return Time.timeSinceLevelLoad - CreateTime > LiveTime;
    }
}
