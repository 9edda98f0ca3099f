// Stand-in for Unity's Time: a simulated clock that each Engine.RunFrame advances by Engine.FrameTime.
namespace UnityEngine
{
    public static class Time
    {
        internal static double s_time;
        private static double s_fixedTime;
        private static double s_realtime;
        private static bool s_inFixedStep;
        private static float s_deltaTime = Engine.FrameTime;
        private static float s_fixedDeltaTime = 0.02f;
        private static float s_timeScale = 1f;
        private static int s_frameCount;

        public static float time
        {
            get { return (float)(s_inFixedStep ? s_fixedTime : s_time); }
        }

        public static float deltaTime
        {
            get { return s_inFixedStep ? s_fixedDeltaTime : s_deltaTime; }
        }

        public static float unscaledDeltaTime
        {
            get { return Engine.FrameTime; }
        }

        public static float fixedDeltaTime
        {
            get { return s_fixedDeltaTime; }
            set { s_fixedDeltaTime = value; }
        }

        public static float realtimeSinceStartup
        {
            // This advances only by Engine.FrameTime once per frame, so it is simulated and stays
            // constant within a frame. Unity's realtimeSinceStartup reads the real clock.
            get { return (float)s_realtime; }
        }

        public static float timeScale
        {
            get { return s_timeScale; }
            set { s_timeScale = value; }
        }

        public static int frameCount
        {
            get { return s_frameCount; }
        }

        internal static void Advance()
        {
            s_frameCount++;
            s_deltaTime = Engine.FrameTime * s_timeScale;
            s_time += s_deltaTime;
            s_realtime += Engine.FrameTime;
        }

        // True while another fixed step fits into the time that has passed; moves the fixed clock on.
        internal static bool NextFixedStep()
        {
            if (s_fixedDeltaTime <= 0f || s_fixedTime + s_fixedDeltaTime > s_time + 0.00001)
            {
                s_inFixedStep = false;
                return false;
            }
            s_fixedTime += s_fixedDeltaTime;
            s_inFixedStep = true;
            return true;
        }

        internal static void EndFixedSteps()
        {
            s_inFixedStep = false;
        }

        internal static void Clear()
        {
            s_time = 0;
            s_fixedTime = 0;
            s_realtime = 0;
            s_inFixedStep = false;
            s_deltaTime = Engine.FrameTime;
            s_fixedDeltaTime = 0.02f;
            s_timeScale = 1f;
            s_frameCount = 0;
        }
    }
}
