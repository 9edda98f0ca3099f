// Stand-in for Unity's Resources: Load asks the host's Loader for the prefab of that path.
using System;

namespace UnityEngine
{
    public static class Resources
    {
        // Set by the host: the prefab (or other object) kept under that path, or null.
        public static Func<string, Object> Loader;

        public static Object Load(string path)
        {
            return Loader == null ? null : Loader(path);
        }

        public static T Load<T>(string path) where T : Object
        {
            return (T)Load(path, typeof(T));
        }

        public static Object Load(string path, Type systemTypeInstance)
        {
            Object found = Load(path);
            if (found is GameObject && typeof(Component).IsAssignableFrom(systemTypeInstance))
            {
                return ((GameObject)found).GetComponent(systemTypeInstance);
            }
            return systemTypeInstance.IsInstanceOfType(found) ? found : null;
        }

        public static AsyncOperation UnloadUnusedAssets()
        {
            return new AsyncOperation();
        }
    }
}
