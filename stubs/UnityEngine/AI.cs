// Stand-in for UnityEngine.AI and the NavMesh components: an agent sails in a straight line to its
// destination at its speed, facing it; surfaces have nothing to bake.
namespace UnityEngine.AI
{
    public enum ObstacleAvoidanceType { NoObstacleAvoidance = 0 }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float radius = 0.5f;
        public int agentTypeID;
        public ObstacleAvoidanceType obstacleAvoidanceType;
        public bool updatePosition = true;
        public Vector3 destination { get; private set; }
        public bool hasPath { get; private set; }
        /// <summary>
        /// These values are fixed here, whereas in Unity pathPending stays true while a path is
        /// being computed and isOnNavMesh is false off the mesh.
        /// </summary>
        public bool pathPending => false;
        public bool isOnNavMesh => true;
        public float remainingDistance => hasPath ? Vector3.Distance(Flat(transform.position), Flat(destination)) : 0;

        static Vector3 Flat(Vector3 v) => new Vector3(v.x, 0, v.z);

        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath() => hasPath = false;

        void Update()
        {
            if (!hasPath || !updatePosition) return;
            Vector3 target = new Vector3(destination.x, transform.position.y, destination.z);
            if (target != transform.position) transform.LookAt(target);
            transform.position = Vector3.MoveTowards(transform.position, target, speed * Time.deltaTime);
        }
    }

    public class NavMeshSurface : Behaviour
    {
        public void BuildNavMesh() { }
    }

    public class NavMeshModifier : Behaviour { }
}
