// Part of the Unity stand-in's engine: the calls MonoBehaviour.Invoke and InvokeRepeating have scheduled.
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class InvokeRunner
    {
        private class Entry
        {
            public MonoBehaviour owner;
            public string methodName;
            public double due;
            public float repeatRate;
        }

        private static readonly List<Entry> s_entries = new List<Entry>();

        internal static void Add(MonoBehaviour owner, string methodName, float time, float repeatRate)
        {
            s_entries.Add(new Entry { owner = owner, methodName = methodName, due = Time.s_time + time, repeatRate = repeatRate });
        }

        internal static void Cancel(MonoBehaviour owner, string methodName)
        {
            s_entries.RemoveAll(e => (object)e.owner == owner && e.methodName == methodName);
        }

        internal static void CancelAll(MonoBehaviour owner)
        {
            s_entries.RemoveAll(e => (object)e.owner == owner);
        }

        internal static bool IsInvoking(MonoBehaviour owner, string methodName)
        {
            return s_entries.Exists(e => (object)e.owner == owner && (methodName == null || e.methodName == methodName));
        }

        internal static void Clear()
        {
            s_entries.Clear();
        }

        internal static void Run()
        {
            foreach (Entry e in s_entries.ToArray())
            {
                if (!s_entries.Contains(e) || e.due > Time.s_time + 0.0001)
                {
                    continue;
                }
                if (e.repeatRate > 0f)
                {
                    e.due += e.repeatRate;
                }
                else
                {
                    s_entries.Remove(e);
                }
                MethodInfo method = LifeCycle.FindMethod(e.owner.GetType(), e.methodName, 0);
                if (method == null)
                {
                    Debug.LogError("Trying to Invoke method: " + e.owner.GetType().Name + "." + e.methodName + " couldn't be called.");
                    continue;
                }
                LifeCycle.Invoke(e.owner, method, null);
            }
        }
    }
}
