using UnityEngine;

/// <summary>
/// A set of world-state properties, at most one per key: an agent's view of the world, or the
/// preconditions, effects and wanted state of the planner's actions and goals.
/// </summary>
public class WorldState
{
    private readonly WorldStateProperty[] properties = new WorldStateProperty[(int)PropertyKey.Count];

    public int Count { get; private set; }

    public WorldStateProperty GetProperty(PropertyKey key)
    {
        return properties[(int)key];
    }

    public bool IsSet(PropertyKey key)
    {
        return properties[(int)key] != null;
    }

    public void SetProperty(PropertyKey key, bool value)
    {
        Get(key).Set(value);
    }

    public void SetProperty(PropertyKey key, float value)
    {
        Get(key).Set(value);
    }

    public void SetProperty(PropertyKey key, Vector3 value)
    {
        Get(key).Set(value);
    }

    public void SetProperty(PropertyKey key, EventTypes value)
    {
        Get(key).Set(value);
    }

    public void SetProperty(WorldStateProperty prop)
    {
        Get(prop.PropKey).CopyFrom(prop);
    }

    public void RemoveProperty(PropertyKey key)
    {
        WorldStateProperty prop = properties[(int)key];
        if (prop != null)
        {
            properties[(int)key] = null;
            WorldStatePropertyFactory.Return(prop);
            Count--;
        }
    }

    /// <summary>
    /// Drops every property and gives it back to the factory.
    /// </summary>
    public void Reset()
    {
        for (int i = 0; i < properties.Length; i++)
        {
            RemoveProperty((PropertyKey)i);
        }
    }

    public void CopyFrom(WorldState other)
    {
        Reset();
        for (int i = 0; i < properties.Length; i++)
        {
            if (other.properties[i] != null)
            {
                SetProperty(other.properties[i]);
            }
        }
    }

    /// <summary>
    /// True when this state sets the key to the same value as prop.
    /// </summary>
    public bool Matches(WorldStateProperty prop)
    {
        WorldStateProperty own = properties[(int)prop.PropKey];
        return own != null && own.SameValue(prop);
    }

    private WorldStateProperty Get(PropertyKey key)
    {
        WorldStateProperty prop = properties[(int)key];
        if (prop == null)
        {
            prop = WorldStatePropertyFactory.Create(key);
            properties[(int)key] = prop;
            Count++;
        }
        return prop;
    }
}
