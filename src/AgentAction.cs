/// <summary>
/// One request put on an agent's blackboard (fire, move, die ...). The blackboard hands it to its
/// ActionHandler; whoever carries it out answers with SetSuccess or SetFailed. Finished actions go
/// back to AgentActionFactory's pool, so a reference kept after that may already be in use again.
/// </summary>
public class AgentAction
{
    private enum Status
    {
        Active,
        Success,
        Failed,
    }

    private Status status;

    public AgentActionFactory.Type Type { get; private set; }

    public AgentAction(AgentActionFactory.Type type)
    {
        Type = type;
    }

    public bool IsActive()
    {
        return status == Status.Active;
    }

    public bool IsSuccess()
    {
        return status == Status.Success;
    }

    public bool IsFailed()
    {
        return status == Status.Failed;
    }

    public void SetSuccess()
    {
        status = Status.Success;
    }

    public void SetFailed()
    {
        status = Status.Failed;
    }

    /// <summary>
    /// Makes the action active again with cleared fields, before the factory hands it out.
    /// </summary>
    public virtual void Reset()
    {
        status = Status.Active;
    }
}
