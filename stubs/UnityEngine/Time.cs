// Stand-in for Unity's Time, Debug and Random (this project's engine stand-in; see README).
using System;

namespace UnityEngine
{
    // The host's clock: EngineHost.FrameTime per frame, or the wall clock when paced.
    public static class Time
    {
        static float scale = 1f;
        internal static double unscaled, scaled, fixedClock;
        internal static float frameDelta, unscaledFrameDelta;
        internal static bool inFixedStep;
        internal static int frames;

        public static float timeScale { get => scale; set => scale = Math.Max(0f, value); }

        // Inside FixedUpdate, deltaTime is fixedDeltaTime and time is the fixed clock, as in Unity.
        public static float deltaTime => inFixedStep ? fixedDeltaTime : frameDelta;
        public static float time => (float)(inFixedStep ? fixedClock : scaled);
        public static float unscaledDeltaTime => unscaledFrameDelta;
        public static float fixedDeltaTime { get; set; } = 0.02f;
        public static float maximumDeltaTime { get; set; } = 1f / 3f;
        public static float unscaledTime => (float)unscaled;
        public static float realtimeSinceStartup => (float)unscaled;
        public static int frameCount => frames;

        internal static void Reset()
        {
            unscaled = scaled = fixedClock = 0.0;
            frameDelta = unscaledFrameDelta = 0f;
            frames = 0;
            scale = 1f;
        }
    }

    // Everything goes to EngineHost.Log; warnings and errors are marked.
    public static class Debug
    {
        static void Write(string prefix, object message) => EngineHost.Log?.Invoke(prefix + (message ?? "Null"));

        public static void Log(object message) => Write("", message);
        public static void LogWarning(object message) => Write("Warning: ", message);
        public static void LogError(object message) => Write("Error: ", message);
        public static void LogException(Exception exception) => Write("Exception: ", exception);
    }

    public static class Random
    {
        static System.Random rng = new System.Random();

        public static void InitState(int seed) => rng = new System.Random(seed);

        // 0 to 1, both included.
        public static float value => (float)(rng.Next(0, 16777217) / 16777216.0);

        // max included.
        public static float Range(float min, float max) => min + (max - min) * value;

        // max excluded.
        public static int Range(int min, int max) => min < max ? rng.Next(min, max) : min;
    }
}
