// The host side of this project's engine stand-in (see README): Unity's player loop, driven by
// the program that builds the scenes. Not part of Unity's API.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using UnityEngine.SceneManagement;

namespace UnityEngine
{
    public static class EngineHost
    {
        public static float FrameTime = 1f / 60f;       // unscaled seconds per frame
        public static bool Pace = false;                // true: Step/Run sleep so frames follow the wall clock
        public static string ResourcesFolder = Path.Combine(AppContext.BaseDirectory, "Resources");
        public static List<string> OpenedUrls = new List<string>();  // Application.OpenURL records here
        public static bool QuitRequested;                             // Application.Quit sets it
        public static Action<string> Log = Console.WriteLine;         // Debug.Log* go here

        static GameObject prefabRoot;
        static readonly Stopwatch wall = Stopwatch.StartNew();
        static bool paced;                  // the last frame was paced
        static double paceWall, paceClock;  // the wall and engine clocks when pacing began

        // build() creates the scene's root objects; their Awake/OnEnable run once it returns.
        public static void RegisterScene(string name, Action build) => SceneManager.builders[name] = build;

        // A prefab GameObject, Sprite, AudioClip... for Resources.Load(path).
        public static void RegisterResource(string path, Object asset) => Resources.registered[path] = asset;

        // An inactive holder that survives scene loads and Reset. Objects under it are prefabs: no
        // messages, not found by Find/FindObjectOfType. Parent a new prefab here before adding
        // its components, so that none of them wakes.
        public static Transform PrefabRoot
        {
            get
            {
                if (prefabRoot == null)
                {
                    prefabRoot = new GameObject(typeof(Transform), "PrefabRoot") { m_Active = false };
                }
                return prefabRoot.transform;
            }
        }

        // Runs the [RuntimeInitializeOnLoadMethod] methods (AfterSceneLoad ones after the scene),
        // and builds the first scene.
        public static void Start(string firstScene)
        {
            List<MethodInfo> inits = Initializers().ToList();
            Func<MethodInfo, bool> after = m => m.GetCustomAttribute<RuntimeInitializeOnLoadMethodAttribute>().loadType == RuntimeInitializeLoadType.AfterSceneLoad;
            inits.Where(m => !after(m)).ToList().ForEach(Call);
            SceneManager.Switch(firstScene);
            inits.Where(after).ToList().ForEach(Call);
        }

        public static void Step(int frames = 1)
        {
            for (int i = 0; i < frames; i++)
            {
                Frame();
            }
        }

        public static void Run(float seconds)
        {
            for (double end = Time.unscaled + seconds - 1e-4; Time.unscaled < end;)
            {
                Frame();
            }
        }

        // Destroys every object (with OnDisable/OnDestroy); registered scenes and resources and
        // the prefabs stay. Time, input and the host records start over.
        public static void Reset()
        {
            Engine.Clear();
            Coroutine.Clear();
            Physics2D.Reset();
            SceneManager.Reset();
            Resources.loaded.Clear();
            Input.Clear();
            Time.Reset();
            Screen.SetResolution(1080, 1920, true);
            OpenedUrls.Clear();
            QuitRequested = false;
            Application.platform = RuntimePlatform.LinuxPlayer;
            paced = false;
        }

        // Every live scene object (not prefabs), in hierarchy order.
        public static IEnumerable<GameObject> AllObjects() => Engine.SceneObjects(false);

        // Seen by GetKeyDown/GetKeyUp in the next frame; GetKey holds in between.
        public static void KeyDown(KeyCode k) => Input.Queue(k, true);
        public static void KeyUp(KeyCode k) => Input.Queue(k, false);

        // Input.GetAxis reads it at once.
        public static void SetAxis(string name, float value) => Input.axes[name] = value;

        // Fixed steps (FixedUpdate, physics, contacts), Start for new ones, Update, coroutines,
        // Invoke timers, LateUpdate, end-of-frame destroys, scene activation.
        static void Frame()
        {
            double dt = FrameTime;
            if (Pace)
            {
                if (!paced)
                {
                    paceWall = wall.Elapsed.TotalSeconds;
                    paceClock = Time.unscaled;
                }
                double ahead = paceClock + (wall.Elapsed.TotalSeconds - paceWall) - (Time.unscaled + dt);
                if (ahead < 0)
                {
                    Thread.Sleep(TimeSpan.FromSeconds(-ahead));
                }
                // A late frame takes the time it really took.
                dt = Math.Max(dt, paceClock + (wall.Elapsed.TotalSeconds - paceWall) - Time.unscaled);
            }
            paced = Pace;
            Time.frames++;
            Time.unscaledFrameDelta = (float)dt;
            Time.unscaled += dt;
            Time.frameDelta = (float)Math.Min(dt, Time.maximumDeltaTime) * Time.timeScale;
            Time.scaled += Time.frameDelta;

            Input.NextFrame();
            AsyncOperation.RaiseFinished();
            RunStarts();
            while (Time.fixedClock + Time.fixedDeltaTime <= Time.scaled + 1e-6)
            {
                Time.fixedClock += Time.fixedDeltaTime;
                Time.inFixedStep = true;
                Broadcast(Engine.FixedUpdate);
                Physics2D.Step(Time.fixedDeltaTime);
                Time.inFixedStep = false;
            }
            RunStarts();
            Broadcast(Engine.Update);
            Coroutine.ResumeAll();
            Engine.RunInvokes();
            Broadcast(Engine.LateUpdate);
            Engine.FlushDestroys();
            SceneManager.Tick();
        }

        // Start, once, for enabled components on active objects.
        static void RunStarts()
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (!mb.started && !mb.destroyed && mb.isActiveAndEnabled)
                {
                    mb.started = true;
                    Engine.Send(mb, Engine.Start);
                }
            }
        }

        // A per-frame message to every started, enabled component on an active object.
        static void Broadcast(int message)
        {
            foreach (MonoBehaviour mb in Engine.behaviours.ToArray())
            {
                if (mb.started && !mb.destroyed && Engine.Has(mb, message) && mb.isActiveAndEnabled)
                {
                    Engine.Send(mb, message);
                }
            }
        }

        // Static methods marked [RuntimeInitializeOnLoadMethod] in the loaded assemblies and those
        // they reference (loaded here) that use this engine.
        static IEnumerable<MethodInfo> Initializers()
        {
            string engine = typeof(EngineHost).Assembly.GetName().Name;
            Func<string, bool> framework = n => n.StartsWith("System") || n.StartsWith("Microsoft") || n == "netstandard" || n == "mscorlib";
            HashSet<string> seen = new HashSet<string>();
            Queue<Assembly> queue = new Queue<Assembly>(AppDomain.CurrentDomain.GetAssemblies());
            while (queue.Count > 0)
            {
                Assembly asm = queue.Dequeue();
                if (asm.IsDynamic || framework(asm.GetName().Name) || !seen.Add(asm.GetName().Name))
                {
                    continue;
                }
                AssemblyName[] refs = asm.GetReferencedAssemblies();
                foreach (AssemblyName r in refs.Where(r => !framework(r.Name) && !seen.Contains(r.Name)))
                {
                    try
                    {
                        queue.Enqueue(Assembly.Load(r));
                    }
                    catch (Exception)
                    {
                        // Not loadable here, so it holds no scripts that run.
                    }
                }
                if (refs.Any(r => r.Name == engine))
                {
                    foreach (Type t in asm.GetTypes())
                    {
                        foreach (MethodInfo m in t.GetMethods(BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                        {
                            if (m.IsDefined(typeof(RuntimeInitializeOnLoadMethodAttribute)) && m.GetParameters().Length == 0)
                            {
                                yield return m;
                            }
                        }
                    }
                }
            }
        }

        static void Call(MethodInfo m)
        {
            try
            {
                m.Invoke(null, BindingFlags.DoNotWrapExceptions, null, null, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
