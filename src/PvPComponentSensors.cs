/// <summary>
/// Eyes of the bots in the player-versus-bots modes: they choose their own target among every
/// agent. Added after the agent's activation, so they start themselves.
/// </summary>
public class PvPComponentSensors : ComponentSensors
{
    void Start()
    {
        Activate();
    }

    protected override SensorBase CreateEyes()
    {
        if (LevelSys.Instance.GetLevelType() == LevelType.Level_Melee_type)
        {
            return new SensorEyesMelee(Owner);
        }
        return new SensorEyesMaster(Owner);
    }
}
