using UnityEngine;

/// <summary>
/// The shape an early warning marks on the ground.
/// </summary>
public enum EarlyWarningType
{
    Circle = 0,
    Rectangle,
}

/// <summary>
/// Warns of an area about to be struck: centre, facing, radii and how long before the strike.
/// </summary>
public class AgentActionEarlyWarning : AgentAction
{
    public Vector3 EarlyWarningPoint;
    public Vector3 EarlyWarningDir;
    public float EarlyWarningRadiusX;
    public float EarlyWarningRadiusZ;
    public EarlyWarningType EarlyWarningType;
    public float EarlyWarningTime;

    public AgentActionEarlyWarning() : base(AgentActionFactory.Type.EarlyWarning)
    {
    }

    public override void Reset()
    {
        base.Reset();
        EarlyWarningPoint = EarlyWarningDir = Vector3.zero;
        EarlyWarningRadiusX = EarlyWarningRadiusZ = EarlyWarningTime = 0;
        EarlyWarningType = EarlyWarningType.Circle;
    }
}
