using UnityEngine;

/// <summary>
/// Laser beam effect: stretches along its forward axis up to MaxBeamLength, or to the first solid
/// collider in the way.
/// </summary>
public class LaserBeam : MonoBehaviour
{
    public float MaxBeamLength = 50f;

    private static RaycastHit[] s_hits = new RaycastHit[1];

    void Update()
    {
        float length = MaxBeamLength;
        if (Physics.RaycastNonAlloc(transform.position, transform.forward, s_hits, MaxBeamLength, ~(1 << ObjectLayer.IgnoreRayCast), QueryTriggerInteraction.Ignore) > 0)
        {
            length = s_hits[0].distance;
        }
        Vector3 scale = transform.localScale;
        scale.z = length;
        transform.localScale = scale;
    }
}
