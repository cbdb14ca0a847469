// Stand-in for Unity's Input and KeyCode (this project's engine stand-in; see README).
// The host feeds it: EngineHost.KeyDown/KeyUp, SetAxis and MousePosition.
using System.Collections.Generic;

namespace UnityEngine
{
    public enum KeyCode
    {
        None = 0, Backspace = 8, Tab = 9, Return = 13, Escape = 27, Space = 32,
        Alpha0 = 48, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9,
        A = 97, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
        UpArrow = 273, DownArrow, RightArrow, LeftArrow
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
        public static Vector3 mousePosition => EngineHost.MousePosition;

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
