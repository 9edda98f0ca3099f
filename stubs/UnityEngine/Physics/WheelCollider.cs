// Stand-in for Unity's WheelCollider and WheelHit: hold the wheel's settings; the wheel never touches ground.
namespace UnityEngine
{
    public class WheelCollider : Collider
    {
        public Vector3 center;
        public float radius = 0.5f;
        public float suspensionDistance = 0.1f;

        public bool isGrounded { get { return false; } }
    }

    public struct WheelHit
    {
        public Vector3 point;
        public Collider collider;
    }
}
