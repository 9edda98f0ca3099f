// Part of the Unity stand-in: the hook the host drives. It runs frames on a simulated clock (Start, FixedUpdate and
// the physics step, Update, invokes, coroutines, LateUpdate, end-of-frame coroutines, destroys, a pending scene load) and resets it all.
using System;
using System.Collections.Generic;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class Engine
    {
        /// <summary>
        /// Each frame moves the clock on by this fixed amount, whereas Unity's frame time follows
        /// how long real frames take.
        /// </summary>
        public const float FrameTime = 1f / 30f;

        // The last exception a script's callback threw (it was printed and the frame went on).
        public static Exception LastException;

        public static event Action Resetting;

        internal static bool s_inFrame;
        internal static readonly List<GameObject> s_objects = new List<GameObject>();
        internal static readonly List<Behaviour> s_behaviours = new List<Behaviour>();
        internal static readonly List<Behaviour> s_startQueue = new List<Behaviour>();
        private static readonly List<KeyValuePair<Object, double>> s_destroyQueue = new List<KeyValuePair<Object, double>>();

        public static void RunFrame()
        {
            s_inFrame = true;
            CoroutineRunner.BeginFrame();
            Time.Advance();
            RunStarts();
            while (Time.NextFixedStep())
            {
                Broadcast("FixedUpdate");
                PhysicsWorld.Step();
            }
            Time.EndFixedSteps();
            Broadcast("Update");
            InvokeRunner.Run();
            CoroutineRunner.Run(false);
            Broadcast("LateUpdate");
            CoroutineRunner.Run(true);
            RunDestroys();
            SceneManager.RunPendingLoad();
            Input.EndFrame();
            s_inFrame = false;
        }

        public static void RunSeconds(float seconds)
        {
            int frames = (int)Math.Ceiling(seconds / FrameTime - 0.001);
            for (int i = 0; i < frames; i++)
            {
                RunFrame();
            }
        }

        // Makes the objects active together, then runs Awake and OnEnable of each object's tree in order, as a scene
        // load does: every object of the scene is there to be found before the first Awake.
        public static void ActivateTogether(IList<GameObject> objects)
        {
            foreach (GameObject go in objects)
            {
                if (!go.m_destroyed)
                {
                    go.m_activeSelf = true;
                }
            }
            foreach (GameObject go in objects)
            {
                if (!go.m_destroyed)
                {
                    LifeCycle.Refresh(go);
                }
            }
        }

        // Destroys every object and clears the clock, invokes, coroutines, input and PlayerPrefs in memory.
        public static void Reset()
        {
            for (int pass = 0; pass < 3 && s_objects.Count > 0; pass++)
            {
                foreach (GameObject go in s_objects.ToArray())
                {
                    if ((object)go.transform.m_parent == null)
                    {
                        DestroyNow(go);
                    }
                }
            }
            s_objects.Clear();
            s_behaviours.Clear();
            s_startQueue.Clear();
            s_destroyQueue.Clear();
            InvokeRunner.Clear();
            CoroutineRunner.Clear();
            SceneManager.Clear();
            Time.Clear();
            Input.Clear();
            PlayerPrefs.Clear();
            LastException = null;
            s_inFrame = false;
            if (Resetting != null)
            {
                Resetting();
            }
        }

        internal static void Report(Exception e)
        {
            LastException = e;
            Debug.LogException(e);
        }

        private static void RunStarts()
        {
            foreach (Behaviour b in s_startQueue.ToArray())
            {
                if (b.m_destroyed)
                {
                    s_startQueue.Remove(b);
                }
                else if (b.m_live)
                {
                    s_startQueue.Remove(b);
                    b.m_startQueued = false;
                    b.m_started = true;
                    LifeCycle.Call(b, "Start");
                }
            }
        }

        private static void Broadcast(string name)
        {
            foreach (Behaviour b in s_behaviours.ToArray())
            {
                if (b.m_live && b.m_started && !b.m_destroyed)
                {
                    LifeCycle.Call(b, name);
                }
            }
        }

        internal static void ScheduleDestroy(Object obj, float delay)
        {
            s_destroyQueue.Add(new KeyValuePair<Object, double>(obj, Time.s_time + delay));
        }

        private static void RunDestroys()
        {
            bool any = true;
            while (any)
            {
                any = false;
                foreach (KeyValuePair<Object, double> entry in s_destroyQueue.ToArray())
                {
                    if (entry.Value <= Time.s_time + 0.0001)
                    {
                        // By reference: a destroyed object's Equals is false, so Remove would leave a second entry for it.
                        s_destroyQueue.RemoveAt(s_destroyQueue.FindIndex(e => ReferenceEquals(e.Key, entry.Key) && e.Value == entry.Value));
                        DestroyNow(entry.Key);
                        any = true;
                    }
                }
            }
        }

        internal static void DestroyNow(Object obj)
        {
            if (obj.m_destroyed)
            {
                return;
            }
            if (obj is GameObject)
            {
                DestroyGameObject((GameObject)obj);
            }
            else if (obj is Transform)
            {
                Debug.LogError("Can't destroy Transform component of '" + obj.name + "'.");
            }
            else if (obj is Component)
            {
                DestroyComponent((Component)obj);
            }
            else
            {
                // Other objects are only marked destroyed, with no OnDisable or OnDestroy call;
                // Unity does call these on a destroyed ScriptableObject.
                obj.m_destroyed = true;
            }
        }

        private static void DestroyComponent(Component c)
        {
            Behaviour b = c as Behaviour;
            if (b != null)
            {
                if (b.m_live)
                {
                    b.m_live = false;
                    LifeCycle.Call(b, "OnDisable");
                }
                if (b.m_awoken)
                {
                    LifeCycle.Call(b, "OnDestroy");
                }
            }
            c.m_gameObject.m_components.Remove(c);
            Forget(c);
        }

        private static void DestroyGameObject(GameObject go)
        {
            if (go.m_destroying)
            {
                return;
            }
            List<GameObject> tree = go.Subtree();
            foreach (GameObject g in tree)
            {
                g.m_destroying = true;
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_live)
                    {
                        b.m_live = false;
                        LifeCycle.Call(b, "OnDisable");
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components.ToArray())
                {
                    Behaviour b = c as Behaviour;
                    if (b != null && b.m_awoken && !b.m_destroyed)
                    {
                        LifeCycle.Call(b, "OnDestroy");
                    }
                }
            }
            foreach (GameObject g in tree)
            {
                foreach (Component c in g.m_components)
                {
                    Forget(c);
                }
                s_objects.Remove(g);
                g.m_destroyed = true;
            }
            go.transform.Link(null);
        }

        // Marked destroyed last: a destroyed object equals nothing, so the lists could no longer remove it.
        private static void Forget(Component c)
        {
            Behaviour b = c as Behaviour;
            if ((object)b != null)
            {
                s_behaviours.Remove(b);
                s_startQueue.Remove(b);
                if (b is MonoBehaviour)
                {
                    InvokeRunner.CancelAll((MonoBehaviour)b);
                    CoroutineRunner.StopAll((MonoBehaviour)b);
                }
            }
            c.m_destroyed = true;
        }
    }
}
