using System.Collections.Generic;

/// <summary>
/// An agent's facts, at most one per event type: a newer fact replaces the older one. Update
/// forgets the facts whose time is up.
/// </summary>
public class Memory
{
    private readonly List<Fact> facts = new List<Fact>();

    public void AddFact(Fact fact)
    {
        RemoveFact(fact.Type);
        facts.Add(fact);
    }

    /// <summary>
    /// The fact of this type, whether or not its delay has passed; null when there is none.
    /// </summary>
    public Fact GetFact(EventTypes type)
    {
        for (int i = 0; i < facts.Count; i++)
        {
            if (facts[i].Type == type)
            {
                return facts[i];
            }
        }
        return null;
    }

    /// <summary>
    /// The fact of this type once its delay has passed, else null.
    /// </summary>
    public Fact GetValidFact(EventTypes type)
    {
        Fact fact = GetFact(type);
        return (fact != null && fact.IsValid()) ? fact : null;
    }

    public void RemoveFact(EventTypes type)
    {
        for (int i = facts.Count - 1; i >= 0; i--)
        {
            if (facts[i].Type == type)
            {
                FactFactory.Return(facts[i]);
                facts.RemoveAt(i);
            }
        }
    }

    public void Update()
    {
        for (int i = facts.Count - 1; i >= 0; i--)
        {
            // A fact about an agent that has died or been removed is of no more use.
            if (facts[i].IsExpired() || (facts[i].Agent != null && !facts[i].Agent.IsAlive))
            {
                FactFactory.Return(facts[i]);
                facts.RemoveAt(i);
            }
        }
    }

    public void Reset()
    {
        for (int i = 0; i < facts.Count; i++)
        {
            FactFactory.Return(facts[i]);
        }
        facts.Clear();
    }
}
