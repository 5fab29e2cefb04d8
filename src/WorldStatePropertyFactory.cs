using System.Collections.Generic;

/// <summary>
/// Pool of world-state properties. The planner copies states on every step of its search, so
/// Client fills the pool once at start.
/// </summary>
public static class WorldStatePropertyFactory
{
    private static readonly Stack<WorldStateProperty> pool = new Stack<WorldStateProperty>();

    public static void PreAlloc(int count)
    {
        for (int i = 0; i < count; i++)
        {
            pool.Push(new WorldStateProperty());
        }
    }

    public static WorldStateProperty Create(PropertyKey key)
    {
        WorldStateProperty prop = pool.Count > 0 ? pool.Pop() : new WorldStateProperty();
        prop.PropKey = key;
        return prop;
    }

    public static void Return(WorldStateProperty prop)
    {
        pool.Push(prop);
    }
}
