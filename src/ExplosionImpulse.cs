using UnityEngine;

/// <summary>
/// A blast: Explode hits every living agent within the radius through Agent.OnExplosionHit, pushing
/// it away from the centre.
/// </summary>
public class ExplosionImpulse
{
    public Agent Agent;
    public float Damage;
    public int WeaponID;
    public int WeaponType;
    public int BuffID;
    public DamageWayType oDamage = DamageWayType.Normal;
    public Vector3 HitPosition;
    public Vector3 Impulse;

    public void Explode(Vector3 center, float radius, float force)
    {
        Agent[] agents = Object.FindObjectsOfType<Agent>();
        for (int i = 0; i < agents.Length; i++)
        {
            if (!agents[i].IsAlive || Vector3.Distance(agents[i].Position, center) > radius)
            {
                continue;
            }
            HitPosition = agents[i].Position;
            Impulse = (agents[i].Position - center).normalized * force;
            agents[i].OnExplosionHit(this);
        }
    }
}
