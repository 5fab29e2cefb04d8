using UnityEngine;

/// <summary>
/// The killing hit. DisappearTime is how long the body stays before the level removes it.
/// </summary>
public class AgentActionDeath : AgentAction
{
    public Agent Attacker;
    public Vector3 Impulse;
    public Vector3 Pos;
    public int Damage;
    public DamageType DamageType;
    public BodyPart BodyPart;
    public int WeaponID;
    public float DisappearTime;

    public AgentActionDeath() : base(AgentActionFactory.Type.Death)
    {
    }

    public override void Reset()
    {
        base.Reset();
        Attacker = null;
        Impulse = Pos = Vector3.zero;
        Damage = WeaponID = 0;
        DamageType = DamageType.Normal;
        BodyPart = BodyPart.Body;
        DisappearTime = 0;
    }
}
