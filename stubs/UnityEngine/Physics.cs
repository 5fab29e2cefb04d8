// Stand-in for UnityEngine's physics: colliders are boxes in world space (a BoxCollider's own box,
// a unit box for a MeshCollider whose mesh is art, a capsule's bounding box for a
// CharacterController), and the queries (ray, sphere and box casts, line casts) test those boxes
// for every enabled collider on an active object whose layer is in the mask. No forces are
// simulated: a Rigidbody holds its values. Each frame after FixedUpdate, a trigger collider and a
// character controller (or a collider under a Rigidbody) whose boxes start or stop overlapping get
// OnTriggerEnter or OnTriggerExit, and OnTriggerStay each later frame they still overlap.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public enum QueryTriggerInteraction { UseGlobal = 0, Ignore = 1, Collide = 2 }
    [Flags]
    public enum CollisionFlags { None = 0, Sides = 1, Above = 2, Below = 4 }

    [Serializable]
    public struct Bounds
    {
        Vector3 c, e;

        public Bounds(Vector3 center, Vector3 size) { c = center; e = size * 0.5f; }

        public Vector3 center { get { return c; } set { c = value; } }
        public Vector3 size { get { return e * 2f; } set { e = value * 0.5f; } }
        public Vector3 extents { get { return e; } set { e = value; } }
        public Vector3 min { get { return c - e; } }
        public Vector3 max { get { return c + e; } }

        public bool Contains(Vector3 p)
        {
            Vector3 lo = min, hi = max;
            return p.x >= lo.x && p.x <= hi.x && p.y >= lo.y && p.y <= hi.y && p.z >= lo.z && p.z <= hi.z;
        }

        /// <summary>The world box around a local box (center, size) of a transform.</summary>
        internal static Bounds OfBox(Transform t, Vector3 center, Vector3 size)
        {
            Vector3 lo = Vector3.positiveInfinity, hi = -Vector3.positiveInfinity;
            for (int i = 0; i < 8; i++)
            {
                var corner = new Vector3((i & 1) == 0 ? -0.5f : 0.5f, (i & 2) == 0 ? -0.5f : 0.5f, (i & 4) == 0 ? -0.5f : 0.5f);
                Vector3 w = t.TransformPoint(center + Vector3.Scale(corner, size));
                lo = Vector3.Min(lo, w); hi = Vector3.Max(hi, w);
            }
            return new Bounds((lo + hi) * 0.5f, hi - lo);
        }
    }

    [Serializable]
    public struct Plane
    {
        public Vector3 normal { get; set; }
        public float distance { get; set; }
        public Plane(Vector3 inNormal, Vector3 inPoint) { normal = inNormal.normalized; distance = -Vector3.Dot(normal, inPoint); }
        public float GetDistanceToPoint(Vector3 point) { return Vector3.Dot(normal, point) + distance; }
    }

    public static class GeometryUtility
    {
        public static Plane[] CalculateFrustumPlanes(Camera camera) { return camera.FrustumPlanes(); }
        /// <summary>True unless the box lies wholly behind one of the planes.</summary>
        public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
        {
            foreach (Plane p in planes)
            {
                Vector3 n = p.normal, e = bounds.extents;
                float reach = Mathf.Abs(n.x) * e.x + Mathf.Abs(n.y) * e.y + Mathf.Abs(n.z) * e.z;
                if (p.GetDistanceToPoint(bounds.center) + reach < 0f) return false;
            }
            return true;
        }
    }

    [Serializable]
    public struct LayerMask
    {
        /// <summary>The project's layers: Unity's built-in ones, which include every name the scripts ask for.</summary>
        static readonly string[] layers = { "Default", "TransparentFX", "Ignore Raycast", "", "Water", "UI" };
        int mask;

        public static implicit operator int(LayerMask m) { return m.mask; }
        public static implicit operator LayerMask(int i) { return new LayerMask { mask = i }; }
        public static int NameToLayer(string layerName) { return string.IsNullOrEmpty(layerName) ? -1 : Array.IndexOf(layers, layerName); }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider == null ? null : collider.transform; } }
        internal Vector3 normal;
    }

    public class Collider : Behaviour
    {
        public Collider() { Physics.all.Add(this); }
        public bool isTrigger { get; set; }
        internal virtual Bounds bounds { get { return Bounds.OfBox(transform, Vector3.zero, Vector3.one); } }
        public Vector3 ClosestPointOnBounds(Vector3 position)
        {
            Bounds b = bounds;
            return Vector3.Max(b.min, Vector3.Min(b.max, position));
        }
    }
    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;
        internal override Bounds bounds { get { return Bounds.OfBox(transform, center, size); } }
    }
    public class MeshCollider : Collider { }

    public class CharacterController : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;
        public float height { get; set; } = 2f;
        public float skinWidth { get; set; } = 0.08f;
        bool isGrounded;
        internal override Bounds bounds { get { return Bounds.OfBox(transform, center, new Vector3(radius * 2f, height, radius * 2f)); } }

        /// <summary>Moves by the motion; a fall stops on the nearest collider below. With no collider
        /// below there is no floor to fall to, so the controller keeps its height and stands.</summary>
        public CollisionFlags Move(Vector3 motion)
        {
            // Sideways and upward motion pass through colliders, where Unity's
            // CharacterController.Move stops at them and reports Sides or Above.
            Vector3 pos = transform.position + new Vector3(motion.x, Math.Max(motion.y, 0f), motion.z);
            isGrounded = motion.y <= 0f;
            if (motion.y < 0f)
            {
                Vector3 foot = new Vector3(pos.x, pos.y + bounds.min.y - transform.position.y + 0.01f, pos.z);
                RaycastHit hit;
                bool below = Physics.Cast(foot, Vector3.zero, Vector3.down, Mathf.Infinity, -1, QueryTriggerInteraction.Ignore, this, out hit);
                if (below) pos.y -= Math.Min(-motion.y, Math.Max(0f, hit.distance - 0.01f));
                isGrounded = !below || hit.distance - 0.01f <= -motion.y;
            }
            transform.position = pos;
            return isGrounded ? CollisionFlags.Below : CollisionFlags.None;
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity { get; set; }
        public bool isKinematic { get; set; }
        public bool useGravity { get; set; } = true;
        public void SetDensity(float density) { }
        public void WakeUp() { }
    }

    public static class Physics
    {
        static HashSet<KeyValuePair<Collider, Collider>> touching = new HashSet<KeyValuePair<Collider, Collider>>();

        static bool Live(Collider c) { return c != null && c.enabled && c.gameObject.activeInHierarchy; }

        /// <summary>Sends OnTriggerEnter (and OnTriggerExit) to both sides when a character
        /// controller, or a collider under a Rigidbody, starts (or stops) overlapping the box of a
        /// trigger collider, and OnTriggerStay on each later frame of the overlap. A side that was disabled, deactivated or destroyed gets no exit.</summary>
        internal static void SendTriggerMessages()
        {
            var triggers = new List<Collider>();
            var movers = new List<Collider>();
            foreach (Object o in EngineHost.AllObjectsOfType(typeof(Collider)))
            {
                var c = (Collider)o;
                if (!c.enabled) continue;
                if (c.isTrigger) triggers.Add(c);
                else if (c is CharacterController || c.GetComponentInParent<Rigidbody>() != null) movers.Add(c);
            }
            var now = new HashSet<KeyValuePair<Collider, Collider>>();
            foreach (Collider t in triggers)
            {
                Bounds tb = t.bounds;
                foreach (Collider m in movers)
                {
                    Bounds mb = m.bounds;
                    bool overlap = true;
                    for (int i = 0; i < 3; i++) overlap &= tb.min[i] <= mb.max[i] && mb.min[i] <= tb.max[i];
                    if (overlap && t.gameObject != m.gameObject) now.Add(new KeyValuePair<Collider, Collider>(t, m));
                }
            }
            KeyValuePair<Collider, Collider>[] before = new KeyValuePair<Collider, Collider>[touching.Count];
            touching.CopyTo(before);
            touching = now;
            foreach (KeyValuePair<Collider, Collider> pair in now)
                Send(pair, Array.Exists(before, p => p.Equals(pair)) ? "OnTriggerStay" : "OnTriggerEnter");
            foreach (KeyValuePair<Collider, Collider> pair in before)
                if (!now.Contains(pair) && Live(pair.Key) && Live(pair.Value)) Send(pair, "OnTriggerExit");
        }

        static void Send(KeyValuePair<Collider, Collider> pair, string message)
        {
            if (Live(pair.Key) && Live(pair.Value)) pair.Key.gameObject.SendMessage(message, pair.Value, SendMessageOptions.DontRequireReceiver);
            if (Live(pair.Key) && Live(pair.Value)) pair.Value.gameObject.SendMessage(message, pair.Key, SendMessageOptions.DontRequireReceiver);
        }

        /// <summary>Every collider made (a query skips those not in the scene).</summary>
        internal static readonly List<Collider> all = new List<Collider>();

        static IEnumerable<Collider> Colliders(int layerMask, QueryTriggerInteraction triggers, Collider skip)
        {
            all.RemoveAll(c => c.destroyed);
            foreach (Collider c in all.ToArray())
            {
                if (c == skip || !c.enabled || (layerMask & (1 << c.gameObject.layer)) == 0 || !c.gameObject.activeInHierarchy) continue;
                if (c.isTrigger && triggers == QueryTriggerInteraction.Ignore) continue;
                yield return c;
            }
        }

        /// <summary>Where a ray first meets a box grown by the shape's half size (zero for a ray).</summary>
        static bool Hit(Bounds box, Vector3 origin, Vector3 dir, float maxDistance, out float distance, out Vector3 normal)
        {
            // A ray that starts inside a box hits it at distance 0, where a Unity raycast ignores
            // a collider it starts inside.
            float near = 0f, far = maxDistance;
            normal = -dir;
            Vector3 lo = box.min, hi = box.max;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(dir[i]) < 1e-8f)
                {
                    if (origin[i] < lo[i] || origin[i] > hi[i]) { distance = 0f; return false; }
                    continue;
                }
                float t1 = (lo[i] - origin[i]) / dir[i], t2 = (hi[i] - origin[i]) / dir[i];
                float sign = -1f;
                if (t1 > t2) { float t = t1; t1 = t2; t2 = t; sign = 1f; }
                if (t1 > near) { near = t1; normal = Vector3.zero; normal[i] = sign; }
                if (t2 < far) far = t2;
                if (near > far) { distance = 0f; return false; }
            }
            distance = near;
            return true;
        }

        internal static int CastAll(Vector3 origin, Vector3 halfSize, Vector3 direction, float maxDistance, int layerMask,
            QueryTriggerInteraction triggers, Collider skip, RaycastHit[] results)
        {
            Vector3 dir = direction.normalized;
            var hits = new List<RaycastHit>();
            foreach (Collider c in Colliders(layerMask, triggers, skip))
            {
                Bounds b = c.bounds;
                b.extents += halfSize;
                float d; Vector3 n;
                if (!Hit(b, origin, dir, maxDistance, out d, out n)) continue;
                hits.Add(new RaycastHit { collider = c, distance = d, normal = n, point = d == 0f ? Vector3.zero : origin + dir * d - Vector3.Scale(n, halfSize) });
            }
            // Hits come nearest first, where Unity's NonAlloc queries fill the array in no set
            // order.
            hits.Sort((a, b) => a.distance.CompareTo(b.distance));
            int count = Math.Min(hits.Count, results.Length);
            for (int i = 0; i < count; i++) results[i] = hits[i];
            return count;
        }

        internal static bool Cast(Vector3 origin, Vector3 halfSize, Vector3 direction, float maxDistance, int layerMask,
            QueryTriggerInteraction triggers, Collider skip, out RaycastHit hit)
        {
            var one = new RaycastHit[1];
            bool found = CastAll(origin, halfSize, direction, maxDistance, layerMask, triggers, skip, one) > 0;
            hit = one[0];
            return found;
        }

        public static int RaycastNonAlloc(Vector3 origin, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return CastAll(origin, Vector3.zero, direction, maxDistance, layerMask, queryTriggerInteraction, null, results);
        }
        public static int SphereCastNonAlloc(Vector3 origin, float radius, Vector3 direction, RaycastHit[] results, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // The sphere is swept as a cube of the same half size, so it hits more than Unity's
            // sphere would near box edges.
            return CastAll(origin, Vector3.one * radius, direction, maxDistance, layerMask, queryTriggerInteraction, null, results);
        }
        public static int BoxCastNonAlloc(Vector3 center, Vector3 halfExtents, Vector3 direction, RaycastHit[] results, Quaternion orientation, float maxDistance, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            // The oriented box is swept as its world-aligned bounding box, which is larger than
            // the box Unity sweeps whenever it is rotated.
            Vector3 ax = orientation * Vector3.right, ay = orientation * Vector3.up, az = orientation * Vector3.forward;
            var half = new Vector3(
                Mathf.Abs(ax.x) * halfExtents.x + Mathf.Abs(ay.x) * halfExtents.y + Mathf.Abs(az.x) * halfExtents.z,
                Mathf.Abs(ax.y) * halfExtents.x + Mathf.Abs(ay.y) * halfExtents.y + Mathf.Abs(az.y) * halfExtents.z,
                Mathf.Abs(ax.z) * halfExtents.x + Mathf.Abs(ay.z) * halfExtents.y + Mathf.Abs(az.z) * halfExtents.z);
            return CastAll(center, half, direction, maxDistance, layerMask, queryTriggerInteraction, null, results);
        }
        public static bool Linecast(Vector3 start, Vector3 end, out RaycastHit hitInfo, int layerMask, QueryTriggerInteraction queryTriggerInteraction)
        {
            return Cast(start, Vector3.zero, end - start, (end - start).magnitude, layerMask, queryTriggerInteraction, null, out hitInfo);
        }
    }
}
