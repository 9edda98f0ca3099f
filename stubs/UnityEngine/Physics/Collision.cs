// Stand-in for Unity's Collision: what a contact reports (nothing collides here, so none is made by the engine).
namespace UnityEngine
{
    public class Collision
    {
        public Collider collider;
        public Vector3 relativeVelocity;
    }
}
