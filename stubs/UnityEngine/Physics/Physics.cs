// Stand-in for UnityEngine's Rigidbody, Collision, ContactPoint and Physics: each frame the colliders of every Rigidbody
// are tested for AABB overlap with the other colliders, and trigger and collision messages go to both sides.
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    /// <summary>
    /// Unlike Unity's Rigidbody, this has no mass, velocity, gravity or forces, so nothing moves by
    /// physics; it only marks which colliders Step tests and which GameObject also receives their
    /// messages.
    /// </summary>
    public class Rigidbody : Component
    {
    }

    public struct ContactPoint
    {
        internal ContactPoint(Collider thisCollider, Collider otherCollider, Vector3 point, Vector3 normal)
        {
            this.thisCollider = thisCollider;
            this.otherCollider = otherCollider;
            this.point = point;
            this.normal = normal;
        }

        public Collider thisCollider { get; }
        public Collider otherCollider { get; }
        public Vector3 point { get; }
        public Vector3 normal { get; }
    }

    public class Collision
    {
        // What self's side receives: the other collider, with one contact at the middle of the two boxes' overlap.
        internal Collision(Collider self, Collider other, bool withContact)
        {
            collider = other;
            rigidbody = other.attachedRigidbody;
            contacts = new ContactPoint[0];
            if (withContact)
            {
                Bounds a = self.bounds, b = other.bounds;
                Vector3 lo = a.min, hi = a.max, bLo = b.min, bHi = b.max;
                Vector3 point = new Vector3(Mathf.Max(lo.x, bLo.x) + Mathf.Min(hi.x, bHi.x), Mathf.Max(lo.y, bLo.y) + Mathf.Min(hi.y, bHi.y),
                    Mathf.Max(lo.z, bLo.z) + Mathf.Min(hi.z, bHi.z)) * 0.5f;
                contacts = new[] { new ContactPoint(self, other, point, (a.center - b.center).normalized) };
            }
        }

        public Collider collider { get; }
        public Rigidbody rigidbody { get; }
        public ContactPoint[] contacts { get; }

        public GameObject gameObject
        {
            get { return rigidbody != null ? rigidbody.gameObject : collider.gameObject; }
        }
    }

    public class Physics
    {
        // Overlapping pairs from the last step, each with whether it is a trigger pair.
        static Dictionary<(Collider, Collider), bool> touching = new Dictionary<(Collider, Collider), bool>();

        internal static void Step()
        {
            Collider[] all = Object.FindObjectsOfType<Collider>().Where(c => c.enabled).ToArray();
            Rigidbody[] bodies = all.Select(c => c.attachedRigidbody).ToArray();
            // Unity tests the colliders' real shapes, but here any overlap of these world-space
            // boxes counts as touching, so two rotated boxes whose corners clear each other can
            // still enter.
            Bounds[] boxes = all.Select(c => c.bounds).ToArray();
            Dictionary<(Collider, Collider), bool> now = new Dictionary<(Collider, Collider), bool>();
            List<(Collider, Collider)> entered = new List<(Collider, Collider)>();
            for (int i = 0; i < all.Length; i++)
            {
                if (bodies[i] == null)
                {
                    continue;
                }
                for (int j = 0; j < all.Length; j++)
                {
                    // A pair of two Rigidbodies' colliders is taken once, from the lower index.
                    if (bodies[j] == bodies[i] || (bodies[j] != null && j < i) || !boxes[i].Intersects(boxes[j]))
                    {
                        continue;
                    }
                    (Collider, Collider) key = touching.ContainsKey((all[j], all[i])) ? (all[j], all[i]) : (all[i], all[j]);
                    if (!touching.TryGetValue(key, out bool trigger))
                    {
                        trigger = all[i].isTrigger || all[j].isTrigger;
                        entered.Add(key);
                    }
                    now[key] = trigger;
                }
            }
            List<KeyValuePair<(Collider, Collider), bool>> ended = touching.Where(p => !now.ContainsKey(p.Key)).ToList();
            touching = now;
            foreach (KeyValuePair<(Collider, Collider), bool> pair in ended)
            {
                Notify(pair.Key.Item1, pair.Key.Item2, pair.Value, "Exit");
                Notify(pair.Key.Item2, pair.Key.Item1, pair.Value, "Exit");
            }
            // Unity also sends OnTriggerStay and OnCollisionStay on each physics step while a pair
            // keeps touching; this stub sends only Enter and Exit.
            foreach ((Collider a, Collider b) in entered)
            {
                Notify(a, b, now[(a, b)], "Enter");
                Notify(b, a, now[(a, b)], "Enter");
            }
        }

        // Sends to self's GameObject and, when the Rigidbody sits on another one, to the Rigidbody's too.
        static void Notify(Collider self, Collider other, bool trigger, string phase)
        {
            if (self == null)
            {
                return;
            }
            object arg = trigger ? (object)other : new Collision(self, other, phase == "Enter");
            string method = (trigger ? "OnTrigger" : "OnCollision") + phase;
            GameObject go = self.gameObject;
            Rigidbody body = self.attachedRigidbody;
            if (go.activeInHierarchy)
            {
                go.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
            if (body != null && body.gameObject != go && body.gameObject.activeInHierarchy)
            {
                body.gameObject.SendMessage(method, arg, SendMessageOptions.DontRequireReceiver);
            }
        }
    }
}
