using System.Collections.Generic;

/// <summary>
/// Pool of facts; Memory gives back the facts it forgets.
/// </summary>
public static class FactFactory
{
    private static readonly Stack<Fact> pool = new Stack<Fact>();

    public static Fact Create(EventTypes type)
    {
        Fact fact = pool.Count > 0 ? pool.Pop() : new Fact();
        fact.Init(type);
        return fact;
    }

    public static void Return(Fact fact)
    {
        fact.Agent = null;
        pool.Push(fact);
    }
}
