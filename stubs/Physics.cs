// Stand-in for the engine's physics: every collider is a sphere; rays, sphere casts, overlaps, rigidbodies and trigger enters.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Collider : Component
    {
        [SerializeField] bool m_Enabled = true;
        public bool enabled { get => m_Enabled; set => m_Enabled = value; }
        public bool isTrigger;
        public Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    Rigidbody rb = t.GetComponent<Rigidbody>();
                    if (rb != null)
                    {
                        return rb;
                    }
                }
                return null;
            }
        }
        internal virtual float LocalRadius => 0.5f;
        internal float Radius
        {
            get
            {
                Vector3 s = transform.lossyScale;
                return LocalRadius * Math.Max(Math.Abs(s.x), Math.Max(Math.Abs(s.y), Math.Abs(s.z)));
            }
        }
        internal bool Live => !IsGone && m_Enabled && gameObject.activeInHierarchy && !gameObject.IsPrefab;
    }

    public class SphereCollider : Collider
    {
        public float radius = 0.5f;
        internal override float LocalRadius => radius;
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        /// <summary>
        /// A box is treated as a sphere whose radius is half its longest side, so its corners stick
        /// out of what is tested, while Unity tests the box itself.
        /// </summary>
        internal override float LocalRadius => Math.Max(size.x, Math.Max(size.y, size.z)) / 2f;
    }

    public class Rigidbody : Component
    {
        public float mass = 1f;
        public float drag;
        public Vector3 velocity;
        public bool useGravity = true;
        internal Vector3 force;
        public void AddForce(Vector3 f) { force += f; }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
        public Transform transform => collider == null ? null : collider.transform;
        public Vector3 point { get; internal set; }
        public float distance { get; internal set; }
    }

    public static class Physics
    {
        internal static List<Collider> colliders = new List<Collider>();
        internal static List<Rigidbody> bodies = new List<Rigidbody>();
        static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();

        internal static void Reset()
        {
            colliders = new List<Collider>();
            bodies = new List<Rigidbody>();
            touching.Clear();
        }

        static bool InMask(Collider c, int mask) => (mask & (1 << c.gameObject.layer)) != 0;

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            return SphereCast(origin, 0f, direction, out hit, maxDistance, layerMask);
        }

        // Colliders that already hold the start point (or overlap the start sphere) are not hit, as in the engine.
        public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float maxDistance, int layerMask)
        {
            hit = default;
            Vector3 d = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                if (!c.Live || !InMask(c, layerMask))
                {
                    continue;
                }
                Vector3 center = c.transform.position;
                float r = c.Radius + radius;
                Vector3 m = origin - center;
                float cc = m.sqrMagnitude - r * r;
                if (cc <= 0)
                {
                    continue;
                }
                float b = Vector3.Dot(m, d);
                if (b > 0)
                {
                    continue;
                }
                float disc = b * b - cc;
                if (disc < 0)
                {
                    continue;
                }
                float t = -b - (float)Math.Sqrt(disc);
                if (t <= maxDistance && t < best)
                {
                    best = t;
                    Vector3 at = origin + d * t;
                    hit = new RaycastHit { collider = c, distance = t, point = at + (center - at).normalized * radius };
                }
            }
            return hit.collider != null;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius)
        {
            return colliders.Where(c => c.Live && (c.transform.position - position).magnitude <= c.Radius + radius).ToArray();
        }

        public static int OverlapSphereNonAlloc(Vector3 position, float radius, Collider[] results)
        {
            int n = 0;
            foreach (Collider c in colliders)
            {
                if (n >= results.Length)
                {
                    break;
                }
                if (c.Live && (c.transform.position - position).magnitude <= c.Radius + radius)
                {
                    results[n++] = c;
                }
            }
            return n;
        }

        internal static void Simulate(float dt)
        {
            foreach (Rigidbody rb in bodies.ToArray())
            {
                if (rb.IsGone || !rb.gameObject.activeInHierarchy || rb.gameObject.IsPrefab)
                {
                    continue;
                }
                // No gravity is applied, as useGravity is never read, and non-trigger colliders
                // never push bodies apart here, while Unity does both.
                rb.velocity += rb.force / rb.mass * dt;
                rb.velocity *= Mathf.Clamp01(1f - rb.drag * dt);
                rb.transform.position += rb.velocity * dt;
                rb.force = Vector3.zero;
            }
            Triggers();
        }

        static void Triggers()
        {
            List<Collider> live = colliders.Where(c => c.Live).ToList();
            // Only OnTriggerEnter is ever sent from here, never OnTriggerStay, OnTriggerExit or
            // collision messages as in Unity.
            List<(Collider, Collider, Rigidbody, Rigidbody)> moving = live.Select(c => (c, c.attachedRigidbody)).Where(p => p.Item2 != null)
                .Select(p => (p.c, (Collider)null, p.Item2, (Rigidbody)null)).ToList();
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            foreach (var (a, _, ra, _) in moving)
            {
                Vector3 pa = a.transform.position;
                float raR = a.Radius;
                foreach (Collider b in live)
                {
                    if (b == a || (!a.isTrigger && !b.isTrigger))
                    {
                        continue;
                    }
                    Rigidbody rbB = b.attachedRigidbody;
                    if (rbB == ra)
                    {
                        continue;
                    }
                    if ((b.transform.position - pa).magnitude > raR + b.Radius)
                    {
                        continue;
                    }
                    var key = a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
                    if (now.Add(key) && !touching.Contains(key))
                    {
                        entered.Add(key);
                    }
                }
            }
            touching = now;
            foreach (var (a, b) in entered)
            {
                Notify(a, b);
                Notify(b, a);
            }
        }

        static void Notify(Collider self, Collider other)
        {
            if (self.IsGone || other.IsGone)
            {
                return;
            }
            Engine.SendTo(self.gameObject, "OnTriggerEnter", other);
            Rigidbody rb = self.attachedRigidbody;
            if (rb != null && rb.gameObject != self.gameObject)
            {
                Engine.SendTo(rb.gameObject, "OnTriggerEnter", other);
            }
        }

        internal static Collider UnderPointer()
        {
            Camera cam = Camera.main;
            if (cam == null)
            {
                return null;
            }
            Vector3 p = Input.mousePosition;
            Vector3 world = cam.ScreenToWorldPoint(new Vector3(p.x, p.y, 0));
            Collider best = null;
            float bestZ = float.PositiveInfinity;
            foreach (Collider c in colliders)
            {
                if (!c.Live)
                {
                    continue;
                }
                Vector3 cp = c.transform.position;
                float dx = cp.x - world.x, dy = cp.y - world.y;
                if (dx * dx + dy * dy <= c.Radius * c.Radius && cp.z < bestZ)
                {
                    best = c;
                    bestZ = cp.z;
                }
            }
            return best;
        }
    }
}
