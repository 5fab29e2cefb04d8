using UnityEngine;

/// <summary>
/// The part of a body a hit lands on; a head hit weighs more than a body hit.
/// </summary>
public enum BodyPart
{
    Body = 0,
    Head,
    LeftArm,
    RightArm,
    Leg,
}

/// <summary>
/// Sits on a collider of an agent's body and tells which part was hit. The owner is the first
/// IHitZoneOwner found on this object or above it.
/// </summary>
public class HitZone : MonoBehaviour
{
    public BodyPart HitBodyPart = BodyPart.Body;

    public IHitZoneOwner HitZoneOwner { get; private set; }

    void Awake()
    {
        for (Transform t = transform; t != null && HitZoneOwner == null; t = t.parent)
        {
            HitZoneOwner = t.GetComponent(typeof(IHitZoneOwner)) as IHitZoneOwner;
        }
    }

    public void OnProjectileHit(Projectile projectile)
    {
        if (HitZoneOwner != null)
        {
            HitZoneOwner.OnProjectileHit(projectile, this);
        }
    }
}
