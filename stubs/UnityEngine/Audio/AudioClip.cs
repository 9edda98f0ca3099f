// Stand-in for Unity's AudioClip: a named sound with a length in seconds.
namespace UnityEngine
{
    public class AudioClip : Object
    {
        public float length;
    }
}
