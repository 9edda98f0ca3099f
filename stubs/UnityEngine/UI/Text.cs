// Stand-in for Unity's UI (UnityEngine.UI): the scripts name the namespace but use NGUI, so only Text stands here.
namespace UnityEngine.UI
{
    public class Text : MonoBehaviour
    {
        public string text;
        public Color color = Color.white;
    }
}
