// Stand-in for UnityEngine.AI: NavMeshAgent, NavMesh.SamplePosition and NavMeshHit. No navigation
// mesh is baked here, so every point counts as on it: an agent walks in a straight line to its
// destination at its speed, one step each frame, and a sample answers the point it was given.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        Vector3 target;
        bool hasPath, stopped;

        public float speed { get; set; } = 3.5f;
        /// <summary>
        /// Ignored by Update, which moves at full speed at once; the real agent speeds up and slows
        /// down by acceleration and autoBraking.
        /// </summary>
        public float acceleration { get; set; } = 8f;
        public bool autoBraking { get; set; } = true;
        public Vector3 velocity { get; set; }
        public bool pathPending => false;
        public bool isOnNavMesh => isActiveAndEnabled;

        public Vector3 destination
        {
            get => hasPath ? target : transform.position;
            set => SetDestination(value);
        }

        public bool isStopped
        {
            get => stopped;
            set { if (Usable("isStopped")) stopped = value; }
        }

        public float remainingDistance =>
            !Usable("GetRemainingDistance") ? float.PositiveInfinity : hasPath ? Vector3.Distance(transform.position, target) : 0f;

        public bool SetDestination(Vector3 target)
        {
            if (!Usable("SetDestination")) return false;
            this.target = target;
            hasPath = true;
            return true;
        }

        public bool Warp(Vector3 newPosition)
        {
            // Checks only that the agent is active, where the real Warp fails for a point it
            // cannot place on a NavMesh.
            if (!isActiveAndEnabled) return false;
            transform.position = newPosition;
            hasPath = false;
            velocity = Vector3.zero;
            return true;
        }

        bool Usable(string what)
        {
            if (isOnNavMesh) return true;
            Debug.LogError($"\"{what}\" can only be called on an active agent that has been placed on a NavMesh.");
            return false;
        }

        void Update()
        {
            if (!hasPath || stopped || Time.deltaTime <= 0f) { velocity = Vector3.zero; return; }
            Vector3 from = transform.position;
            transform.position = Vector3.MoveTowards(from, target, speed * Time.deltaTime);
            velocity = (transform.position - from) / Time.deltaTime;
        }
    }

    public struct NavMeshHit
    {
        public Vector3 position { get; set; }
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;

        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit { position = sourcePosition };
            return true;
        }
    }
}
