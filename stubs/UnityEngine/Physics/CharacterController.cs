// Stand-in for Unity's CharacterController: a capsule (taken as its box) that Move slides over the solid colliders:
// it stops on what is below (isGrounded, CollisionFlags.Below), steps onto what is lower than its step offset, slides
// along the side of what is higher, and walks out of what it already stands in (away from its middle).
namespace UnityEngine
{
    public enum CollisionFlags
    {
        None = 0,
        Sides = 1,
        Above = 2,
        Below = 4
    }

    public class CharacterController : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float height = 2f;
        public float stepOffset = 0.3f;
        public bool isGrounded;

        internal override bool GetLocalBox(out Vector3 center, out Vector3 extents)
        {
            center = this.center;
            extents = new Vector3(radius, Mathf.Max(height * 0.5f, radius), radius);
            return true;
        }

        public CollisionFlags Move(Vector3 motion)
        {
            CollisionFlags flags = PhysicsWorld.Move(this, motion);
            isGrounded = (flags & CollisionFlags.Below) != 0;
            return flags;
        }
    }
}
