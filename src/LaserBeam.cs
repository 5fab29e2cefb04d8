using UnityEngine;

/// <summary>
/// Laser beam effect: stretches along its forward axis up to MaxBeamLength, or to the first solid
/// collider in the way.
/// </summary>
public class LaserBeam : MonoBehaviour
{
    public float MaxBeamLength = 50f;

    void Update()
    {
        float length = MaxBeamLength;
        RaycastHit hit;
        if (Physics.Linecast(transform.position, transform.position + transform.forward * MaxBeamLength, out hit, ~(1 << ObjectLayer.IgnoreRayCast), QueryTriggerInteraction.Ignore))
        {
            length = hit.distance;
        }
        Vector3 scale = transform.localScale;
        scale.z = length;
        transform.localScale = scale;
    }
}
