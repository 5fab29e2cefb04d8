using UnityEngine;

/// <summary>
/// Starts an object flying: in a line, along a curve through a middle point (CurvePath), or on a
/// parabola under gravity given its direction or the point it must land on.
/// </summary>
public static class LaunchingStation
{
    public const float Gravity = 9.81f;

    /// <summary>
    /// Straight line at speed, or a parabola when gravity is set; faceForward turns the object to
    /// its velocity. Stops when disabled.
    /// </summary>
    public class Flight : MonoBehaviour, ILaunching
    {
        public Vector3 velocity;
        public float gravity;
        public bool faceForward;
        private bool isLaunching;

        public void Launch(Vector3 v, float g, bool face)
        {
            velocity = v;
            gravity = g;
            faceForward = face;
            isLaunching = true;
            enabled = true;
            if (faceForward && velocity != Vector3.zero)
            {
                transform.forward = velocity;
            }
        }

        public bool IsLaunching()
        {
            return isLaunching;
        }

        public void Stop()
        {
            isLaunching = false;
            enabled = false;
        }

        void OnDisable()
        {
            isLaunching = false;
        }

        void Update()
        {
            velocity += Vector3.down * gravity * Time.deltaTime;
            transform.position += velocity * Time.deltaTime;
            if (faceForward && velocity != Vector3.zero)
            {
                transform.forward = velocity;
            }
        }
    }

    public static void LineLaunch(GameObject go, float speed, Vector3 dir)
    {
        Get(go).Launch(dir.normalized * speed, 0, true);
    }

    public static void CurveLaunchByMiddle(GameObject go, Vector3 targetPos, Vector3 middle, float speed, bool hasEnd = true)
    {
        CurvePath.CurveLaunchByMiddle(go, targetPos, middle, speed, hasEnd);
    }

    public static void ParabolaLaunchByDirection(GameObject go, Vector3 dir, float speed, bool faceForward)
    {
        Get(go).Launch(dir.normalized * speed, Gravity, faceForward);
    }

    /// <summary>
    /// Flies at speed over the ground and lands on targetPos: with flight time t = distance / speed,
    /// the upward speed is (height difference + gravity * t * t / 2) / t.
    /// </summary>
    public static void ParabolaLaunchByTarget(GameObject go, Vector3 targetPos, float speed, float gravity, bool faceForward)
    {
        Vector3 delta = targetPos - go.transform.position;
        Vector3 flat = new Vector3(delta.x, 0, delta.z);
        float t = speed > 0 ? Mathf.Max(flat.magnitude / speed, 0.1f) : 1f;
        Vector3 v = flat / t + Vector3.up * (delta.y + 0.5f * gravity * t * t) / t;
        Get(go).Launch(v, gravity, faceForward);
    }

    private static Flight Get(GameObject go)
    {
        Flight flight = go.GetComponent<Flight>();
        if (flight == null)
        {
            flight = go.AddComponent<Flight>();
        }
        return flight;
    }
}
