// A stand-in for the Unity engine (not Unity): sphere colliders, rigidbodies and raycasts, stepped
// once per fixed step after FixedUpdate.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Collider : Component
    {
        public bool isTrigger { get; set; }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center { get; set; }
        public float radius { get; set; } = 0.5f;

        internal Vector3 worldCenter { get { return transform.position + transform.rotation * center; } }
    }

    public class Rigidbody : Component
    {
        internal Vector3? moveTo;

        public Vector3 velocity { get; set; }

        public void MovePosition(Vector3 position)
        {
            moveTo = position;
        }
    }

    public struct LayerMask
    {
        public int value { get; set; }

        public static implicit operator int(LayerMask mask)
        {
            return mask.value;
        }

        public static implicit operator LayerMask(int intVal)
        {
            return new LayerMask { value = intVal };
        }
    }

    public struct Ray
    {
        public Vector3 origin { get; }
        public Vector3 direction { get; }

        public Ray(Vector3 origin, Vector3 direction)
        {
            this.origin = origin;
            this.direction = direction * (1f / direction.magnitude);
        }
    }

    public struct RaycastHit
    {
        public Collider collider { get; internal set; }
    }

    public static class Physics
    {
        static HashSet<(SphereCollider, SphereCollider)> touching = new HashSet<(SphereCollider, SphereCollider)>();

        // The nearest collider on a layer in the mask that the ray enters within maxDistance.
        public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hitInfo, float maxDistance, int layerMask)
        {
            hitInfo = new RaycastHit();
            Vector3 d = new Ray(origin, direction).direction;
            foreach (SphereCollider s in colliders())
            {
                Vector3 m = origin - s.worldCenter;
                float b = Vector3.Dot(m, d);
                float c = Vector3.Dot(m, m) - s.radius * s.radius;
                if ((layerMask & 1 << s.gameObject.layer) == 0 || c <= 0 || b > 0 || b * b < c)
                {
                    continue;
                }
                float distance = -b - System.MathF.Sqrt(b * b - c);
                if (distance <= maxDistance)
                {
                    maxDistance = distance;
                    hitInfo.collider = s;
                }
            }
            return hitInfo.collider != null;
        }

        internal static void step()
        {
            List<SphereCollider> all = colliders();
            foreach (Rigidbody rb in Object.FindObjectsOfType<Rigidbody>())
            {
                // No gravity acts, unlike a Unity Rigidbody with useGravity on by default. A
                // blocked move zeroes velocity instead of resolving the contact.
                Vector3 target = rb.moveTo ?? rb.transform.position + rb.velocity * Time.fixedDeltaTime;
                rb.moveTo = null;
                if (Vector3.Distance(target, rb.transform.position) == 0)
                {
                    continue;
                }
                // A move that would make its solid collider overlap another solid one is not made.
                Vector3 offset = target - rb.transform.position;
                SphereCollider own = rb.GetComponent<SphereCollider>();
                if (own && !own.isTrigger && all.Exists(s => !s.isTrigger && s.transform.root != rb.transform && overlap(own.worldCenter + offset, own.radius, s)))
                {
                    rb.velocity = new Vector3();
                    continue;
                }
                rb.transform.position = target;
            }
            var now = new HashSet<(SphereCollider, SphereCollider)>();
            for (int i = 0; i < all.Count; i++)
            {
                for (int j = i + 1; j < all.Count; j++)
                {
                    if ((all[i].isTrigger || all[j].isTrigger) && all[i].transform.root != all[j].transform.root && overlap(all[i].worldCenter, all[i].radius, all[j]))
                    {
                        now.Add((all[i], all[j]));
                    }
                }
            }
            HashSet<(SphereCollider, SphereCollider)> before = touching;
            touching = now;
            // Only OnTriggerEnter is sent. Unity also sends OnTriggerStay and OnTriggerExit and
            // needs a Rigidbody on one side of the pair, which is not checked here.
            foreach ((SphereCollider a, SphereCollider b) in now)
            {
                if (!before.Contains((a, b)))
                {
                    a.gameObject.send("OnTriggerEnter", b);
                    b.gameObject.send("OnTriggerEnter", a);
                }
            }
        }

        static bool overlap(Vector3 center, float radius, SphereCollider other)
        {
            return Vector3.Distance(center, other.worldCenter) < radius + other.radius;
        }

        static List<SphereCollider> colliders()
        {
            return new List<SphereCollider>(Object.FindObjectsOfType<SphereCollider>());
        }
    }
}
