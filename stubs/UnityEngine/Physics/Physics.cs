// Stand-in for the Unity engine (UnityEngine): Physics queries and trigger / collision messages over box and sphere colliders (no dynamics), plain implementation.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public Vector3 normal;
        public float distance;
        public Collider collider;
        public Transform transform => collider != null ? collider.transform : null;
        public Rigidbody rigidbody => collider != null ? collider.attachedRigidbody : null;
    }

    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
    }

    public static class Physics
    {
        public const int DefaultRaycastLayers = ~(1 << 2);

        sealed class Shape
        {
            public Collider col;
            public Rigidbody rb;
            public Vector3 c, e;
            public float r;
            public int id;
        }

        sealed class Pair
        {
            public Shape a, b;
            public bool trigger;
        }

        static Dictionary<long, Pair> pairs = new Dictionary<long, Pair>();

        // Enabled colliders on active objects whose layer is in the mask.
        static IEnumerable<Collider> Colliders(int layerMask)
        {
            foreach (GameObject go in Engine.AllGameObjects)
            {
                if (go.destroyed || ((1 << go.layer) & layerMask) == 0) continue;
                int active = -1;
                foreach (Component comp in go.components)
                {
                    if (!(comp is Collider col) || col.destroyed || !col.enabled) continue;
                    if (active < 0) active = go.activeInHierarchy ? 1 : 0;
                    if (active == 0) break;
                    yield return col;
                }
            }
        }

        static Shape Of(Collider col, Shape s)
        {
            s.col = col;
            s.id = col.GetInstanceID();
            col.GetWorldShape(out s.c, out s.e, out s.r);
            return s;
        }

        static bool Overlap(Shape a, Shape b)
        {
            if (Math.Abs(a.c.x - b.c.x) > a.e.x + b.e.x || Math.Abs(a.c.y - b.c.y) > a.e.y + b.e.y || Math.Abs(a.c.z - b.c.z) > a.e.z + b.e.z) return false;
            if (a.r >= 0f && b.r >= 0f) return (a.c - b.c).sqrMagnitude <= (a.r + b.r) * (a.r + b.r);
            if (a.r >= 0f) return SphereBox(a.c, a.r, b.c, b.e);
            if (b.r >= 0f) return SphereBox(b.c, b.r, a.c, a.e);
            return true;
        }

        static bool SphereBox(Vector3 sc, float r, Vector3 bc, Vector3 be)
        {
            float dx = Math.Max(Math.Abs(sc.x - bc.x) - be.x, 0f), dy = Math.Max(Math.Abs(sc.y - bc.y) - be.y, 0f), dz = Math.Max(Math.Abs(sc.z - bc.z) - be.z, 0f);
            return dx * dx + dy * dy + dz * dz <= r * r;
        }

        // Distance along the (normalized) ray to the shape's surface; false if missed or the origin is inside.
        static bool Cast(Shape s, Vector3 o, Vector3 d, out float t, out Vector3 n)
        {
            n = Vector3.zero;
            t = 0f;
            if (s.r >= 0f)
            {
                Vector3 m = o - s.c;
                float b = Vector3.Dot(m, d), cc = m.sqrMagnitude - s.r * s.r;
                if (cc < 0f) return false;
                float disc = b * b - cc;
                if (b > 0f || disc < 0f) return false;
                t = -b - (float)Math.Sqrt(disc);
                n = (o + d * t - s.c).normalized;
                return true;
            }
            float tmin = float.NegativeInfinity, tmax = float.PositiveInfinity;
            int axis = -1;
            for (int i = 0; i < 3; i++)
            {
                float oi = i == 0 ? o.x : i == 1 ? o.y : o.z, di = i == 0 ? d.x : i == 1 ? d.y : d.z;
                float ci = i == 0 ? s.c.x : i == 1 ? s.c.y : s.c.z, ei = i == 0 ? s.e.x : i == 1 ? s.e.y : s.e.z;
                float lo = ci - ei, hi = ci + ei;
                if (di == 0f) { if (oi < lo || oi > hi) return false; continue; }
                float t1 = (lo - oi) / di, t2 = (hi - oi) / di;
                if (t1 > t2) { float tmp = t1; t1 = t2; t2 = tmp; }
                if (t1 > tmin) { tmin = t1; axis = i; }
                if (t2 < tmax) tmax = t2;
                if (tmin > tmax) return false;
            }
            if (axis < 0 || tmin < 0f) return false;
            t = tmin;
            float sign = (axis == 0 ? d.x : axis == 1 ? d.y : d.z) > 0f ? -1f : 1f;
            n = axis == 0 ? new Vector3(sign, 0f, 0f) : axis == 1 ? new Vector3(0f, sign, 0f) : new Vector3(0f, 0f, sign);
            return true;
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(origin, direction, out RaycastHit hit, maxDistance, layerMask);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            return Raycast(ray.origin, ray.direction, out hitInfo, maxDistance, layerMask);
        }

        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance = float.PositiveInfinity, int layerMask = DefaultRaycastLayers)
        {
            hitInfo = new RaycastHit();
            Vector3 d = direction.normalized;
            if (d == Vector3.zero) return false;
            float best = maxDistance;
            bool found = false;
            Shape s = new Shape();
            foreach (Collider col in Colliders(layerMask))
            {
                if (!Cast(Of(col, s), origin, d, out float t, out Vector3 n) || t > best) continue;
                best = t;
                found = true;
                hitInfo.point = origin + d * t;
                hitInfo.normal = n;
                hitInfo.distance = t;
                hitInfo.collider = s.col;
            }
            return found;
        }

        public static Collider[] OverlapSphere(Vector3 position, float radius, int layerMask)
        {
            Shape q = new Shape { c = position, e = new Vector3(radius, radius, radius), r = radius };
            List<Collider> result = new List<Collider>();
            Shape s = new Shape();
            foreach (Collider col in Colliders(layerMask)) if (Overlap(q, Of(col, s))) result.Add(col);
            return result.ToArray();
        }

        /// <summary>
        /// The query box is widened to the axis-aligned box around it, so a rotated query can
        /// report overlaps that Unity's oriented test would not.
        /// </summary>
        public static bool CheckBox(Vector3 center, Vector3 halfExtents, Quaternion orientation, int layerMask)
        {
            Vector3 ax = orientation * Vector3.right, ay = orientation * Vector3.up, az = orientation * Vector3.forward;
            float hx = Math.Abs(halfExtents.x), hy = Math.Abs(halfExtents.y), hz = Math.Abs(halfExtents.z);
            Shape q = new Shape { c = center, r = -1f, e = new Vector3(
                Math.Abs(ax.x) * hx + Math.Abs(ay.x) * hy + Math.Abs(az.x) * hz,
                Math.Abs(ax.y) * hx + Math.Abs(ay.y) * hy + Math.Abs(az.y) * hz,
                Math.Abs(ax.z) * hx + Math.Abs(ay.z) * hy + Math.Abs(az.z) * hz) };
            Shape s = new Shape();
            foreach (Collider col in Colliders(layerMask)) if (Overlap(q, Of(col, s))) return true;
            return false;
        }

        // Called by the engine after each fixed step's FixedUpdate calls.
        internal static void Simulate()
        {
            List<Shape> shapes = new List<Shape>();
            foreach (Collider col in Colliders(-1)) { Shape s = Of(col, new Shape()); s.rb = col.attachedRigidbody; shapes.Add(s); }
            shapes.Sort((a, b) => { int k = (a.c.x - a.e.x).CompareTo(b.c.x - b.e.x); return k != 0 ? k : a.id.CompareTo(b.id); });
            Dictionary<long, Pair> now = new Dictionary<long, Pair>();
            for (int i = 0; i < shapes.Count; i++)
            {
                Shape a = shapes[i];
                float maxX = a.c.x + a.e.x;
                for (int j = i + 1; j < shapes.Count && shapes[j].c.x - shapes[j].e.x <= maxX; j++)
                {
                    Shape b = shapes[j];
                    if (a.rb != null && a.rb == b.rb || a.col.gameObject == b.col.gameObject) continue;
                    bool trigger = a.col.isTrigger || b.col.isTrigger;
                    // Triggers pair up even when neither collider has a Rigidbody, unlike Unity,
                    // which sends trigger messages only when at least one of the two has one; a
                    // solid pair needs a non-kinematic Rigidbody on either side, as in Unity.
                    if (!trigger && !((a.rb != null && !a.rb.isKinematic) || (b.rb != null && !b.rb.isKinematic))) continue;
                    if (!Overlap(a, b)) continue;
                    Shape lo = a.id < b.id ? a : b, hi = a.id < b.id ? b : a;
                    now[((long)lo.id << 32) ^ (uint)hi.id] = new Pair { a = lo, b = hi, trigger = trigger };
                }
            }
            Dictionary<long, Pair> before = pairs;
            pairs = now;
            foreach (KeyValuePair<long, Pair> kv in before)
                if (kv.Value.trigger && !(now.TryGetValue(kv.Key, out Pair p) && p.trigger)) Both(kv.Value, "OnTriggerExit");
            foreach (KeyValuePair<long, Pair> kv in now)
            {
                bool was = before.TryGetValue(kv.Key, out Pair old) && old.trigger == kv.Value.trigger;
                if (kv.Value.trigger) Both(kv.Value, was ? "OnTriggerStay" : "OnTriggerEnter");
                else if (!was) Collide(kv.Value);
            }
        }

        static void Both(Pair p, string message)
        {
            Send(p.a, message, p.b.col);
            Send(p.b, message, p.a.col);
        }

        /// <summary>
        /// Solid contacts get only OnCollisionEnter, on the step a pair first overlaps; Unity also
        /// sends OnCollisionStay while they touch and OnCollisionExit when they part.
        /// </summary>
        static void Collide(Pair p)
        {
            Vector3 va = p.a.rb != null ? p.a.rb.velocity : Vector3.zero, vb = p.b.rb != null ? p.b.rb.velocity : Vector3.zero;
            Send(p.a, "OnCollisionEnter", new Collision { collider = p.b.col, relativeVelocity = vb - va });
            Send(p.b, "OnCollisionEnter", new Collision { collider = p.a.col, relativeVelocity = va - vb });
        }

        static void Send(Shape self, string message, object arg)
        {
            GameObject go = self.col.gameObject;
            if (go == null || !go.activeInHierarchy) return;
            Engine.SendMessage(go, message, arg);
            if (self.rb != null && !self.rb.destroyed && self.rb.gameObject != go && self.rb.gameObject.activeInHierarchy) Engine.SendMessage(self.rb.gameObject, message, arg);
        }
    }
}
