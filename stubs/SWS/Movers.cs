// Replacement for the Simple Waypoint System asset's movers (splineMove, minimalMove, navMove): only the
// members the scripts call. A mover walks the straight segments between the waypoints that the host
// gives it, as the asset's path would, at speed.
using UnityEngine;

namespace SWS
{
    public class Tween
    {
        readonly Vector3[] points;
        readonly float length;
        internal float traveled;

        public bool isPaused;

        public Tween(Vector3[] points)
        {
            this.points = points;
            for (int i = 1; i < points.Length; i++) length += Vector3.Distance(points[i - 1], points[i]);
        }

        /// <summary>The point at fraction t of the path's length.</summary>
        public Vector3 GetPointOnPath(float t) => PointAt(Mathf.Clamp01(t) * length);

        internal Vector3 PointAt(float distance)
        {
            for (int i = 1; i < points.Length; i++)
            {
                float segment = Vector3.Distance(points[i - 1], points[i]);
                if (distance <= segment || i == points.Length - 1)
                    return points[i - 1] + (points[i] - points[i - 1]) * (segment > 0 ? distance / segment : 0);
                distance -= segment;
            }
            return points[0];
        }

        internal Vector3 Walk(float distance) => PointAt(traveled = System.Math.Min(traveled + distance, length));
    }

    /// <summary>What the three movers share: the waypoints, the speed and the tween.</summary>
    public class MoveBase : MonoBehaviour
    {
        public Vector3[] waypoints;
        public float speed = 5;
        public Tween tween;

        /// <summary>Puts the object at the path's start and starts moving.</summary>
        public virtual void StartMove()
        {
            tween = new Tween(waypoints);
            transform.position = waypoints[0];
        }

        public virtual void Pause(bool paused = true) => tween.isPaused = paused;

        public virtual void Resume() => Pause(false);

        protected virtual void Update()
        {
            if (tween != null && !tween.isPaused) transform.position = tween.Walk(speed * Time.deltaTime);
        }
    }

    public class splineMove : MoveBase { }

    public class minimalMove : MoveBase
    {
        public enum OrientToPathType { none, to3D }

        public OrientToPathType orientToPath = OrientToPathType.none;
        public float lookAhead;
    }

    /// <summary>Sends the object's NavMeshAgent from waypoint to waypoint.</summary>
    public class navMove : MoveBase
    {
        int current;

        NavMeshAgent agent => GetComponent<NavMeshAgent>();

        public override void StartMove()
        {
            base.StartMove();
            agent.speed = speed;
            Resume();
        }

        public override void Pause(bool paused = true)
        {
            base.Pause(paused);
            agent.isStopped = paused;
        }

        /// <summary>Heads for the current waypoint again.</summary>
        public override void Resume()
        {
            Pause(false);
            agent.SetDestination(waypoints[current]);
        }

        public void ChangeSpeed(float value) => agent.speed = value;

        protected override void Update()
        {
            if (tween == null || tween.isPaused || !agent.destination.Equals(waypoints[current])) return;
            if (agent.remainingDistance <= agent.stoppingDistance && current < waypoints.Length - 1)
                agent.SetDestination(waypoints[++current]);
        }
    }
}
