// Part of the Unity stand-in's engine: steps coroutines. A yield waits at least until the next frame's coroutine
// pass (WaitForEndOfFrame: the end of the frame); a nested IEnumerator runs at once inside its parent.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    internal static class CoroutineRunner
    {
        private static readonly List<Coroutine> s_running = new List<Coroutine>();
        private static bool s_afterEndOfFrame;

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (owner.m_destroyed || !owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine co = new Coroutine { m_owner = owner, m_routine = routine, m_methodName = methodName };
            co.m_stack.Push(routine);
            s_running.Add(co);
            Step(co);
            return co;
        }

        internal static void Stop(MonoBehaviour owner, Coroutine coroutine, IEnumerator routine, string methodName)
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if ((object)co.m_owner == owner && ((coroutine != null && co == coroutine) || (routine != null && co.m_routine == routine) || (methodName != null && co.m_methodName == methodName)))
                {
                    Finish(co);
                }
            }
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if ((object)co.m_owner == owner)
                {
                    Finish(co);
                }
            }
        }

        internal static void BeginFrame()
        {
            s_afterEndOfFrame = false;
        }

        internal static void Clear()
        {
            foreach (Coroutine co in s_running)
            {
                co.m_done = true;
            }
            s_running.Clear();
            s_afterEndOfFrame = false;
        }

        // One pass over the waiting coroutines: the one after Update, or the one at the end of the frame.
        internal static void Run(bool endOfFrame)
        {
            foreach (Coroutine co in s_running.ToArray())
            {
                if (!co.m_done && (co.m_waitFor is WaitForEndOfFrame) == endOfFrame && IsReady(co))
                {
                    Step(co);
                }
            }
            s_afterEndOfFrame = endOfFrame;
        }

        private static bool IsReady(Coroutine co)
        {
            if (Time.frameCount < co.m_readyFrame)
            {
                return false;
            }
            object wait = co.m_waitFor;
            if (wait is WaitForSeconds)
            {
                return Time.s_time + 0.0001 >= co.m_readyTime;
            }
            if (wait is Coroutine)
            {
                return ((Coroutine)wait).m_done;
            }
            if (wait is CustomYieldInstruction)
            {
                try
                {
                    return !((CustomYieldInstruction)wait).keepWaiting;
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Finish(co);
                    return false;
                }
            }
            return true;
        }

        private static void Step(Coroutine co)
        {
            while (!co.m_done)
            {
                if (co.m_stack.Count == 0)
                {
                    Finish(co);
                    return;
                }
                IEnumerator top = co.m_stack.Peek();
                bool moved;
                try
                {
                    moved = top.MoveNext();
                }
                catch (Exception e)
                {
                    Engine.Report(e);
                    Finish(co);
                    return;
                }
                if (co.m_done)
                {
                    return;
                }
                if (!moved)
                {
                    co.m_stack.Pop();
                    continue;
                }
                object current = top.Current;
                if (current is IEnumerator && !(current is CustomYieldInstruction))
                {
                    co.m_stack.Push((IEnumerator)current);
                    continue;
                }
                Wait(co, current);
                return;
            }
        }

        private static void Wait(Coroutine co, object current)
        {
            co.m_waitFor = current;
            co.m_readyFrame = Time.frameCount + 1;
            if (current is WaitForEndOfFrame && Engine.s_inFrame && !s_afterEndOfFrame)
            {
                co.m_readyFrame = Time.frameCount;
            }
            if (current is WaitForSeconds)
            {
                co.m_readyTime = Time.s_time + ((WaitForSeconds)current).m_Seconds;
            }
        }

        private static void Finish(Coroutine co)
        {
            co.m_done = true;
            s_running.Remove(co);
        }
    }
}
