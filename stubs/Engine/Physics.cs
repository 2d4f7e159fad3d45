// Stand-in for the engine's physics (UnityEngine): rigidbodies that move by their velocity, box
// colliders, and the trigger and collision messages of overlapping boxes. There is no gravity and no
// collision response: the scripts only need to know what touches what.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class Rigidbody : Component
    {
        public Vector3 velocity;
        /// <summary>
        /// Physics.Step only moves bodies by velocity, so angularVelocity and angularDrag never
        /// turn anything here, unlike Unity.
        /// </summary>
        public Vector3 angularVelocity;
        public bool isKinematic;
        public float angularDrag;
    }

    public class Collider : Component
    {
        public bool isTrigger;
        public bool enabled = true;
        internal virtual Vector3 box_center => Vector3.zero;
        internal virtual Vector3 box_size => Vector3.one;
        internal Rigidbody body
        {
            get
            {
                for (Transform t = transform; t != null; t = t.parent)
                {
                    var rb = t.GetComponent<Rigidbody>();
                    if (rb) return rb;
                }
                return null;
            }
        }
        /// <summary>The world box: an axis-aligned box around the transformed collider box.</summary>
        public Bounds bounds
        {
            get
            {
                Vector3 min = new Vector3(float.MaxValue, float.MaxValue, float.MaxValue), max = -min;
                for (int i = 0; i < 8; i++)
                {
                    Vector3 corner = box_center + Vector3.Scale(box_size / 2f, new Vector3((i & 1) == 0 ? -1 : 1, (i & 2) == 0 ? -1 : 1, (i & 4) == 0 ? -1 : 1));
                    Vector3 p = transform.TransformPoint(corner);
                    min = new Vector3(Math.Min(min.x, p.x), Math.Min(min.y, p.y), Math.Min(min.z, p.z));
                    max = new Vector3(Math.Max(max.x, p.x), Math.Max(max.y, p.y), Math.Max(max.z, p.z));
                }
                return new Bounds((min + max) / 2f, max - min);
            }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 size = Vector3.one;
        public Vector3 center;
        internal override Vector3 box_center => center;
        internal override Vector3 box_size => size;
    }

    public struct ContactPoint
    {
        public Vector3 normal;
    }

    public class Collision
    {
        public GameObject gameObject;
        public Vector3 relativeVelocity;
        public ContactPoint[] contacts;
    }

    public static class Physics
    {
        struct Contact { public Collider a, b; public bool trigger; public Vector3 normal; }
        static List<Contact> touching = new List<Contact>();

        internal static void Reset() => touching = new List<Contact>();

        static IEnumerable<Collider> live_colliders() => EngineHost.objects.Where(o => !o.destroyed && o.activeInHierarchy)
            .SelectMany(o => o.components.OfType<Collider>()).Where(c => !c.destroyed && c.enabled);

        /// <summary>True when any active collider's box, triggers included, meets the sphere.</summary>
        public static bool CheckSphere(Vector3 position, float radius)
        {
            foreach (Collider c in live_colliders())
            {
                // This tests against the world axis-aligned box, which for a rotated collider is
                // larger than the collider; Unity tests the oriented box itself.
                Bounds b = c.bounds;
                Vector3 lo = b.min, hi = b.max;
                Vector3 nearest = new Vector3(Mathf.Clamp(position.x, lo.x, hi.x), Mathf.Clamp(position.y, lo.y, hi.y), Mathf.Clamp(position.z, lo.z, hi.z));
                if ((nearest - position).magnitude <= radius) return true;
            }
            return false;
        }

        /// <summary>One physics step: move the bodies, then send Enter, Stay and Exit for the touching pairs.</summary>
        internal static void Step(float dt)
        {
            foreach (Rigidbody rb in EngineHost.objects.Where(o => !o.destroyed && o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
                if (!rb.isKinematic && !rb.destroyed) rb.transform.position += rb.velocity * dt;

            var colliders = live_colliders().Select(c => (c, c.bounds, c.body)).ToList();
            var now = new List<Contact>();
            for (int i = 0; i < colliders.Count; i++)
                for (int j = i + 1; j < colliders.Count; j++)
                {
                    var (a, box_a, body_a) = colliders[i];
                    var (b, box_b, body_b) = colliders[j];
                    if (!body_a && !body_b || body_a && body_a == body_b) continue;
                    bool trigger = a.isTrigger || b.isTrigger;
                    bool moving = body_a && !body_a.isKinematic || body_b && !body_b.isKinematic;
                    // Contacts come from overlapping world axis-aligned boxes, so rotated
                    // colliders can touch here where Unity's oriented boxes would not.
                    Vector3? normal = overlap(box_a, box_b);
                    if (!trigger && !moving || normal == null) continue;
                    now.Add(new Contact { a = a, b = b, trigger = trigger, normal = normal.Value });
                }
            var before = touching;
            touching = now;
            foreach (Contact c in now)
                send(c, before.Any(p => p.a == c.a && p.b == c.b) ? "Stay" : "Enter");
            foreach (Contact c in before)
                if (!now.Any(p => p.a == c.a && p.b == c.b) && live(c.a) && live(c.b)) send(c, "Exit");
        }

        static bool live(Collider c) => c && c.enabled && c.gameObject.activeInHierarchy;

        /// <summary>The overlap's normal from b towards a along the axis of least overlap, or null when apart.</summary>
        static Vector3? overlap(Bounds a, Bounds b)
        {
            Vector3 lo_a = a.min, hi_a = a.max, lo_b = b.min, hi_b = b.max;
            float x = Math.Min(hi_a.x, hi_b.x) - Math.Max(lo_a.x, lo_b.x);
            float y = Math.Min(hi_a.y, hi_b.y) - Math.Max(lo_a.y, lo_b.y);
            float z = Math.Min(hi_a.z, hi_b.z) - Math.Max(lo_a.z, lo_b.z);
            if (x <= 0 || y <= 0 || z <= 0) return null;
            Vector3 d = a.center - b.center;
            if (x <= y && x <= z) return new Vector3(d.x < 0 ? -1 : 1, 0, 0);
            if (z <= y) return new Vector3(0, 0, d.z < 0 ? -1 : 1);
            return new Vector3(0, d.y < 0 ? -1 : 1, 0);
        }

        static void send(Contact c, string phase)
        {
            if (c.trigger)
            {
                notify(c.a, "OnTrigger" + phase, c.b);
                notify(c.b, "OnTrigger" + phase, c.a);
                return;
            }
            notify(c.a, "OnCollision" + phase, collision(c.a, c.b, c.normal));
            notify(c.b, "OnCollision" + phase, collision(c.b, c.a, -c.normal));
        }

        static Collision collision(Collider self, Collider other, Vector3 normal)
        {
            Rigidbody mine = self.body, theirs = other.body;
            Vector3 v = mine ? mine.velocity : Vector3.zero, w = theirs ? theirs.velocity : Vector3.zero;
            return new Collision { gameObject = theirs ? theirs.gameObject : other.gameObject, relativeVelocity = v - w,
                contacts = new[] { new ContactPoint { normal = normal } } };
        }

        /// <summary>The message goes to the collider's object and to its rigidbody's object where that is another.</summary>
        static void notify(Collider self, string message, object argument)
        {
            if (!self) return;
            GameObject own = self.gameObject;
            Rigidbody rb = self.body;
            EngineHost.SendToAll(own, message, argument);
            if (rb && rb.gameObject != own) EngineHost.SendToAll(rb.gameObject, message, argument);
        }
    }
}
