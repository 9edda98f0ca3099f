// Part of the Unity stand-in's engine: finds script methods by name (private and inherited too) and runs
// Awake, OnEnable and OnDisable as objects and behaviours become active or inactive.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    internal static class LifeCycle
    {
        private const BindingFlags Declared = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
        private static readonly Dictionary<(Type, string, int), MethodInfo> s_cache = new Dictionary<(Type, string, int), MethodInfo>();

        // The most derived instance method of that name taking at most maxParameters parameters, or null.
        internal static MethodInfo FindMethod(Type type, string name, int maxParameters)
        {
            (Type, string, int) key = (type, name, maxParameters);
            MethodInfo found;
            if (s_cache.TryGetValue(key, out found))
            {
                return found;
            }
            for (Type t = type; t != null && found == null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(Declared))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= maxParameters)
                    {
                        found = m;
                        break;
                    }
                }
            }
            s_cache[key] = found;
            return found;
        }

        // Calls the method; an exception is printed as Unity prints it and the frame goes on.
        internal static object Invoke(object target, MethodInfo method, object[] args)
        {
            try
            {
                return method.Invoke(target, BindingFlags.DoNotWrapExceptions, null, args, null);
            }
            catch (Exception e)
            {
                Engine.Report(e);
                return null;
            }
        }

        internal static void Call(Component target, string name)
        {
            MethodInfo method = FindMethod(target.GetType(), name, 0);
            if (method != null && method.GetParameters().Length == 0)
            {
                object result = Invoke(target, method, null);
                // Any callback found here that returns an IEnumerator is run as a coroutine. Unity
                // does this for Start but logs an error for Update, FixedUpdate and LateUpdate
                // written as coroutines.
                if (result is IEnumerator && target is MonoBehaviour && !target.m_destroyed)
                {
                    ((MonoBehaviour)target).StartCoroutine((IEnumerator)result);
                }
            }
        }

        internal static bool SendTo(GameObject go, string name, object value)
        {
            bool received = false;
            foreach (Component c in go.m_components.ToArray())
            {
                if (c.m_destroyed || !(c is MonoBehaviour))
                {
                    continue;
                }
                MethodInfo method = FindMethod(c.GetType(), name, 1);
                if (method != null)
                {
                    received = true;
                    Invoke(c, method, method.GetParameters().Length == 0 ? null : new object[] { value });
                }
            }
            return received;
        }

        // Brings every behaviour in the object's tree in line with its active and enabled state.
        internal static void Refresh(GameObject go)
        {
            foreach (GameObject g in go.Subtree())
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    if (c is Behaviour && !c.m_destroyed && c.m_gameObject == g)
                    {
                        Refresh((Behaviour)c);
                    }
                }
            }
        }

        internal static void Refresh(Behaviour b)
        {
            GameObject go = b.m_gameObject;
            if (go.m_destroying)
            {
                return;
            }
            if (!b.m_awoken && go.activeInHierarchy)
            {
                b.m_awoken = true;
                Call(b, "Awake");
            }
            if (b.m_destroyed)
            {
                return;
            }
            bool active = go.activeInHierarchy;
            bool run = active && b.m_enabled;
            if (run && !b.m_live)
            {
                b.m_live = true;
                if (!b.m_started && !b.m_startQueued)
                {
                    b.m_startQueued = true;
                    Engine.s_startQueue.Add(b);
                }
                Call(b, "OnEnable");
            }
            else if (!run && b.m_live)
            {
                b.m_live = false;
                Call(b, "OnDisable");
            }
            if (!active && b is MonoBehaviour)
            {
                CoroutineRunner.StopAll((MonoBehaviour)b);
            }
        }
    }
}
