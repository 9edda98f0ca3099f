// Stand-in for Unity's AudioListener: holds the global pause and volume.
namespace UnityEngine
{
    public class AudioListener : Behaviour
    {
        public static bool pause;
        public static float volume = 1f;
    }
}
