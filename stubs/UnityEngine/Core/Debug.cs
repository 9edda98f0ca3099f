// Stand-in for Unity's Debug: messages to the console (errors and exceptions to standard error); lines draw nothing.
using System;

namespace UnityEngine
{
    public static class Debug
    {
        public static void Log(object message)
        {
            Console.WriteLine(message);
        }

        /// <summary>
        /// The context object is ignored here; Unity uses it to highlight that object when its
        /// console entry is selected.
        /// </summary>
        public static void Log(object message, Object context)
        {
            Log(message);
        }

        public static void LogFormat(string format, params object[] args)
        {
            Log(string.Format(format, args));
        }

        /// <summary>
        /// Warnings go to standard output just like Log; Unity marks them as warnings in its
        /// console.
        /// </summary>
        public static void LogWarning(object message)
        {
            Console.WriteLine(message);
        }

        public static void LogWarning(object message, Object context)
        {
            LogWarning(message);
        }

        public static void LogError(object message)
        {
            Console.Error.WriteLine(message);
        }

        public static void LogError(object message, Object context)
        {
            LogError(message);
        }

        // As Unity prints it: the type, the message and the script's frames (not the engine's reflection calls).
        public static void LogException(Exception exception)
        {
            Console.Error.WriteLine(exception.GetType().Name + ": " + exception.Message);
            foreach (string line in (exception.StackTrace ?? "").Split('\n'))
            {
                string frame = line.TrimEnd();
                if (frame.Length > 0 && !frame.TrimStart().StartsWith("at System.Reflection.") && !frame.TrimStart().StartsWith("at UnityEngine.LifeCycle."))
                {
                    Console.Error.WriteLine(frame);
                }
            }
        }

        public static void DrawLine(Vector3 start, Vector3 end)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color)
        {
        }

        public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color)
        {
        }

        public static void DrawRay(Vector3 start, Vector3 dir, Color color, float duration)
        {
        }
    }
}
