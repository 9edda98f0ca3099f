// Stand-in for Anti-Cheat Toolkit's ObscuredCheatingDetector: detection starts and never fires.
using System;

namespace CodeStage.AntiCheat.Detectors
{
    public static class ObscuredCheatingDetector
    {
        public static void StartDetection(Action callback)
        {
        }
    }
}
