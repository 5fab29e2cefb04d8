// Stand-in for UnityEngine's navigation (NavMesh, NavMeshAgent, NavMeshObstacle, NavMeshPath): the
// whole level is walkable, so a path is the straight line to the target and an agent walks it at
// its speed each frame until it is within its stopping distance.
namespace UnityEngine
{
    public static class NavMesh
    {
        public static bool CalculatePath(Vector3 sourcePosition, Vector3 targetPosition, int areaMask, NavMeshPath path)
        {
            // The area mask is ignored and the answer is always true, where Unity's CalculatePath
            // returns false when no path joins the two points.
            path.corners = new[] { sourcePosition, targetPosition };
            return true;
        }
    }

    public sealed class NavMeshPath
    {
        public Vector3[] corners { get; internal set; } = new Vector3[0];
    }

    public sealed class NavMeshObstacle : Behaviour { }

    public sealed class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath, stopped;

        public float speed { get; set; } = 3.5f;
        public float acceleration { get; set; } = 8f;
        public float stoppingDistance { get; set; }
        public bool updateRotation { get; set; } = true;
        public int areaMask { get; set; } = -1;
        public Vector3 velocity { get; private set; }
        public bool pathPending { get { return false; } }
        public bool isOnNavMesh { get { return isActiveAndEnabled; } }
        public float remainingDistance { get { return hasPath ? Vector3.Distance(transform.position, target) : 0f; } }
        public Vector3 destination
        {
            get { return hasPath ? target : transform.position; }
            set { SetDestination(value); }
        }

        public bool SetDestination(Vector3 target)
        {
            this.target = target;
            hasPath = true;
            return true;
        }
        public void Stop() { stopped = true; velocity = Vector3.zero; }
        public void Resume() { stopped = false; }
        public void Move(Vector3 offset) { transform.position += offset; }

        /// <summary>One frame of walking towards the destination.</summary>
        internal void Tick()
        {
            if (!hasPath || stopped) { velocity = Vector3.zero; return; }
            Vector3 to = target - transform.position;
            if (to.magnitude <= Mathf.Max(stoppingDistance, 1e-4f)) { velocity = Vector3.zero; return; }
            velocity = to.normalized * speed;
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
            var flat = new Vector3(to.x, 0f, to.z);
            if (updateRotation && flat.sqrMagnitude > 1e-6f) transform.rotation = Quaternion.LookRotation(flat);
        }

        internal static void TickAll()
        {
            foreach (Object o in EngineHost.AllObjectsOfType(typeof(NavMeshAgent)))
                if (((NavMeshAgent)o).enabled) ((NavMeshAgent)o).Tick();
        }
    }
}
