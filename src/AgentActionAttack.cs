using UnityEngine;

/// <summary>
/// One shot of the current weapon, from FromPos along AttackDir toward TargetPos.
/// </summary>
public class AgentActionAttack : AgentAction
{
    public Vector3 FromPos;
    public Vector3 TargetPos;
    public Vector3 AttackDir;

    public AgentActionAttack() : base(AgentActionFactory.Type.Attack)
    {
    }

    public override void Reset()
    {
        base.Reset();
        FromPos = TargetPos = AttackDir = Vector3.zero;
    }
}
