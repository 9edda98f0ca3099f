// Stand-in for Unity's Input: reports no keys, buttons or touches unless the host sets them. Keys and buttons
// put in the Down and Up sets last one frame (Engine.RunFrame clears them at its end); held ones, touches
// and the mouse position stay until the host changes them, a touch that began or moved staying still on
// the next frames and one that ended going away, as a finger on a device does.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        public static readonly HashSet<KeyCode> KeysHeld = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysDown = new HashSet<KeyCode>();
        public static readonly HashSet<KeyCode> KeysUp = new HashSet<KeyCode>();
        public static readonly HashSet<int> MouseButtonsHeld = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsDown = new HashSet<int>();
        public static readonly HashSet<int> MouseButtonsUp = new HashSet<int>();

        private static Touch[] s_touches = new Touch[0];

        public static Vector3 mousePosition { get; set; }

        public static Touch[] touches
        {
            get { return (Touch[])s_touches.Clone(); }
            set { s_touches = value == null ? new Touch[0] : (Touch[])value.Clone(); }
        }

        public static int touchCount
        {
            get { return s_touches.Length; }
        }

        public static Touch GetTouch(int index)
        {
            return s_touches[index];
        }

        public static bool GetKey(KeyCode key)
        {
            return KeysHeld.Contains(key);
        }

        public static bool GetKeyDown(KeyCode key)
        {
            return KeysDown.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return KeysUp.Contains(key);
        }

        public static bool GetMouseButton(int button)
        {
            return MouseButtonsHeld.Contains(button);
        }

        public static bool GetMouseButtonDown(int button)
        {
            return MouseButtonsDown.Contains(button);
        }

        public static bool GetMouseButtonUp(int button)
        {
            return MouseButtonsUp.Contains(button);
        }

        internal static void EndFrame()
        {
            KeysDown.Clear();
            KeysUp.Clear();
            MouseButtonsDown.Clear();
            MouseButtonsUp.Clear();
            var held = new List<Touch>();
            foreach (Touch touch in s_touches)
            {
                if (touch.phase != TouchPhase.Ended && touch.phase != TouchPhase.Canceled)
                {
                    Touch still = touch;
                    still.phase = TouchPhase.Stationary;
                    still.deltaPosition = Vector2.zero;
                    held.Add(still);
                }
            }
            s_touches = held.ToArray();
        }

        internal static void Clear()
        {
            EndFrame();
            KeysHeld.Clear();
            MouseButtonsHeld.Clear();
            s_touches = new Touch[0];
            mousePosition = Vector3.zero;
        }
    }
}
