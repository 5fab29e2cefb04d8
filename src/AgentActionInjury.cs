using UnityEngine;

/// <summary>
/// A hit that the agent survived. Damage is the rounded-up amount taken.
/// </summary>
public class AgentActionInjury : AgentAction
{
    public Agent Attacker;
    public Vector3 Impulse;
    public Vector3 Pos;
    public int Damage;
    public BodyPart BodyPart;
    public DamageType DamageType;
    public DamageWayType OtherDamage;

    public AgentActionInjury() : base(AgentActionFactory.Type.Injury)
    {
    }

    public override void Reset()
    {
        base.Reset();
        Attacker = null;
        Impulse = Pos = Vector3.zero;
        Damage = 0;
        BodyPart = BodyPart.Body;
        DamageType = DamageType.Normal;
        OtherDamage = DamageWayType.Normal;
    }
}
