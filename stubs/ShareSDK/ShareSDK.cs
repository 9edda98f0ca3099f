// Stand-in for ShareSDK's Unity component: no platform is reached; a share or authorize ends cancelled unless a test sets the next result.
using System.Collections;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        /// <summary>
        /// What the next share reports. A test sets it; it goes back to Cancel once used and when the engine resets.
        /// </summary>
        public static ResponseState NextShareResult = ResponseState.Cancel;

        public EventHandler authHandler;
        public EventHandler shareHandler;

        private int reqID;

        static ShareSDK()
        {
            Engine.Resetting += () => NextShareResult = ResponseState.Cancel;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            reqID++;
            ResponseState state = NextShareResult;
            NextShareResult = ResponseState.Cancel;
            if (shareHandler != null)
            {
                shareHandler(reqID, state, platform, new Hashtable());
            }
            return reqID;
        }

        public int Authorize(PlatformType platform)
        {
            reqID++;
            if (authHandler != null)
            {
                authHandler(reqID, ResponseState.Cancel, platform, new Hashtable());
            }
            return reqID;
        }

        public int GetUserInfo(PlatformType platform)
        {
            reqID++;
            return reqID;
        }
    }
}
