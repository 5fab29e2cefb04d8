using UnityEngine;

/// <summary>
/// Which way the agent faces while it moves.
/// </summary>
public enum MoveType
{
    Forward = 0,
}

/// <summary>
/// Walks the agent on the nav mesh to FinalPosition; it succeeds within MinDistance of it. With
/// DontChangeParameters the nav agent keeps its speed, otherwise the speed follows Motion.
/// </summary>
public class AgentActionGoTo : AgentAction
{
    public Vector3 FinalPosition;
    public float MinDistance;
    public MoveType MoveType;
    public MotionEnumType Motion;
    public bool DontChangeParameters;
    public bool UseNavMeshAgentRotation;

    public AgentActionGoTo() : base(AgentActionFactory.Type.Goto)
    {
    }

    public override void Reset()
    {
        base.Reset();
        FinalPosition = Vector3.zero;
        MinDistance = 0.5f;
        MoveType = MoveType.Forward;
        Motion = MotionEnumType.Run;
        DontChangeParameters = false;
        UseNavMeshAgentRotation = false;
    }
}
