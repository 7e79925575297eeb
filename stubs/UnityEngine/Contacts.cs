// Stand-in for the Unity engine's colliders and the contacts its physics step reports: in each fixed step, a collider whose
// Rigidbody moved is swept from where it was to where it is (bounds from the collider's centre, size or radius and its
// transform) against every other enabled collider; a new contact sends OnTriggerEnter (when either is a trigger) or
// OnCollisionEnter to the components of both objects, once, until the two part again. No forces: nothing is moved.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        public Collider() { }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The collider's world box.
        public Bounds bounds { get { return WorldBox(); } }

        internal virtual Bounds WorldBox() { return new Bounds(transform.position, Vector3.zero); }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        public BoxCollider() { }

        internal override Bounds WorldBox()
        {
            var box = new Bounds(transform.TransformPoint(center), Vector3.zero);
            for (int i = 0; i < 8; i++)
                box.Encapsulate(transform.TransformPoint(center + Vector3.Scale(size * 0.5f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1))));
            return box;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        public SphereCollider() { }

        internal override Bounds WorldBox()
        {
            Vector3 s = transform.lossyScale;
            float r = radius * Mathf.Max(Mathf.Abs(s.x), Mathf.Abs(s.y), Mathf.Abs(s.z));
            return new Bounds(transform.TransformPoint(center), Vector3.one * (2f * r));
        }
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
        public Collider otherCollider;
    }

    // What OnCollisionEnter receives: the other object and where they met.
    public class Collision
    {
        public Collider collider;
        public Rigidbody rigidbody;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
        public ContactPoint GetContact(int index) { return contacts[index]; }
    }

    internal static class Contacts
    {
        static readonly Dictionary<Rigidbody, Vector3> lastPositions = new Dictionary<Rigidbody, Vector3>();
        static readonly HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        // One fixed step's contacts (called by the engine's fixed step, after FixedUpdate).
        internal static void Step()
        {
            var colliders = Engine.FindObjects(typeof(Collider), false).Cast<Collider>().Where(c => c.enabled).ToList();
            var moved = new Dictionary<Rigidbody, Vector3>();
            foreach (var body in colliders.Select(c => c.attachedRigidbody).Where(b => b != null).Distinct())
            {
                Vector3 now = body.transform.position;
                moved[body] = lastPositions.TryGetValue(body, out var was) ? now - was : Vector3.zero;
                lastPositions[body] = now;
            }
            foreach (var body in lastPositions.Keys.Where(b => !b).ToList()) lastPositions.Remove(body);

            var seen = new HashSet<(Collider, Collider)>();
            foreach (var a in colliders)
            {
                Rigidbody body = a.attachedRigidbody;
                if (body == null) continue;
                Vector3 delta = moved[body];
                Bounds box = a.bounds;
                foreach (var b in colliders)
                {
                    if (b == a || b.attachedRigidbody == body) continue;
                    var pair = a.GetInstanceID() < b.GetInstanceID() ? (a, b) : (b, a);
                    if (!seen.Add(pair) && delta == Vector3.zero) continue;
                    Vector3 start = box.center - delta;
                    var reach = new Bounds(b.bounds.center, b.bounds.size + box.size);
                    if (!Sweep(start, delta, reach, out float t))
                    {
                        touching.Remove(pair);
                        continue;
                    }
                    if (!touching.Add(pair)) continue;
                    Vector3 point = b.bounds.ClosestPoint(start + delta * t);
                    Enter(a, b, point, delta);
                }
            }
            touching.RemoveWhere(p => !p.Item1 || !p.Item2 || !p.Item1.enabled || !p.Item2.enabled);
        }

        // Whether the point moving from start by delta passes through the box; t is where it enters (0 to 1).
        static bool Sweep(Vector3 start, Vector3 delta, Bounds box, out float t)
        {
            float enter = 0f, exit = 1f;
            Vector3 min = box.min, max = box.max;
            for (int i = 0; i < 3; i++)
            {
                if (Mathf.Abs(delta[i]) < 1e-6f)
                {
                    if (start[i] < min[i] || start[i] > max[i]) { t = 0f; return false; }
                    continue;
                }
                float t0 = (min[i] - start[i]) / delta[i], t1 = (max[i] - start[i]) / delta[i];
                if (t0 > t1) (t0, t1) = (t1, t0);
                enter = Mathf.Max(enter, t0);
                exit = Mathf.Min(exit, t1);
                if (enter > exit) { t = 0f; return false; }
            }
            t = enter;
            return true;
        }

        static void Enter(Collider a, Collider b, Vector3 point, Vector3 delta)
        {
            if (a.isTrigger || b.isTrigger)
            {
                Send(a, "OnTriggerEnter", b);
                Send(b, "OnTriggerEnter", a);
                return;
            }
            Vector3 velocity = Time.fixedDeltaTime > 0f ? delta / Time.fixedDeltaTime : Vector3.zero;
            Send(a, "OnCollisionEnter", Hit(b, a, point, velocity));
            Send(b, "OnCollisionEnter", Hit(a, b, point, -velocity));
        }

        static Collision Hit(Collider other, Collider self, Vector3 point, Vector3 relativeVelocity)
        {
            return new Collision
            {
                collider = other,
                rigidbody = other.attachedRigidbody,
                relativeVelocity = relativeVelocity,
                contacts = new[] { new ContactPoint { point = point, thisCollider = self, otherCollider = other } },
            };
        }

        // To the components of the collider's object, and of its Rigidbody's object where that is another.
        static void Send(Collider c, string message, object arg)
        {
            if (!c) return;
            var targets = new List<GameObject> { c.gameObject };
            Rigidbody body = c.attachedRigidbody;
            if (body != null && body.gameObject != c.gameObject) targets.Add(body.gameObject);
            foreach (var go in targets)
                foreach (var m in go.components.OfType<MonoBehaviour>().ToArray())
                    if (!m.destroyed) Engine.CallMessage(m, message, arg);
        }
    }
}
