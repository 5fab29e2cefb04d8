using System.Collections.Generic;

/// <summary>
/// The planner's search. It runs A* backward from the goal: a node holds what is still to be made
/// true, an action leads on from a node when one of its effects gives something wanted there and
/// none undoes another, and its preconditions that the agent's world lacks are wanted next. The
/// search ends at a node that wants nothing; each step costs the action's cost and the estimate is
/// the number of things still wanted. Nodes come from a pool that Client fills at start.
/// </summary>
public static class AStarGOAPMap
{
    private class Node
    {
        public readonly WorldState Wanted = new WorldState();
        public GOAPAction Action;
        public Node Parent;
        public float Cost;
        public int Depth;

        public float Estimate
        {
            get { return Cost + Wanted.Count; }
        }
    }

    private const int MaxDepth = 6;
    private const int MaxNodes = 256;

    private static readonly Stack<Node> pool = new Stack<Node>();
    private static readonly List<Node> used = new List<Node>();
    private static readonly List<Node> open = new List<Node>();

    public static void PreAlloc(int count)
    {
        for (int i = 0; i < count; i++)
        {
            pool.Push(new Node());
        }
    }

    /// <summary>
    /// Fills plan with the actions in the order they are to run. False when no plan leads to the
    /// wanted state, or when the agent's world is there already.
    /// </summary>
    public static bool FindPlan(Agent owner, WorldState wantedState, List<GOAPAction> plan)
    {
        WorldState world = owner.WorldState;
        Node start = Alloc();
        AddUnmet(start.Wanted, wantedState, world);
        bool found = false;
        if (start.Wanted.Count > 0)
        {
            open.Add(start);
        }

        while (open.Count > 0 && used.Count < MaxNodes)
        {
            Node node = TakeBest();
            if (node.Wanted.Count == 0)
            {
                for (Node n = node; n.Parent != null; n = n.Parent)
                {
                    plan.Add(n.Action);
                }
                found = true;
                break;
            }
            if (node.Depth >= MaxDepth)
            {
                continue;
            }
            for (int i = 0; i < (int)GOAPActionType.Count; i++)
            {
                GOAPAction action = owner.GetAction((GOAPActionType)i);
                if (action != null && !InChain(node, action) && Helps(action, node.Wanted) && action.ValidateContextPreconditions())
                {
                    Expand(node, action, world);
                }
            }
        }

        for (int i = 0; i < used.Count; i++)
        {
            used[i].Wanted.Reset();
            used[i].Action = null;
            used[i].Parent = null;
            pool.Push(used[i]);
        }
        used.Clear();
        open.Clear();
        return found;
    }

    private static Node Alloc()
    {
        Node node = pool.Count > 0 ? pool.Pop() : new Node();
        node.Cost = 0;
        node.Depth = 0;
        used.Add(node);
        return node;
    }

    private static Node TakeBest()
    {
        int best = 0;
        for (int i = 1; i < open.Count; i++)
        {
            if (open[i].Estimate < open[best].Estimate)
            {
                best = i;
            }
        }
        Node node = open[best];
        open.RemoveAt(best);
        return node;
    }

    private static void Expand(Node node, GOAPAction action, WorldState world)
    {
        Node child = Alloc();
        child.Action = action;
        child.Parent = node;
        child.Cost = node.Cost + action.Cost;
        child.Depth = node.Depth + 1;
        for (int k = 0; k < (int)PropertyKey.Count; k++)
        {
            WorldStateProperty wanted = node.Wanted.GetProperty((PropertyKey)k);
            if (wanted != null && !action.WorldEffects.Matches(wanted))
            {
                child.Wanted.SetProperty(wanted);
            }
        }
        for (int k = 0; k < (int)PropertyKey.Count; k++)
        {
            WorldStateProperty pre = action.WorldPreconditions.GetProperty((PropertyKey)k);
            if (pre == null || world.Matches(pre))
            {
                continue;
            }
            // A precondition against something still wanted can never be met.
            WorldStateProperty wanted = child.Wanted.GetProperty(pre.PropKey);
            if (wanted != null && !wanted.SameValue(pre))
            {
                return;
            }
            child.Wanted.SetProperty(pre);
        }
        open.Add(child);
    }

    /// <summary>
    /// Whether the action gives something wanted and undoes nothing wanted.
    /// </summary>
    private static bool Helps(GOAPAction action, WorldState wanted)
    {
        bool gives = false;
        for (int k = 0; k < (int)PropertyKey.Count; k++)
        {
            WorldStateProperty effect = action.WorldEffects.GetProperty((PropertyKey)k);
            WorldStateProperty want = wanted.GetProperty((PropertyKey)k);
            if (effect == null || want == null)
            {
                continue;
            }
            if (!effect.SameValue(want))
            {
                return false;
            }
            gives = true;
        }
        return gives;
    }

    private static bool InChain(Node node, GOAPAction action)
    {
        for (Node n = node; n != null; n = n.Parent)
        {
            if (n.Action == action)
            {
                return true;
            }
        }
        return false;
    }

    private static void AddUnmet(WorldState target, WorldState wanted, WorldState world)
    {
        for (int k = 0; k < (int)PropertyKey.Count; k++)
        {
            WorldStateProperty prop = wanted.GetProperty((PropertyKey)k);
            if (prop != null && !world.Matches(prop))
            {
                target.SetProperty(prop);
            }
        }
    }
}
