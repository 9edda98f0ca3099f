// Stand-in for Unity's EventSystem (UnityEngine.EventSystems): the scripts name the namespace only; no pointer is ever over UI.
namespace UnityEngine.EventSystems
{
    public class EventSystem : Behaviour
    {
        public static EventSystem current;

        public bool IsPointerOverGameObject()
        {
            return false;
        }
    }
}
