// Stand-in for Unity's Input and KeyCode (this project's engine stand-in; see README).
// The host feeds it: EngineHost.KeyDown/KeyUp and SetAxis; there is no mouse.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        Escape = 27, A = 97, D = 100, M = 109, N = 110, P = 112
    }

    public static class Input
    {
        static readonly HashSet<KeyCode> held = new HashSet<KeyCode>(), down = new HashSet<KeyCode>(), up = new HashSet<KeyCode>();
        static readonly List<(KeyCode key, bool press)> queue = new List<(KeyCode, bool)>();
        internal static readonly Dictionary<string, float> axes = new Dictionary<string, float>();

        public static bool GetKey(KeyCode key) => held.Contains(key);
        public static bool GetKeyDown(KeyCode key) => down.Contains(key);
        public static bool GetKeyUp(KeyCode key) => up.Contains(key);
        public static float GetAxis(string axisName) => axes.TryGetValue(axisName, out float v) ? v : 0f;
        public static Vector3 mousePosition => Vector3.zero;

        internal static void Queue(KeyCode key, bool press) => queue.Add((key, press));

        // Frame start: one change per key and frame, so a press and a release given between two
        // frames show as down in the first and up in the next.
        internal static void NextFrame()
        {
            down.Clear();
            up.Clear();
            List<(KeyCode key, bool press)> later = new List<(KeyCode, bool)>();
            foreach ((KeyCode key, bool press) in queue)
            {
                if (down.Contains(key) || up.Contains(key))
                {
                    later.Add((key, press));
                }
                else if (press ? held.Add(key) : held.Remove(key))
                {
                    (press ? down : up).Add(key);
                }
            }
            queue.Clear();
            queue.AddRange(later);
        }

        internal static void Clear()
        {
            foreach (var set in new[] { held, down, up })
            {
                set.Clear();
            }
            queue.Clear();
            axes.Clear();
        }
    }
}
