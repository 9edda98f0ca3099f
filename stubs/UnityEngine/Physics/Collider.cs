// Stand-in for Unity's Collider, BoxCollider and SphereCollider: shapes that the stand-in physics casts against and
// overlaps, each taken as a box in its object's space (a sphere as the box around it).
namespace UnityEngine
{
    public class Collider : Component
    {
        private bool m_Enabled = true;

        public bool isTrigger;

        public Collider()
        {
            PhysicsWorld.Add(this);
        }

        public bool enabled
        {
            get { return m_Enabled; }
            set { m_Enabled = value; }
        }

        public Rigidbody attachedRigidbody { get { return GetComponentInParent<Rigidbody>(); } }

        // The shape as a box in the object's own space: its centre and half size; false where it has none.
        internal virtual bool GetLocalBox(out Vector3 center, out Vector3 extents)
        {
            center = Vector3.zero;
            extents = Vector3.zero;
            return false;
        }

        internal bool IsLive
        {
            get { return !m_destroyed && (object)m_gameObject != null && m_Enabled && m_gameObject.activeInHierarchy; }
        }
    }

    public class BoxCollider : Collider
    {
        public Vector3 center;
        public Vector3 size = Vector3.one;

        internal override bool GetLocalBox(out Vector3 center, out Vector3 extents)
        {
            center = this.center;
            extents = size * 0.5f;
            return true;
        }
    }

    public class SphereCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;

        internal override bool GetLocalBox(out Vector3 center, out Vector3 extents)
        {
            center = this.center;
            extents = Vector3.one * radius;
            return true;
        }
    }
}
