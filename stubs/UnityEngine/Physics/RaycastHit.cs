// Stand-in for Unity's RaycastHit: what a cast hit (casts here hit nothing, so it stays empty).
namespace UnityEngine
{
    public struct RaycastHit
    {
        public Vector3 point;
        public float distance;
        public Collider collider;
    }
}
