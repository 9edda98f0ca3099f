// Stand-in for Unity's QualitySettings: holds the chosen quality level.
namespace UnityEngine
{
    public static class QualitySettings
    {
        private static int s_level;

        public static int GetQualityLevel()
        {
            return s_level;
        }

        public static void SetQualityLevel(int index)
        {
            s_level = index;
        }

        public static void SetQualityLevel(int index, bool applyExpensiveChanges)
        {
            // applyExpensiveChanges is ignored here. Unity uses it to decide whether costly
            // changes apply at once.
            s_level = index;
        }
    }
}
