// Stand-in for Unity's SceneManager and Scene: LoadScene, at the end of the frame, destroys the root objects not
// kept by DontDestroyOnLoad and calls the host's SceneLoader, which builds the scene's objects.
using System;

namespace UnityEngine.SceneManagement
{
    public struct Scene
    {
        private readonly string m_name;

        internal Scene(string name)
        {
            m_name = name;
        }

        public string name
        {
            get { return m_name; }
        }
    }

    public static class SceneManager
    {
        // Set by the host: builds the named scene's objects.
        public static Action<string> SceneLoader;

        private static string s_activeName = "";
        private static string s_pending;

        public static void LoadScene(string sceneName)
        {
            s_pending = sceneName;
        }

        public static Scene GetActiveScene()
        {
            return new Scene(s_activeName);
        }

        internal static void RunPendingLoad()
        {
            if (s_pending == null)
            {
                return;
            }
            string sceneName = s_pending;
            s_pending = null;
            foreach (GameObject go in Engine.s_objects.ToArray())
            {
                if (!go.m_destroyed && (object)go.transform.m_parent == null && !go.m_dontDestroyOnLoad)
                {
                    Engine.DestroyNow(go);
                }
            }
            s_activeName = sceneName;
            if (SceneLoader != null)
            {
                try
                {
                    SceneLoader(sceneName);
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                }
            }
        }

        internal static void Clear()
        {
            s_activeName = "";
            s_pending = null;
        }
    }
}
