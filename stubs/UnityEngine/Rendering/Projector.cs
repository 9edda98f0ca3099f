// Stand-in for Unity's Projector: holds its projection size.
namespace UnityEngine
{
    public class Projector : Behaviour
    {
        public float orthographicSize = 10f;
    }
}
