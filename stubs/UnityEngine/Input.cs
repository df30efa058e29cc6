// Stand-in for the Unity engine (UnityEngine): Input, fed by the host (Tap, SetButton, SetAxis).
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> pressedThisStep = new HashSet<string>();
        static readonly HashSet<string> pressedNext = new HashSet<string>();
        static readonly Dictionary<string, float> axes = new Dictionary<string, float>();
        static bool tapThisStep;
        static bool tapNext;

        public static Vector3 mousePosition { get; private set; }

        /// <summary>
        /// Only button 0 can report a press, and only through Tap. Unity reports presses of every
        /// mouse button.
        /// </summary>
        public static bool GetMouseButtonDown(int button) { return button == 0 && tapThisStep; }

        public static bool GetButton(string buttonName) { return held.Contains(buttonName); }

        public static bool GetButtonDown(string buttonName) { return pressedThisStep.Contains(buttonName); }

        public static float GetAxis(string axisName)
        {
            float value;
            // The host's value is returned unchanged, without the smoothing and gravity that
            // Unity's input settings apply to axes.
            return axes.TryGetValue(axisName, out value) ? value : 0f;
        }

        // Host: a touch at this screen position; GetMouseButtonDown(0) is true during the next step.
        public static void Tap(Vector3 screenPosition)
        {
            mousePosition = screenPosition;
            tapNext = true;
        }

        // Host: GetButton follows it; a press makes GetButtonDown true during the next step.
        public static void SetButton(string name, bool pressed)
        {
            if (pressed && !held.Contains(name))
            {
                pressedNext.Add(name);
            }
            if (pressed)
            {
                held.Add(name);
            }
            else
            {
                held.Remove(name);
            }
        }

        // Host: GetAxis(name) returns it.
        public static void SetAxis(string name, float value)
        {
            axes[name] = value;
        }

        internal static void BeginStep()
        {
            tapThisStep = tapNext;
            tapNext = false;
            pressedThisStep.Clear();
            pressedThisStep.UnionWith(pressedNext);
            pressedNext.Clear();
        }

        internal static void EndStep()
        {
            tapThisStep = false;
            pressedThisStep.Clear();
        }

        internal static void Reset()
        {
            held.Clear();
            pressedThisStep.Clear();
            pressedNext.Clear();
            axes.Clear();
            tapThisStep = false;
            tapNext = false;
            mousePosition = Vector3.zero;
        }
    }
}
