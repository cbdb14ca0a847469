// Stand-in for Unity's UnityEngine.SceneManagement (this project's engine stand-in; see README).
// Scenes are builders that the host registers by name (EngineHost.RegisterScene).
using System;
using System.Collections.Generic;

namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        internal static readonly Dictionary<string, Action> builders = new Dictionary<string, Action>();
        static AsyncOperation loading;
        static string loadingName;

        // Progress grows over a few frames to 0.9; the scene switches at the end of the first
        // frame after that in which allowSceneActivation is true.
        public static AsyncOperation LoadSceneAsync(string sceneName)
        {
            if (!builders.ContainsKey(sceneName))
            {
                Debug.LogError("Scene '" + sceneName + "' couldn't be loaded: it is not registered.");
                return null;
            }
            loadingName = sceneName;
            return loading = new AsyncOperation();
        }

        // Switches at the end of this frame.
        public static void LoadScene(string sceneName)
        {
            AsyncOperation op = LoadSceneAsync(sceneName);
            if (op != null)
            {
                op.Progress = 0.9f;
            }
        }

        // The last step of a frame.
        internal static void Tick()
        {
            AsyncOperation op = loading;
            if (op != null && op.Progress < 0.9f)
            {
                op.Progress = Math.Min(0.9f, op.Progress + 0.3f);
            }
            else if (op != null && op.allowSceneActivation)
            {
                loading = null;
                Switch(loadingName);
                op.CompleteNow();
            }
        }

        // Unloads the current scene's objects (not DontDestroyOnLoad ones, nor prefabs), then
        // builds the new scene; the Awake/OnEnable of its objects run once it is whole.
        internal static void Switch(string sceneName)
        {
            foreach (Transform root in Engine.roots.ToArray())
            {
                if (!root.gameObject.dontDestroy)
                {
                    Engine.DestroyNow(root.gameObject);
                }
            }
            Engine.suspend++;
            try
            {
                builders[sceneName]();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
            finally
            {
                Engine.suspend--;
            }
            foreach (Transform root in Engine.roots.ToArray())
            {
                if (root.gameObject.activeInHierarchy)
                {
                    Engine.Activate(root.gameObject);
                }
            }
        }

        internal static void Reset() => loading = null;
    }
}
