// Engine stand-in: physics on the floor plane. A CapsuleCollider is a circle of its radius around
// its object; rigidbodies move by their velocity; overlaps that begin send OnCollisionEnter or
// OnTriggerEnter, and trigger overlaps that end send OnTriggerExit. Navigation walks straight.
using System;
using System.Collections.Generic;
using UnityEngine.AI;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;
        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }
        internal virtual float Radius { get { return 0f; } }

        /// <summary>The object that the collider belongs to: the topmost of its own and its parents'
        /// objects that hold a collider. Colliders of one body never touch each other.</summary>
        internal GameObject Body
        {
            get
            {
                GameObject body = gameObject;
                for (Transform t = transform.parent; t != null; t = t.parent)
                {
                    if (t.GetComponent<Collider>() != null) body = t.gameObject;
                }
                return body;
            }
        }
    }

    public class CapsuleCollider : Collider
    {
        public float radius = 0.5f;
        internal override float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return radius * Math.Max(Math.Abs(s.x), Math.Abs(s.z));
            }
        }
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// This value is only stored: Step moves bodies by velocity alone, with no turning and no
        /// gravity. A Unity rigidbody turns by it and falls by default.
        /// </summary>
        public Vector3 angularVelocity;
        /// <summary>
        /// This stub does nothing here; Unity recomputes the inertia tensor from the colliders.
        /// </summary>
        public void ResetInertiaTensor() { }
    }

    public class Collision
    {
        public Collider collider { get; internal set; }
        public GameObject gameObject { get; internal set; }
        public Transform transform { get { return gameObject.transform; } }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> touching = new HashSet<Tuple<Collider, Collider>>();

        static List<T> Live<T>() where T : Component
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects())
            {
                if (!go.activeInHierarchy) continue;
                foreach (Component c in go.components)
                {
                    if (c is T t && !c.destroyed && !(c is Collider col && !col.enabled)) found.Add(t);
                }
            }
            return found;
        }

        internal static void Step(float deltaTime)
        {
            foreach (Rigidbody body in Live<Rigidbody>())
            {
                body.transform.position += body.velocity * deltaTime;
            }
            foreach (NavMeshAgent agent in Live<NavMeshAgent>()) agent.Step(deltaTime);

            List<Collider> colliders = Live<Collider>();
            List<GameObject> bodies = colliders.ConvertAll(c => c.Body);
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    if (bodies[i] == bodies[j] || !Overlap(a, b)) continue;
                    Tuple<Collider, Collider> pair = Tuple.Create(a, b);
                    now.Add(pair);
                    if (!touching.Contains(pair)) Begin(a, b);
                }
            }
            foreach (Tuple<Collider, Collider> pair in touching)
            {
                Collider a = pair.Item1, b = pair.Item2;
                if (now.Contains(pair) || a.destroyed || b.destroyed || !(a.isTrigger || b.isTrigger)) continue;
                if (!a.gameObject.activeInHierarchy || !b.gameObject.activeInHierarchy || !a.enabled || !b.enabled) continue;
                Engine.Send(a.gameObject, "OnTriggerExit", b);
                Engine.Send(b.gameObject, "OnTriggerExit", a);
            }
            touching = now;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 d = a.transform.position - b.transform.position;
            d.y = 0;
            return d.magnitude < a.Radius + b.Radius;
        }

        static void Begin(Collider a, Collider b)
        {
            // This stub sends trigger messages even when neither collider has a rigidbody; Unity
            // sends them only when at least one side has one.
            if (a.isTrigger || b.isTrigger)
            {
                Engine.Send(a.gameObject, "OnTriggerEnter", b);
                Engine.Send(b.gameObject, "OnTriggerEnter", a);
            }
            else if (a.attachedRigidbody != null || b.attachedRigidbody != null)
            {
                // Overlapping solid colliders here only exchange messages and keep moving through
                // each other; Unity's solver would push them apart.
                Touch(a, b);
                Touch(b, a);
            }
        }

        /// <summary>Tells the scripts on self's object, and on its rigidbody's object, that other hit it.</summary>
        static void Touch(Collider self, Collider other)
        {
            Rigidbody body = other.attachedRigidbody;
            Collision collision = new Collision { collider = other, gameObject = body != null ? body.gameObject : other.gameObject };
            Engine.Send(self.gameObject, "OnCollisionEnter", collision);
            Rigidbody own = self.attachedRigidbody;
            if (own != null && own.gameObject != self.gameObject) Engine.Send(own.gameObject, "OnCollisionEnter", collision);
        }

        /// <summary>Every collider on the masked layers that the ray crosses within maxDistance,
        /// leaving out those it starts inside.</summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance = float.PositiveInfinity, int layerMask = -1)
        {
            // The default mask of -1 includes every layer; Unity's default mask leaves out the
            // Ignore Raycast layer.
            List<RaycastHit> hits = new List<RaycastHit>();
            foreach (Collider c in Live<Collider>())
            {
                if ((layerMask & (1 << c.gameObject.layer)) == 0) continue;
                float distance = Cross(ray, c);
                if (distance >= 0 && distance <= maxDistance)
                {
                    hits.Add(new RaycastHit { collider = c, distance = distance, point = ray.origin + ray.direction * distance });
                }
            }
            return hits.ToArray();
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default(RaycastHit);
            bool hit = false;
            foreach (RaycastHit h in RaycastAll(new Ray(origin, direction), maxDistance, layerMask))
            {
                if (!hit || h.distance < hitInfo.distance) hitInfo = h;
                hit = true;
            }
            return hit;
        }

        public static bool Linecast(Vector3 start, Vector3 end, int layerMask)
        {
            return RaycastAll(new Ray(start, end - start), (end - start).magnitude, layerMask).Length > 0;
        }

        /// <summary>How far along the ray it enters the collider's circle, or -1.</summary>
        internal static float Cross(Ray ray, Collider c)
        {
            return Cross(ray.origin, ray.direction, c.transform.position, c.Radius);
        }

        internal static float Cross(Vector3 origin, Vector3 direction, Vector3 centre, float radius)
        {
            float fx = origin.x - centre.x, fz = origin.z - centre.z;
            float a = direction.x * direction.x + direction.z * direction.z;
            float cc = fx * fx + fz * fz - radius * radius;
            if (a < 1e-10f || cc <= 0) return -1f;
            float b = 2 * (fx * direction.x + fz * direction.z);
            float disc = b * b - 4 * a * cc;
            if (disc < 0) return -1f;
            float t = (-b - (float)Math.Sqrt(disc)) / (2 * a);
            return t >= 0 ? t : -1f;
        }

        internal static List<NavMeshObstacle> Obstacles() { return Live<NavMeshObstacle>(); }
    }
}

namespace UnityEngine.AI
{
    public struct NavMeshHit
    {
        public Vector3 position;
    }

    /// <summary>While enabled and not stopped it walks straight toward its destination at speed,
    /// halting at stoppingDistance.</summary>
    public class NavMeshAgent : Behaviour
    {
        public float speed = 3.5f;
        /// <summary>
        /// Nothing reads this value: the agent moves at full speed at once, where a Unity agent
        /// speeds up by its acceleration.
        /// </summary>
        public float acceleration = 8f;
        public float stoppingDistance;
        [NonSerialized] bool hasPath, stopped;
        [NonSerialized] Vector3 destination;
        public Vector3 velocity { get; set; }

        public bool isStopped
        {
            get { return stopped; }
            set { stopped = value; }
        }

        public float remainingDistance
        {
            get
            {
                if (!hasPath) return 0f;
                Vector3 d = destination - transform.position;
                d.y = 0;
                return d.magnitude;
            }
        }

        /// <summary>Paths are found at once here, so none is ever pending.</summary>
        public bool pathPending { get { return false; } }

        /// <summary>
        /// This stub always accepts the target; Unity returns false when the agent cannot request a
        /// path, such as when it is off the NavMesh.
        /// </summary>
        public bool SetDestination(Vector3 target)
        {
            destination = target;
            hasPath = true;
            return true;
        }

        public void ResetPath()
        {
            hasPath = false;
            velocity = Vector3.zero;
        }

        /// <summary>
        /// This stub always returns true; Unity returns false when no NavMesh lies near the new
        /// position.
        /// </summary>
        public bool Warp(Vector3 newPosition)
        {
            transform.position = newPosition;
            ResetPath();
            return true;
        }

        /// <summary>True when an enabled NavMeshObstacle other than its own stands between it and target.</summary>
        public bool Raycast(Vector3 targetPosition, out NavMeshHit hit)
        {
            // Only obstacle circles can block the line here; Unity's NavMeshAgent.Raycast traces
            // against the edges of the NavMesh.
            hit = new NavMeshHit { position = targetPosition };
            Vector3 from = transform.position, line = targetPosition - from;
            foreach (NavMeshObstacle obstacle in Physics.Obstacles())
            {
                if (!obstacle.enabled || obstacle.gameObject == gameObject) continue;
                float t = Physics.Cross(from, line.normalized, obstacle.transform.position, obstacle.Radius);
                if (t >= 0 && t <= line.magnitude)
                {
                    hit.position = from + line.normalized * t;
                    return true;
                }
            }
            return false;
        }

        internal void Step(float deltaTime)
        {
            if (!enabled || stopped || !hasPath || deltaTime <= 0) return;
            Vector3 to = destination - transform.position;
            to.y = 0;
            float distance = to.magnitude;
            if (distance <= stoppingDistance || distance < 1e-4f)
            {
                velocity = Vector3.zero;
                return;
            }
            Vector3 direction = to / distance;
            transform.position += direction * Math.Min(speed * deltaTime, distance - stoppingDistance);
            // The agent faces its heading at once here; a Unity agent turns toward it at its
            // angularSpeed.
            transform.rotation = Quaternion.LookRotation(direction);
            velocity = direction * speed;
        }
    }

    public class NavMeshObstacle : Behaviour
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// This value is only stored, so nothing is cut; in Unity a carving obstacle cuts a hole in
        /// the NavMesh.
        /// </summary>
        public bool carving;
        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return Math.Max(size.x * Math.Abs(s.x), size.z * Math.Abs(s.z)) / 2f;
            }
        }
    }
}
