// Stand-in for Unity's Physics (UnityEngine): each fixed step moves the bodies, pushes them out of
// solid boxes and sends the collision and trigger messages; Raycast hits the colliders' boxes.
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace UnityEngine
{
    public static class Physics
    {
        // Unity's default contact offset: solid boxes this close still touch.
        const float ContactOffset = 0.01f;
        static readonly HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>(new Same());
        static readonly HashSet<(Collider, Collider)> triggers = new HashSet<(Collider, Collider)>(new Same());

        public static Vector3 gravity { get; set; } = new Vector3(0, -9.81f, 0);

        static Physics()
        {
            Engine.Resetting += () => { contacts.Clear(); triggers.Clear(); gravity = new Vector3(0, -9.81f, 0); };
        }

        internal static void Step(float dt)
        {
            foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) body.Integrate(dt);
            List<Collider> all = new List<Collider>();
            List<Rigidbody> owner = new List<Rigidbody>();
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled) continue;
                all.Add(c);
                owner.Add(c.attachedRigidbody);
            }
            // A moving body is pushed out of each solid box its solid boxes sink into: by the whole
            // depth from a static or kinematic box, by the other's share of the two masses from a
            // moving body.
            for (int i = 0; i < all.Count; i++)
            {
                Rigidbody body = owner[i];
                if (body == null || body.isKinematic || all[i].isTrigger) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (all[j].isTrigger || owner[j] == body) continue;
                    float depth = Touch(all[i], all[j], out Vector3 n, out _);
                    if (depth <= 0) continue;
                    if (owner[j] != null && !owner[j].isKinematic) depth *= owner[j].mass / (body.mass + owner[j].mass);
                    body.transform.position += n * depth;
                    float into = Vector3.Dot(body.velocity, n);
                    if (into < 0) body.velocity -= n * into;
                }
            }
            // Trigger pairs need a body or a character controller on one side; contacts need a
            // moving body.
            HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>(new Same()), inside = new HashSet<(Collider, Collider)>(new Same());
            Vector3[] min = new Vector3[all.Count], max = new Vector3[all.Count];
            for (int i = 0; i < all.Count; i++) all[i].Box(out min[i], out max[i]);
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    Collider a = all[i], b = all[j];
                    Rigidbody ra = owner[i], rb = owner[j];
                    if (ra != null && ra == rb) continue;
                    float depth = Touch(min[i], max[i], min[j], max[j], out _, out _);
                    if (a.isTrigger || b.isTrigger)
                    {
                        if (depth > 0 && (ra != null || rb != null || a is CharacterController || b is CharacterController)) inside.Add((a, b));
                    }
                    else if (depth > -ContactOffset && (ra != null && !ra.isKinematic || rb != null && !rb.isKinematic)) touching.Add((a, b));
                }
            }
            Pairs(triggers, inside, (self, other) => Send(self, "OnTriggerEnter", other), (self, other) => Send(self, "OnTriggerExit", other));
            Pairs(contacts, touching, (self, other) =>
            {
                Touch(self, other, out _, out Vector3 point);
                Send(self, "OnCollisionEnter", new Collision(self, other, point));
            }, null);
        }

        // Keeps the pairs of now, entering both sides of the new ones; a pair that ended with both
        // colliders still enabled on active objects exits both sides, else it drops in silence.
        static void Pairs(HashSet<(Collider, Collider)> kept, HashSet<(Collider, Collider)> now, System.Action<Collider, Collider> enter, System.Action<Collider, Collider> exit)
        {
            List<(Collider, Collider)> ended = new List<(Collider, Collider)>(), started = new List<(Collider, Collider)>();
            foreach ((Collider, Collider) p in kept) if (!now.Contains(p)) ended.Add(p);
            foreach ((Collider, Collider) p in now) if (!kept.Contains(p)) started.Add(p);
            kept.Clear();
            kept.UnionWith(now);
            foreach ((Collider a, Collider b) in ended)
            {
                if (exit == null || !Live(a) || !Live(b)) continue;
                exit(a, b);
                exit(b, a);
            }
            foreach ((Collider a, Collider b) in started)
            {
                enter(a, b);
                enter(b, a);
            }
        }

        static bool Live(Collider c) => c != null && c.enabled && c.gameObject.activeInHierarchy;

        // To the collider's object, and to its body's object when that is another.
        static void Send(Collider self, string method, object arg)
        {
            self.gameObject.Message(method, arg);
            Rigidbody body = self.attachedRigidbody;
            if (body != null && body.gameObject != self.gameObject) body.gameObject.Message(method, arg);
        }

        // How deep a's box sits in b's on the shallowest axis (negative: the gap between them), the
        // normal of that face from b towards a, and the middle of the region they share.
        static float Touch(Collider a, Collider b, out Vector3 normal, out Vector3 point)
        {
            a.Box(out Vector3 amin, out Vector3 amax);
            b.Box(out Vector3 bmin, out Vector3 bmax);
            return Touch(amin, amax, bmin, bmax, out normal, out point);
        }

        static float Touch(Vector3 amin, Vector3 amax, Vector3 bmin, Vector3 bmax, out Vector3 normal, out Vector3 point)
        {
            Vector3 lo = Vector3.Max(amin, bmin), hi = Vector3.Min(amax, bmax), d = hi - lo, away = amin + amax - bmin - bmax;
            point = (lo + hi) * 0.5f;
            int k = d.x <= d.y && d.x <= d.z ? 0 : d.y <= d.z ? 1 : 2;
            normal = Unit(k) * Mathf.Sign(At(away, k));
            return At(d, k);
        }

        static float At(Vector3 v, int i) => i == 0 ? v.x : i == 1 ? v.y : v.z;
        static Vector3 Unit(int i) => i == 0 ? Vector3.right : i == 1 ? Vector3.up : Vector3.forward;

        // The nearest enabled collider box on the mask (triggers too) that the ray enters within
        // maxDistance; a box around the origin is not hit, as in Unity.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = default;
            Vector3 dir = direction.normalized;
            float best = float.PositiveInfinity;
            foreach (Collider c in Object.FindObjectsOfType<Collider>())
            {
                if (!c.enabled || (layerMask & 1 << c.gameObject.layer) == 0) continue;
                c.Box(out Vector3 min, out Vector3 max);
                float enter = float.NegativeInfinity, exit = float.PositiveInfinity;
                int axis = -1;
                for (int i = 0; i < 3; i++)
                {
                    float o = At(origin, i), s = At(dir, i), t1 = (At(min, i) - o) / s, t2 = (At(max, i) - o) / s;
                    if (s == 0)
                    {
                        if (o < At(min, i) || o > At(max, i)) exit = -1;
                        continue;
                    }
                    if (t1 > t2) (t1, t2) = (t2, t1);
                    if (t1 > enter) { enter = t1; axis = i; }
                    exit = Mathf.Min(exit, t2);
                }
                if (axis < 0 || enter < 0 || enter > exit || enter > maxDistance || enter >= best) continue;
                best = enter;
                hitInfo = new RaycastHit { collider = c, point = origin + dir * enter };
            }
            return hitInfo.collider != null;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance, int layerMask) => Raycast(origin, direction, out _, maxDistance, layerMask);
        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance, int layerMask) => Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);

        // Pairs match in either order and by reference, so a destroyed collider still finds its pair.
        sealed class Same : IEqualityComparer<(Collider, Collider)>
        {
            public bool Equals((Collider, Collider) p, (Collider, Collider) q) =>
                (object)p.Item1 == q.Item1 && (object)p.Item2 == q.Item2 || (object)p.Item1 == q.Item2 && (object)p.Item2 == q.Item1;
            public int GetHashCode((Collider, Collider) p) => RuntimeHelpers.GetHashCode(p.Item1) ^ RuntimeHelpers.GetHashCode(p.Item2);
        }
    }

    public struct RaycastHit
    {
        public Vector3 point;
        public Collider collider;
    }

    public struct ContactPoint
    {
        public Vector3 point;
        public Collider thisCollider;
    }

    public class Collision
    {
        internal Collision(Collider self, Collider other, Vector3 point)
        {
            Rigidbody body = other.attachedRigidbody;
            gameObject = body != null ? body.gameObject : other.gameObject;
            contacts = new[] { new ContactPoint { thisCollider = self, point = point } };
        }

        // The other side: its body's object where it has one, else its collider's.
        public GameObject gameObject { get; }
        public ContactPoint[] contacts { get; }
    }
}
