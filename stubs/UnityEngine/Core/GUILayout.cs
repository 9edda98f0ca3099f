// Stand-in for Unity's GUILayout: the debug labels draw nothing (no immediate-mode GUI runs here).
namespace UnityEngine
{
    public static class GUILayout
    {
        public static void Label(string text)
        {
        }
    }
}
