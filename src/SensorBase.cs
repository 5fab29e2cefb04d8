/// <summary>
/// A sense of an agent. ComponentSensors calls Update at its own rhythm; Reset clears what the
/// sense has written into the owner's world state.
/// </summary>
public abstract class SensorBase
{
    public Agent Owner { get; private set; }

    protected SensorBase(Agent agent)
    {
        Owner = agent;
    }

    public abstract void Reset();

    public abstract void Update();
}
