// Stand-in for UnityEngine.Input: keys held or released by the Player's `key` command; a key
// counts as pressed down (or up) in the frame after its change. Keys are named as KeyCode names
// them, in any case ("Escape", "W", "Mouse0"); mouse button n is "Mouse<n>".
using System.Collections.Generic;

namespace UnityEngine
{
    public static class Input
    {
        static readonly HashSet<string> held = new HashSet<string>();
        static readonly HashSet<string> down = new HashSet<string>();
        static readonly HashSet<string> up = new HashSet<string>();
        static readonly List<KeyValuePair<string, bool>> pending = new List<KeyValuePair<string, bool>>();

        /// <summary>Holds (or releases) a key from the next frame on.</summary>
        public static void SetKey(string name, bool pressed) { pending.Add(new KeyValuePair<string, bool>(name.ToLowerInvariant(), pressed)); }

        internal static void BeginFrame()
        {
            down.Clear();
            up.Clear();
            foreach (KeyValuePair<string, bool> p in pending)
            {
                if (p.Value && held.Add(p.Key)) down.Add(p.Key);
                if (!p.Value && held.Remove(p.Key)) up.Add(p.Key);
            }
            pending.Clear();
        }

        public static bool GetKey(string name) { return held.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyDown(string name) { return down.Contains(name.ToLowerInvariant()); }
        public static bool GetKeyUp(string name) { return up.Contains(name.ToLowerInvariant()); }
        public static bool GetKey(KeyCode key) { return GetKey(key.ToString()); }
        public static bool GetKeyDown(KeyCode key) { return GetKeyDown(key.ToString()); }
        public static bool GetMouseButtonUp(int button) { return GetKeyUp("Mouse" + button); }
    }

    public enum KeyCode
    {
        None = 0, Escape = 27, Space = 32, Alpha1 = 49, Alpha2 = 50, Alpha3 = 51,
        A = 97, D = 100, Q = 113, R = 114, S = 115, W = 119, Y = 121,
        World0 = 160, World1 = 161, World2 = 162, World11 = 171, World12 = 172, World14 = 174,
        LeftShift = 304, Mouse0 = 323, Mouse5 = 328, Mouse6 = 329
    }
}
