using UnityEngine;

/// <summary>
/// Looks through the camera for a driven unit: stick input is taken relative to where the camera
/// faces.
/// </summary>
public class TankEyes : MonoBehaviour
{
    /// <summary>
    /// Turns a stick direction (x right, z forward) by the camera's yaw into a flat world direction.
    /// </summary>
    public Vector3 ToMove(Vector3 input)
    {
        Camera cam = Camera.main;
        float yaw = cam != null ? cam.transform.eulerAngles.y : transform.eulerAngles.y;
        Vector3 dir = Quaternion.Euler(0f, yaw, 0f) * input;
        dir.y = 0f;
        return dir;
    }
}
