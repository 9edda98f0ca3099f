// Stand-in for ShareSDK's Unity component: a share or authorize the user starts succeeds and logs the platform
// and what was shared, unless a test sets the next result.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace cn.sharesdk.unity3d
{
    public class ShareSDK : MonoBehaviour
    {
        public delegate void EventHandler(int reqID, ResponseState state, PlatformType type, Hashtable data);

        /// <summary>
        /// What the next share or authorize reports. A test sets it; it goes back to Success once used and when the
        /// engine resets.
        /// </summary>
        public static ResponseState NextResult = ResponseState.Success;

        public EventHandler authHandler;
        public EventHandler shareHandler;

        private int reqID;

        static ShareSDK()
        {
            Engine.Resetting += () => NextResult = ResponseState.Success;
        }

        public int ShareContent(PlatformType platform, ShareContent content)
        {
            var shared = new List<string>();
            foreach (DictionaryEntry field in content.Fields)
            {
                shared.Add(field.Key + "=" + field.Value);
            }
            shared.Sort();
            Debug.Log("ShareSDK share to " + platform + ": " + string.Join(", ", shared));
            return Answer(shareHandler, platform);
        }

        public int Authorize(PlatformType platform)
        {
            Debug.Log("ShareSDK authorize " + platform);
            return Answer(authHandler, platform);
        }

        public int GetUserInfo(PlatformType platform)
        {
            reqID++;
            return reqID;
        }

        private int Answer(EventHandler handler, PlatformType platform)
        {
            reqID++;
            ResponseState state = NextResult;
            NextResult = ResponseState.Success;
            if (handler != null)
            {
                handler(reqID, state, platform, new Hashtable());
            }
            return reqID;
        }
    }
}
