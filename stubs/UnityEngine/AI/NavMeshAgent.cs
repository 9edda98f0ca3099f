// Stand-in for Unity's NavMeshAgent (UnityEngine.AI): the scripts name the namespace only; the agent holds its destination.
namespace UnityEngine.AI
{
    public class NavMeshAgent : Behaviour
    {
        public Vector3 destination;
        public float speed = 3.5f;
    }
}
