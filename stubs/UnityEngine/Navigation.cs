// Plain stand-in for the Unity engine: the navigation mesh, laid by the host as boxes with an area
// mask, and agents that walk a straight line to their destination.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum ObstacleAvoidanceType
    {
        NoObstacleAvoidance,
        LowQualityObstacleAvoidance,
        MedQualityObstacleAvoidance,
        GoodQualityObstacleAvoidance,
        HighQualityObstacleAvoidance
    }

    public struct NavMeshHit
    {
        public Vector3 position;
        public int mask;
    }

    public static class NavMesh
    {
        public const int AllAreas = -1;
        static readonly List<(Vector3 center, Vector3 size, int mask)> areas = new List<(Vector3, Vector3, int)>();

        /// <summary>
        /// Stand-in only: lays one box of navigation mesh, with the area mask it reports.
        /// </summary>
        public static void AddArea(Vector3 center, Vector3 size, int areaMask)
        {
            areas.Add((center, size, areaMask));
        }

        internal static void Clear()
        {
            areas.Clear();
        }

        /// <summary>
        /// The nearest point of a box whose mask matches, within maxDistance.
        /// </summary>
        public static bool SamplePosition(Vector3 sourcePosition, out NavMeshHit hit, float maxDistance, int areaMask)
        {
            hit = new NavMeshHit();
            bool found = false;
            foreach ((Vector3 center, Vector3 size, int mask) in areas)
            {
                if ((mask & areaMask) == 0)
                    continue;
                Vector3 lo = center - size / 2f, hi = center + size / 2f;
                Vector3 p = new Vector3(System.Math.Clamp(sourcePosition.x, lo.x, hi.x), System.Math.Clamp(sourcePosition.y, lo.y, hi.y), System.Math.Clamp(sourcePosition.z, lo.z, hi.z));
                float distance = Vector3.Distance(p, sourcePosition);
                if (distance <= maxDistance)
                {
                    maxDistance = distance - 1e-6f;
                    hit.position = p;
                    hit.mask = mask;
                    found = true;
                }
            }
            return found;
        }
    }

    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        public float stoppingDistance;
        public float radius = 0.5f;
        public bool autoRepath = true;
        public bool autoBraking = true;
        public bool autoTraverseOffMeshLink = true;
        public ObstacleAvoidanceType obstacleAvoidanceType = ObstacleAvoidanceType.HighQualityObstacleAvoidance;
        Vector3 _destination;
        bool hasPath;

        public Vector3 destination
        {
            get { return _destination; }
            set
            {
                _destination = value;
                hasPath = true;
            }
        }

        public float remainingDistance
        {
            get { return hasPath ? Vector3.Distance(transform.position, _destination) : 0f; }
        }

        /// <summary>
        /// Walks toward the destination at speed and stops within stoppingDistance.
        /// </summary>
        internal void Move(float deltaTime)
        {
            Vector3 toGo = _destination - transform.position;
            float distance = toGo.magnitude;
            if (hasPath && distance > stoppingDistance && distance > 0f)
                transform.position += toGo / distance * Mathf.Min(speed * deltaTime, distance);
        }
    }
}
