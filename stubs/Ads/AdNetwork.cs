// Stand-in for the mobile ad network SDK: no ad is ready unless a test's own call loads one; showing an ad plays it at once.
using System;
using UnityEngine;

namespace Ads
{
    public static class AdNetwork
    {
        private static bool adLoaded;

        static AdNetwork()
        {
            Engine.Resetting += () => adLoaded = false;
        }

        /// <summary>
        /// Loads one ad, which the next Show plays.
        /// </summary>
        public static void LoadTestAd()
        {
            adLoaded = true;
        }

        public static bool IsReady()
        {
            return adLoaded;
        }

        /// <summary>
        /// Plays the loaded ad and calls back when it has played; with no ad ready nothing plays.
        /// </summary>
        public static void Show(Action onFinished)
        {
            if (!adLoaded)
            {
                return;
            }
            adLoaded = false;
            if (onFinished != null)
            {
                onFinished();
            }
        }
    }
}
