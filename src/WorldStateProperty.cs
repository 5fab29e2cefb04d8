using UnityEngine;

/// <summary>
/// One value of a WorldState: a bool, a float, a position or an event, under its key. Instances come
/// from WorldStatePropertyFactory and go back to it when the state drops them.
/// </summary>
public class WorldStateProperty
{
    public enum PropType
    {
        Bool,
        Float,
        Vector,
        Event,
    }

    public PropertyKey PropKey;
    public PropType Type;

    private bool boolValue;
    private float floatValue;
    private Vector3 vectorValue;
    private EventTypes eventValue;

    public bool GetBool()
    {
        return boolValue;
    }

    public float GetFloat()
    {
        return floatValue;
    }

    public Vector3 GetVector()
    {
        return vectorValue;
    }

    public EventTypes GetEvent()
    {
        return eventValue;
    }

    public void Set(bool value)
    {
        Type = PropType.Bool;
        boolValue = value;
    }

    public void Set(float value)
    {
        Type = PropType.Float;
        floatValue = value;
    }

    public void Set(Vector3 value)
    {
        Type = PropType.Vector;
        vectorValue = value;
    }

    public void Set(EventTypes value)
    {
        Type = PropType.Event;
        eventValue = value;
    }

    public void CopyFrom(WorldStateProperty other)
    {
        PropKey = other.PropKey;
        Type = other.Type;
        boolValue = other.boolValue;
        floatValue = other.floatValue;
        vectorValue = other.vectorValue;
        eventValue = other.eventValue;
    }

    /// <summary>
    /// Same type and same value; positions count as equal within a centimetre.
    /// </summary>
    public bool SameValue(WorldStateProperty other)
    {
        if (other == null || Type != other.Type)
        {
            return false;
        }
        switch (Type)
        {
            case PropType.Bool: return boolValue == other.boolValue;
            case PropType.Float: return floatValue == other.floatValue;
            case PropType.Vector: return (vectorValue - other.vectorValue).sqrMagnitude < 0.0001f;
        }
        return eventValue == other.eventValue;
    }
}
