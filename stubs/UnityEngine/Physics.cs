// Stand-in for the Unity engine (UnityEngine): plain physics (axis-aligned BoxCollider triggers, Raycast, Rigidbody velocity).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled = true;
        public bool isTrigger;

        internal Rigidbody attachedRigidbody { get { return (object)owner != null ? owner.GetComponentInParent<Rigidbody>() : null; } }

        internal virtual bool GetBox(out Vector3 center, out Vector3 halfExtents)
        {
            center = Vector3.zero;
            halfExtents = Vector3.zero;
            return false;
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center = Vector3.zero;
        public Vector3 size = Vector3.one;

        // Axis-aligned: the object's rotation is ignored.
        internal override bool GetBox(out Vector3 worldCenter, out Vector3 halfExtents)
        {
            Vector3 scale = transform.lossyScale;
            worldCenter = transform.position + Vector3.Scale(center, scale);
            Vector3 s = Vector3.Scale(size, scale);
            halfExtents = new Vector3(Math.Abs(s.x), Math.Abs(s.y), Math.Abs(s.z)) * 0.5f;
            return true;
        }
    }

    public enum ForceMode
    {
        Acceleration = 5
    }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public bool isKinematic;

        public void AddForce(Vector3 force, ForceMode mode)
        {
            if (isKinematic)
            {
                return;
            }
            // The mode is ignored and the change is applied at once using Time.deltaTime; Unity
            // applies an Acceleration force during the next physics step using the fixed timestep.
            velocity += force * Time.deltaTime;
        }
    }

    public static class Physics
    {
        struct Pair : IEquatable<Pair>
        {
            public Collider a;
            public Collider b;

            public bool Equals(Pair other) { return ReferenceEquals(a, other.a) && ReferenceEquals(b, other.b); }
            public override bool Equals(object obj) { return obj is Pair && Equals((Pair)obj); }
            public override int GetHashCode() { return a.GetInstanceID() * 31 + b.GetInstanceID(); }
        }

        static List<Pair> touching = new List<Pair>();

        internal static void Reset()
        {
            touching = new List<Pair>();
        }

        static bool Live(Collider c)
        {
            return !c.destroyed && c.enabled && (object)c.owner != null && c.owner.activeInHierarchy;
        }

        static List<Collider> LiveColliders()
        {
            List<Collider> result = new List<Collider>();
            foreach (Component c in Engine.components)
            {
                Collider collider = c as Collider;
                if ((object)collider != null && Live(collider))
                {
                    result.Add(collider);
                }
            }
            return result;
        }

        internal static void Simulate(float deltaTime)
        {
            foreach (Component c in Engine.components.ToArray())
            {
                Rigidbody body = c as Rigidbody;
                if ((object)body != null && !body.destroyed && !body.isKinematic && body.owner.activeInHierarchy)
                {
                    // Bodies move only by their velocity, with no gravity and no push-back between
                    // solid colliders, while Unity bodies fall by default and collide.
                    body.transform.position += body.velocity * deltaTime;
                }
            }

            List<Collider> colliders = LiveColliders();
            List<Pair> now = new List<Pair>();
            for (int i = 0; i < colliders.Count; i++)
            {
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    Collider a = colliders[i];
                    Collider b = colliders[j];
                    if (!(a.isTrigger || b.isTrigger) || ReferenceEquals(a.owner, b.owner))
                    {
                        continue;
                    }
                    // A pair counts here even when neither collider has a Rigidbody; Unity sends
                    // trigger messages only when at least one of the two has a Rigidbody.
                    Rigidbody ra = a.attachedRigidbody;
                    if ((object)ra != null && ReferenceEquals(ra, b.attachedRigidbody))
                    {
                        continue;
                    }
                    if (Overlap(a, b))
                    {
                        now.Add(new Pair { a = a, b = b });
                    }
                }
            }

            List<Pair> before = touching;
            touching = now;
            foreach (Pair p in now)
            {
                if (!Live(p.a) || !Live(p.b))
                {
                    continue;
                }
                Send(p, before.Contains(p) ? "OnTriggerStay" : "OnTriggerEnter");
            }
            foreach (Pair p in before)
            {
                if (!now.Contains(p) && Live(p.a) && Live(p.b))
                {
                    Send(p, "OnTriggerExit");
                }
            }
        }

        static void Send(Pair p, string message)
        {
            SendTo(p.a, p.b, message);
            SendTo(p.b, p.a, message);
        }

        // To the scripts (enabled or not, as in the engine) on the collider's object and, when it differs, on its Rigidbody's object.
        static void SendTo(Collider self, Collider other, string message)
        {
            List<GameObject> targets = new List<GameObject>();
            targets.Add(self.owner);
            Rigidbody body = self.attachedRigidbody;
            if ((object)body != null && !ReferenceEquals(body.owner, self.owner))
            {
                targets.Add(body.owner);
            }
            foreach (GameObject go in targets)
            {
                foreach (Component c in go.components.ToArray())
                {
                    MonoBehaviour mb = c as MonoBehaviour;
                    if ((object)mb != null && !mb.destroyed)
                    {
                        Engine.CallMessage(mb, message, other);
                    }
                }
            }
        }

        static bool Overlap(Collider a, Collider b)
        {
            Vector3 ca, ea, cb, eb;
            if (!a.GetBox(out ca, out ea) || !b.GetBox(out cb, out eb))
            {
                return false;
            }
            return Math.Abs(ca.x - cb.x) < ea.x + eb.x
                && Math.Abs(ca.y - cb.y) < ea.y + eb.y
                && Math.Abs(ca.z - cb.z) < ea.z + eb.z;
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo)
        {
            return Raycast(ray, out hitInfo, float.PositiveInfinity);
        }

        public static bool Raycast(Ray ray, out RaycastHit hitInfo, float maxDistance)
        {
            hitInfo = new RaycastHit();
            bool found = false;
            float best = maxDistance;
            foreach (Collider c in LiveColliders())
            {
                Vector3 center, extents;
                float distance;
                if (c.GetBox(out center, out extents) && Intersect(ray, center, extents, out distance) && distance <= best)
                {
                    best = distance;
                    found = true;
                    hitInfo.collider = c;
                    hitInfo.point = ray.GetPoint(distance);
                }
            }
            return found;
        }

        // Slab test; a box around the ray's origin is not hit, as in the engine.
        static bool Intersect(Ray ray, Vector3 center, Vector3 extents, out float distance)
        {
            distance = 0f;
            float[] o = { ray.origin.x - center.x, ray.origin.y - center.y, ray.origin.z - center.z };
            float[] d = { ray.direction.x, ray.direction.y, ray.direction.z };
            float[] e = { extents.x, extents.y, extents.z };
            float tMin = float.NegativeInfinity;
            float tMax = float.PositiveInfinity;
            for (int i = 0; i < 3; i++)
            {
                if (Math.Abs(d[i]) < 1e-8f)
                {
                    if (o[i] < -e[i] || o[i] > e[i])
                    {
                        return false;
                    }
                    continue;
                }
                float t1 = (-e[i] - o[i]) / d[i];
                float t2 = (e[i] - o[i]) / d[i];
                tMin = Math.Max(tMin, Math.Min(t1, t2));
                tMax = Math.Min(tMax, Math.Max(t1, t2));
            }
            if (tMin > tMax || tMin < 0f)
            {
                return false;
            }
            distance = tMin;
            return true;
        }
    }
}
