// Stand-in for UnityEngine.Input: keys held or released by the Player's `key` command; a key
// counts as pressed down (or up) in the frame after its change.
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
    }
}
