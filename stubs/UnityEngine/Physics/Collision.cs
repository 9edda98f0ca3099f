// Stand-in for Unity's Collision: what a contact between two solid colliders reports to each side.
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
    }
}
