// Stand-in for the Unity engine: Input. Keys pressed with Engine.PressKey are down during the next frame
// (GetKeyDown and GetKey true), released (GetKeyUp) the frame after. A mouse button is its key, as in
// Unity (GetMouseButton(0) is GetKey(KeyCode.Mouse0)), at mousePosition. No touches.
using System.Collections.Generic;

namespace UnityEngine
{
    public class Input
    {
        static readonly HashSet<KeyCode> queued = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> down = new HashSet<KeyCode>();
        static readonly HashSet<KeyCode> up = new HashSet<KeyCode>();

        public static Vector3 mousePosition { get; internal set; }
        public static int touchCount { get { return 0; } }
        public static bool anyKey { get { return down.Count > 0; } }
        public static bool anyKeyDown { get { return down.Count > 0; } }

        internal static void Press(KeyCode key) { queued.Add(key); }

        internal static void BeginFrame()
        {
            up.Clear();
            up.UnionWith(down);
            down.Clear();
            down.UnionWith(queued);
            queued.Clear();
            up.ExceptWith(down);
        }

        internal static void Reset()
        {
            queued.Clear();
            down.Clear();
            up.Clear();
            mousePosition = Vector3.zero;
        }

        public static bool GetKey(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyDown(KeyCode key) { return down.Contains(key); }
        public static bool GetKeyUp(KeyCode key) { return up.Contains(key); }
        public static bool GetMouseButton(int button) { return GetKey(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonDown(int button) { return GetKeyDown(KeyCode.Mouse0 + button); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp(KeyCode.Mouse0 + button); }
        public static float GetAxis(string axisName) { return 0f; }
        public static Touch GetTouch(int index) { throw new System.ArgumentException("Index out of bounds."); }
    }
}
