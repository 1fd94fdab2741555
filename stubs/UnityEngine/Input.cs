// Stands in for the Unity engine: input and immediate-mode GUI buttons, fed by the host each frame.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode { Alpha1, Alpha2, Alpha3, Alpha4 }

    public static class Input
    {
        static HashSet<string> held = new HashSet<string>();
        static HashSet<string> previous = new HashSet<string>();
        static float horizontal;
        static KeyCode? pressed;
        internal static string clicked;

        /// <summary>What is held in the coming frame; key and click count in it alone.</summary>
        public static void Set(IEnumerable<string> buttons, float horizontalAxis, KeyCode? key, string click)
        {
            previous = held;
            held = new HashSet<string>(buttons);
            horizontal = horizontalAxis;
            pressed = key;
            clicked = click;
        }

        public static bool GetButtonDown(string name) { return held.Contains(name) && !previous.Contains(name); }
        public static bool GetButtonUp(string name) { return !held.Contains(name) && previous.Contains(name); }
        public static bool GetMouseButtonDown(int button) { return GetButtonDown("Mouse" + button); }
        public static bool GetMouseButtonUp(int button) { return GetButtonUp("Mouse" + button); }
        public static float GetAxis(string name) { return name == "Horizontal" ? horizontal : 0; }
        public static bool GetKeyDown(KeyCode key) { return pressed == key; }

        public static bool anyKeyDown
        {
            get
            {
                foreach (string name in held)
                    if (!previous.Contains(name)) return true;
                return pressed.HasValue;
            }
        }
    }

    public struct Rect
    {
        public Rect(float x, float y, float width, float height) { }
    }

    public static class GUI
    {
        /// <summary>True in the frame where the host clicks that label.</summary>
        public static bool Button(Rect position, string text) { return Input.clicked == text; }
    }
}
