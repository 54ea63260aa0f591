// Stand-in for Unity's physics, plain: axis-aligned box colliders, contact and trigger messages after
// each fixed step, and raycasts against the boxes. Rigidbody moves nothing by itself, but a
// non-kinematic body that ends a step inside a solid collider of no such body is moved out of it.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;

        internal Rigidbody attachedRigidbody
        {
            get
            {
                for (Transform t = transform; t != null; t = t._parent)
                {
                    Rigidbody r = t.gameObject.GetComponent<Rigidbody>();
                    if (r != null) return r;
                }
                return null;
            }
        }

        internal virtual void Bounds(out Vector3 min, out Vector3 max) { min = max = transform.position; }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;

        /// <summary>
        /// The box here always stays aligned with the world axes and sits on the transform's
        /// position. Unity's BoxCollider turns with the transform's rotation and is offset by its
        /// center.
        /// </summary>
        internal override void Bounds(out Vector3 min, out Vector3 max)
        {
            Vector3 s = transform.lossyScale;
            Vector3 half = new Vector3(Math.Abs(s.x * size.x), Math.Abs(s.y * size.y), Math.Abs(s.z * size.z)) / 2;
            min = transform.position - half;
            max = transform.position + half;
        }
    }

    public class Rigidbody : Component
    {
        public bool isKinematic;
        public Vector3 position { get { return transform.position; } }
        public void AddForce(Vector3 force) { }
        public void AddTorque(Vector3 torque) { }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
        public Transform transform { get { return collider.transform; } }
    }

    public struct Ray
    {
        public Vector3 origin;
        public Vector3 direction;
        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; }
    }

    public struct RaycastHit
    {
        public Collider collider;
    }

    public static class Physics
    {
        static HashSet<Tuple<Collider, Collider>> _touching = new HashSet<Tuple<Collider, Collider>>();

        internal static void Forget() { _touching.Clear(); }

        static List<Collider> Active()
        {
            List<Collider> found = new List<Collider>();
            foreach (GameObject go in Engine.Objects)
                if (go.activeInHierarchy && !go._destroyed)
                    foreach (Component c in go._components)
                        if (c is Collider && ((Collider)c).enabled && !c._destroyed) found.Add((Collider)c);
            return found;
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        // The shortest move that takes a out of b; a tie goes to up, as for a landing.
        static Vector3 Exit(Collider a, Collider b)
        {
            Vector3 amin, amax, bmin, bmax;
            a.Bounds(out amin, out amax);
            b.Bounds(out bmin, out bmax);
            float[] ways = { bmax.y - amin.y, bmin.y - amax.y, bmax.x - amin.x, bmin.x - amax.x, bmax.z - amin.z, bmin.z - amax.z };
            int best = 0;
            for (int i = 1; i < ways.Length; i++)
                if (Math.Abs(ways[i]) < Math.Abs(ways[best])) best = i;
            return best < 2 ? new Vector3(0f, ways[best], 0f) : best < 4 ? new Vector3(ways[best], 0f, 0f) : new Vector3(0f, 0f, ways[best]);
        }

        internal static void Step()
        {
            List<Collider> colliders = Active();
            Dictionary<Collider, Rigidbody> bodies = new Dictionary<Collider, Rigidbody>();
            foreach (Collider c in colliders) bodies[c] = c.attachedRigidbody;
            HashSet<Tuple<Collider, Collider>> now = new HashSet<Tuple<Collider, Collider>>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i], b = colliders[j];
                    Rigidbody ra = bodies[a], rb = bodies[b];
                    // A pair is skipped when neither side has a non-kinematic body. So a kinematic
                    // body against a trigger gets no trigger messages here, though Unity sends
                    // them for that pair.
                    bool dynamic = (ra != null && !ra.isKinematic) || (rb != null && !rb.isKinematic);
                    if (dynamic && ra != rb && Overlap(a, b)) now.Add(Tuple.Create(a, b));
                }
            // Only a dynamic solid collider overlapping a static or kinematic solid one is pushed
            // out, along one axis per overlapping collider. Two dynamic bodies stay overlapped
            // here, while Unity separates them too.
            foreach (Collider a in colliders)
                if (bodies[a] != null && !bodies[a].isKinematic && !a.isTrigger)
                    foreach (Collider b in colliders)
                        if (!b.isTrigger && (bodies[b] == null || bodies[b].isKinematic) && Overlap(a, b))
                            bodies[a].transform.position += Exit(a, b);
            // Only Enter messages are sent for solid pairs. OnCollisionStay and OnCollisionExit,
            // which Unity sends, never come from this stub.
            foreach (Tuple<Collider, Collider> pair in now)
            {
                bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
                if (!_touching.Contains(pair))
                {
                    if (trigger) Both(pair, "OnTriggerEnter", false);
                    else Both(pair, "OnCollisionEnter", true);
                }
                else if (trigger) Both(pair, "OnTriggerStay", false);
            }
            foreach (Tuple<Collider, Collider> pair in _touching)
                if (!now.Contains(pair) && (pair.Item1.isTrigger || pair.Item2.isTrigger) && Alive(pair.Item1) && Alive(pair.Item2))
                    Both(pair, "OnTriggerExit", false);
            _touching = now;
        }

        static bool Alive(Collider c) { return !c._destroyed && c.gameObject.activeInHierarchy; }

        static void Both(Tuple<Collider, Collider> pair, string message, bool collision)
        {
            if (!Alive(pair.Item1) || !Alive(pair.Item2)) return;
            Engine.SendToObject(pair.Item1.gameObject, message, collision ? (object)new Collision { collider = pair.Item2 } : pair.Item2);
            if (!Alive(pair.Item1) || !Alive(pair.Item2)) return;
            Engine.SendToObject(pair.Item2.gameObject, message, collision ? (object)new Collision { collider = pair.Item1 } : pair.Item1);
        }

        public static bool Raycast(Ray ray, out RaycastHit hit)
        {
            hit = new RaycastHit();
            float best = float.MaxValue;
            foreach (Collider c in Active())
            {
                Vector3 min, max;
                c.Bounds(out min, out max);
                float near = 0, far = float.MaxValue;
                bool missed = false;
                for (int axis = 0; axis < 3 && !missed; axis++)
                {
                    float o = axis == 0 ? ray.origin.x : axis == 1 ? ray.origin.y : ray.origin.z;
                    float d = axis == 0 ? ray.direction.x : axis == 1 ? ray.direction.y : ray.direction.z;
                    float lo = axis == 0 ? min.x : axis == 1 ? min.y : min.z;
                    float hi = axis == 0 ? max.x : axis == 1 ? max.y : max.z;
                    if (Math.Abs(d) < 1e-8f)
                    {
                        missed = o < lo || o > hi;
                        continue;
                    }
                    float t1 = (lo - o) / d, t2 = (hi - o) / d;
                    near = Math.Max(near, Math.Min(t1, t2));
                    far = Math.Min(far, Math.Max(t1, t2));
                    missed = near > far;
                }
                // A ray whose origin is inside a box gets near = 0 and hits that box here, while
                // Unity's Raycast does not detect a collider that contains the ray's origin.
                if (!missed && near < best)
                {
                    best = near;
                    hit.collider = c;
                }
            }
            return hit.collider != null;
        }
    }
}
