// Stand-in for UnityEngine's Collider and BoxCollider: their values and world-space AABB bounds.
namespace UnityEngine
{
    public class Collider : Component
    {
        public bool enabled { get; set; } = true;
        public bool isTrigger { get; set; }

        public Rigidbody attachedRigidbody
        {
            get { return GetComponentInParent<Rigidbody>(); }
        }

        // World-space axis-aligned box around the shape (rotation taken in as the box of the rotated shape).
        public Bounds bounds
        {
            // Unity gives an empty box when the collider is disabled or its GameObject is
            // inactive; this stub computes the box from the transform in every case.
            get { return WorldBounds(); }
        }

        internal virtual Bounds WorldBounds()
        {
            return new Bounds(transform.position, Vector3.zero);
        }

        internal Bounds RotatedBox(Vector3 localCenter, Vector3 localSize)
        {
            Vector3 half = Vector3.Scale(localSize, transform.lossyScale) * 0.5f;
            Quaternion r = transform.rotation;
            Vector3 a = r * new Vector3(half.x, 0f, 0f), b = r * new Vector3(0f, half.y, 0f), c = r * new Vector3(0f, 0f, half.z);
            Vector3 extents = new Vector3(Mathf.Abs(a.x) + Mathf.Abs(b.x) + Mathf.Abs(c.x),
                Mathf.Abs(a.y) + Mathf.Abs(b.y) + Mathf.Abs(c.y), Mathf.Abs(a.z) + Mathf.Abs(b.z) + Mathf.Abs(c.z));
            return new Bounds(transform.TransformPoint(localCenter), extents * 2f);
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center { get; set; }
        public Vector3 size { get; set; } = Vector3.one;

        internal override Bounds WorldBounds()
        {
            return RotatedBox(center, size);
        }
    }
}
