// Stand-in for Unity: Input (keys, mouse, wheel, typed text) and Event (what OnGUI sees), set by the
// text console (StandIn/ConsoleCommands.cs) one frame at a time. No joystick is attached.
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        internal static HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        internal static bool[] mouseHeld = new bool[3], mouseDown = new bool[3], mouseUp = new bool[3];
        internal static Vector3 s_MousePosition;
        internal static Vector2 s_Scroll;
        internal static string s_InputString = string.Empty;

        public static bool GetKey(KeyCode key) { return held.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return button >= 0 && button < 3 && mouseHeld[button]; }
        public static bool GetMouseButtonDown(int button) { return button >= 0 && button < 3 && mouseDown[button]; }
        public static bool GetMouseButtonUp(int button) { return button >= 0 && button < 3 && mouseUp[button]; }
        public static Vector3 mousePosition { get { return s_MousePosition; } }
        public static Vector2 mouseScrollDelta { get { return s_Scroll; } }
        public static string inputString { get { return s_InputString; } }
        public static string[] GetJoystickNames() { return new string[0]; }

        internal static void Press(KeyCode k) { if (held.Add(k)) down.Add(k); }
        internal static void Release(KeyCode k) { if (held.Remove(k)) up.Add(k); }
        internal static void MousePress(int b) { if (!mouseHeld[b]) { mouseHeld[b] = true; mouseDown[b] = true; } }
        internal static void MouseRelease(int b) { if (mouseHeld[b]) { mouseHeld[b] = false; mouseUp[b] = true; } }

        // After each frame: the one-frame states end.
        internal static void EndFrame()
        {
            down.Clear();
            up.Clear();
            for (int i = 0; i < 3; i++) { mouseDown[i] = false; mouseUp[i] = false; }
            s_Scroll = new Vector2(0, 0);
            s_InputString = string.Empty;
        }
    }

    public sealed class Event
    {
        internal static Event s_Current;
        public static Event current { get { return s_Current; } }

        public EventType type { get; set; }
        public Vector2 delta { get; set; }
    }
}
