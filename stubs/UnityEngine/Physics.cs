// Stand-in for the Unity engine's physics: Rigidbody, axis-aligned BoxColliders, trigger and
// collision messages, and raycasts that hit the object the host points the mouse at.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    [Flags]
    public enum RigidbodyConstraints { None = 0, FreezeRotationX = 16, FreezeRotationZ = 64 }

    public class Rigidbody : Component
    {
        public Vector3 velocity;
        public Vector3 angularVelocity;
        public bool useGravity = true;
        public RigidbodyConstraints constraints;

        /// <summary>
        /// A force on a body of mass 1, over one fixed step.
        /// </summary>
        public void AddForce(Vector3 force) { velocity += force * Time.fixedDeltaTime; }
    }

    public class Collider : Behaviour
    {
        public bool isTrigger;

        internal Rigidbody attachedRigidbody { get { return gameObject.GetComponentInParent<Rigidbody>(); } }

        internal virtual Bounds worldBounds(Vector3 offset) { return new Bounds(transform.position + offset, Vector3.zero); }
    }

    /// <summary>
    /// An axis-aligned box: center and size, scaled by the transform; rotation is ignored.
    /// </summary>
    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override Bounds worldBounds(Vector3 offset)
        {
            Vector3 s = transform.lossyScale;
            Vector3 scaled = Vector3.Scale(size, s);
            return new Bounds(transform.position + Vector3.Scale(center, s) + offset, new Vector3(Math.Abs(scaled.x), Math.Abs(scaled.y), Math.Abs(scaled.z)));
        }
    }

    public class Collision
    {
        public Collider collider;
        public GameObject gameObject { get { return collider.gameObject; } }
    }

    public struct Ray
    {
        public Vector3 origin, direction;

        public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction; }
    }

    public struct RaycastHit
    {
        public Collider collider;
        public Vector3 point;
        public Transform transform { get { return collider.transform; } }
    }

    public static class Physics
    {
        public static Vector3 gravity = new Vector3(0, -9.81f, 0);

        /// <summary>
        /// Deceleration of a body resting on something, in units per second squared.
        /// </summary>
        const float friction = 20f;

        internal static HashSet<(Collider, Collider)> contacts = new HashSet<(Collider, Collider)>();

        static bool live(Collider c)
        {
            return c.enabled && !c.destroyed && !c.gameObject.asset && c.gameObject.activeInHierarchy;
        }

        static bool overlap(Bounds a, Bounds b)
        {
            Vector3 amin = a.min, amax = a.max, bmin = b.min, bmax = b.max;
            return amin.x < bmax.x && bmin.x < amax.x && amin.y < bmax.y && bmin.y < amax.y && amin.z < bmax.z && bmin.z < amax.z;
        }

        /// <summary>
        /// One fixed step: bodies move by their velocity axis by axis and stop where they hit a
        /// solid box; then trigger and collision messages go to both sides of each pair.
        /// </summary>
        internal static void step()
        {
            List<Collider> all = new List<Collider>();
            List<Rigidbody> bodies = new List<Rigidbody>();
            foreach (Component c in Engine.components)
            {
                if (c is Collider col && live(col)) all.Add(col);
                if (c is Rigidbody rb && !rb.destroyed && rb.gameObject.activeInHierarchy) bodies.Add(rb);
            }
            Rigidbody[] owner = all.ConvertAll(c => c.attachedRigidbody).ToArray();
            List<Bounds> boxes = all.ConvertAll(c => c.worldBounds(Vector3.zero));
            HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
            foreach (Rigidbody rb in bodies) move(rb, all, owner, boxes, now);
            boxes = all.ConvertAll(c => c.worldBounds(Vector3.zero));
            for (int i = 0; i < all.Count; i++)
            {
                if (owner[i] == null) continue;
                for (int j = 0; j < all.Count; j++)
                {
                    if (owner[j] == owner[i] || owner[j] != null && j < i) continue;
                    if (overlap(boxes[i], boxes[j])) now.Add(key(all[i], all[j]));
                }
            }
            foreach ((Collider a, Collider b) in now)
            {
                bool trigger = a.isTrigger || b.isTrigger;
                bool entered = !contacts.Contains((a, b));
                if (trigger) pairMessage(entered ? "OnTriggerEnter" : "OnTriggerStay", a, b);
                else if (entered)
                {
                    // Only OnCollisionEnter is ever sent in this stub; Unity also sends
                    // OnCollisionStay while the contact lasts and OnCollisionExit when it ends.
                    Engine.sendToObject(a.gameObject, "OnCollisionEnter", new Collision { collider = b });
                    Engine.sendToObject(b.gameObject, "OnCollisionEnter", new Collision { collider = a });
                }
            }
            foreach ((Collider a, Collider b) in contacts)
            {
                if (!now.Contains((a, b)) && (a.isTrigger || b.isTrigger) && live(a) && live(b)) pairMessage("OnTriggerExit", a, b);
            }
            contacts = now;
        }

        static (Collider, Collider) key(Collider a, Collider b)
        {
            return a.GetHashCode() < b.GetHashCode() ? (a, b) : (b, a);
        }

        static void pairMessage(string message, Collider a, Collider b)
        {
            Engine.sendToObject(a.gameObject, message, b);
            Engine.sendToObject(b.gameObject, message, a);
        }

        static void move(Rigidbody rb, List<Collider> all, Rigidbody[] owner, List<Bounds> boxes, HashSet<(Collider, Collider)> hits)
        {
            float dt = Time.fixedDeltaTime;
            if (rb.useGravity) rb.velocity += gravity * dt;
            Vector3 v = rb.velocity;
            if (v.sqrMagnitude == 0) return;
            Collider own = rb.GetComponent<Collider>();
            if (own == null || !live(own) || own.isTrigger)
            {
                rb.transform.position += v * dt;
                return;
            }
            bool resting = false;
            int[] order = { 1, 0, 2 };
            foreach (int axis in order)
            {
                if (v[axis] == 0) continue;
                Vector3 d = Vector3.zero;
                d[axis] = v[axis] * dt;
                Bounds here = own.worldBounds(Vector3.zero), there = own.worldBounds(d);
                Collider hit = null;
                for (int i = 0; i < all.Count && hit == null; i++)
                {
                    if (all[i].isTrigger || owner[i] == rb) continue;
                    if (overlap(there, boxes[i]) && !overlap(here, boxes[i])) hit = all[i];
                }
                if (hit == null)
                {
                    rb.transform.position += d;
                    continue;
                }
                hits.Add(key(own, hit));
                if (axis == 1 && v.y < 0) resting = true;
                v[axis] = 0;
            }
            if (resting)
            {
                Vector3 flat = new Vector3(v.x, 0, v.z);
                float speed = Mathf.Max(0, flat.magnitude - friction * dt);
                flat = flat.normalized * speed;
                v.x = flat.x;
                v.z = flat.z;
            }
            rb.velocity = v;
        }

        static bool pointed(out RaycastHit hit)
        {
            hit = new RaycastHit();
            GameObject g = Input.pointedObject;
            if (g == null || !g.activeInHierarchy) return false;
            Collider c = g.GetComponent<Collider>();
            if (c == null || !c.enabled) return false;
            hit.collider = c;
            hit.point = Input.pointedPoint ?? g.transform.position;
            return true;
        }

        /// <summary>
        /// Hits the enabled collider of the object the host points the mouse at.
        /// </summary>
        public static bool Raycast(Ray ray, out RaycastHit hit, float maxDistance)
        {
            // The ray and maxDistance are ignored, so the hit is whatever the host points at,
            // however far away. Unity casts along the ray and stops at maxDistance.
            return pointed(out hit);
        }

        /// <summary>
        /// Returns at most one hit, while Unity's RaycastAll returns every collider the ray
        /// crosses.
        /// </summary>
        public static RaycastHit[] RaycastAll(Ray ray, float maxDistance)
        {
            return pointed(out RaycastHit hit) ? new[] { hit } : new RaycastHit[0];
        }
    }
}
