// Stand-in for Unity's native object registry and message dispatch (this project's engine
// stand-in; see README): scene roots, lifecycle messages by reflection, Destroy and Invoke.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
    /// <summary>
    /// Keeps the engine's shared state: the scene roots, the behaviours that have woken, Invoke
    /// timers, and the queued and delayed destroys. Message methods are found by reflection and
    /// cached both per type and per type-and-name pair. Wake sends Awake once and then OnEnable,
    /// and Sleep sends OnDisable. Changes to active or enabled state, and destroys, all go through
    /// these two. Wake does nothing while suspend is above zero. Destroy only queues its object;
    /// FlushDestroys at the end of the frame runs DestroyNow, which stops coroutines, sends
    /// OnDisable, sends OnDestroy to behaviours that had woken, and then detaches the components.
    /// </summary>
    internal static class Engine
    {
        // Message slots, in the order of the names below.
        internal const int Awake = 0, OnEnable = 1, Start = 2, FixedUpdate = 3, Update = 4, LateUpdate = 5,
            OnDisable = 6, OnDestroy = 7, TriggerEnter = 8, CollisionEnter = 11;
        static readonly string[] messageNames =
        {
            "Awake", "OnEnable", "Start", "FixedUpdate", "Update", "LateUpdate", "OnDisable", "OnDestroy",
            "OnTriggerEnter2D", "OnTriggerStay2D", "OnTriggerExit2D", "OnCollisionEnter2D", "OnCollisionStay2D", "OnCollisionExit2D"
        };

        internal class Invocation
        {
            public MonoBehaviour owner;
            public string method;
            public float due;
        }

        internal static readonly List<Transform> roots = new List<Transform>();             // scene roots, in order
        internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>(); // awoken ones
        internal static readonly List<Invocation> invokes = new List<Invocation>();
        static readonly List<Object> pending = new List<Object>();
        static readonly List<KeyValuePair<Object, float>> timed = new List<KeyValuePair<Object, float>>();
        static readonly Dictionary<Type, MethodInfo[]> tables = new Dictionary<Type, MethodInfo[]>();
        static readonly Dictionary<(Type, string), MethodInfo> byName = new Dictionary<(Type, string), MethodInfo>();
        internal static int suspend;   // > 0 while a scene is built: Awake/OnEnable wait until it is done

        // The instance method of that name (public or not, at most one parameter) on the type or a
        // base below MonoBehaviour; the most derived wins.
        internal static MethodInfo FindMethod(Type type, string name)
        {
            MethodInfo found;
            if (!byName.TryGetValue((type, name), out found))
            {
                const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
                for (Type t = type; found == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
                {
                    found = Array.Find(t.GetMethods(flags), m => m.Name == name && !m.IsGenericMethodDefinition && m.GetParameters().Length <= 1);
                }
                byName[(type, name)] = found;
            }
            return found;
        }

        static MethodInfo[] Table(MonoBehaviour mb)
        {
            if (mb.messages == null)
            {
                Type type = mb.GetType();
                if (!tables.TryGetValue(type, out mb.messages))
                {
                    mb.messages = tables[type] = Array.ConvertAll(messageNames, n => FindMethod(type, n));
                }
            }
            return mb.messages;
        }

        internal static bool Has(MonoBehaviour mb, int message) => Table(mb)[message] != null;

        // Sends a message; an exception is logged and the frame goes on.
        internal static void Send(MonoBehaviour mb, int message, object arg = null)
        {
            MethodInfo m = Table(mb)[message];
            if (m != null)
            {
                Call(mb, m, arg);
            }
        }

        internal static object CallByName(MonoBehaviour mb, string name, object arg)
        {
            MethodInfo m = FindMethod(mb.GetType(), name);
            return m == null ? null : Call(mb, m, arg);
        }

        static object Call(MonoBehaviour mb, MethodInfo m, object arg)
        {
            try
            {
                return m.Invoke(mb, BindingFlags.DoNotWrapExceptions, null, m.GetParameters().Length == 0 ? null : new[] { arg }, null);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                return null;
            }
        }

        // The object and everything below it, parents first.
        internal static List<GameObject> Subtree(GameObject go)
        {
            List<GameObject> list = new List<GameObject>();
            AddSubtree(go.m_Transform, list);
            return list;
        }

        static void AddSubtree(Transform t, List<GameObject> list)
        {
            list.Add(t.m_GameObject);
            foreach (Transform c in t.m_Children)
            {
                AddSubtree(c, list);
            }
        }

        // Scene objects (not prefabs), in hierarchy order.
        internal static List<GameObject> SceneObjects(bool activeOnly)
        {
            List<GameObject> list = new List<GameObject>();
            foreach (Transform root in roots)
            {
                AddSubtree(root, list);
            }
            return activeOnly ? list.FindAll(go => go.activeInHierarchy) : list;
        }

        // Awake once, then OnEnable when enabled; only while the object is active.
        internal static void Wake(MonoBehaviour mb)
        {
            if (suspend > 0 || mb.destroyed || !mb.m_GameObject.activeInHierarchy)
            {
                return;
            }
            if (!mb.awoken)
            {
                mb.awoken = true;
                behaviours.Add(mb);
                Send(mb, Awake);
            }
            if (mb.enabled && !mb.enableSent && !mb.destroyed && mb.m_GameObject.activeInHierarchy)
            {
                mb.enableSent = true;
                Send(mb, OnEnable);
            }
        }

        static void Sleep(MonoBehaviour mb)
        {
            if (mb.enableSent)
            {
                mb.enableSent = false;
                Send(mb, OnDisable);
            }
        }

        // Per component, Awake then OnEnable, in hierarchy order.
        internal static void Activate(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour && g.activeInHierarchy)
                    {
                        Wake((MonoBehaviour)c);
                    }
                }
            }
        }

        // OnDisable for what was enabled; coroutines stop.
        static void Deactivate(GameObject go)
        {
            foreach (GameObject g in Subtree(go))
            {
                foreach (Component c in g.components.ToArray())
                {
                    if (c is MonoBehaviour)
                    {
                        Coroutine.StopAll((MonoBehaviour)c);
                        Sleep((MonoBehaviour)c);
                    }
                }
            }
        }

        internal static void ActivityChanged(GameObject go, bool wasActive)
        {
            if (go.activeInHierarchy != wasActive)
            {
                if (wasActive)
                {
                    Deactivate(go);
                }
                else
                {
                    Activate(go);
                }
            }
        }

        internal static void EnabledChanged(Behaviour b)
        {
            MonoBehaviour mb = b as MonoBehaviour;
            if (mb != null && mb.awoken && mb.m_GameObject.activeInHierarchy)
            {
                if (mb.enabled)
                {
                    Wake(mb);
                }
                else
                {
                    Sleep(mb);
                }
            }
        }

        internal static void Destroy(Object obj, float t)
        {
            if (obj is Transform)
            {
                Debug.LogError("Destroying the Transform component is not permitted; destroy the GameObject instead.");
            }
            else if (obj != null && t > 0f)
            {
                timed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
            }
            else if (obj != null && !pending.Contains(obj))
            {
                pending.Add(obj);
            }
        }

        // End of frame: the due delayed destroys, then every pending one (OnDestroy may add more).
        internal static void FlushDestroys()
        {
            float now = Time.time;
            pending.AddRange(timed.FindAll(p => p.Value <= now).ConvertAll(p => p.Key));
            timed.RemoveAll(p => p.Value <= now);
            while (pending.Count > 0)
            {
                Object o = pending[0];
                pending.RemoveAt(0);
                DestroyNow(o);
            }
            behaviours.RemoveAll(b => b.destroyed);
        }

        // OnDisable, then OnDestroy (for what had woken), then the objects are gone.
        internal static void DestroyNow(Object obj)
        {
            if (obj == null || obj is Transform)
            {
                return;
            }
            GameObject go = obj as GameObject;
            if (go == null && !(obj is Component))
            {
                obj.destroyed = true;
                return;
            }
            List<GameObject> all = go != null ? Subtree(go) : new List<GameObject>();
            List<Component> gone = go != null ? all.SelectMany(g => g.components).ToList() : new List<Component> { (Component)obj };
            if (go != null && go.activeInHierarchy)
            {
                Deactivate(go);
            }
            foreach (Component c in gone)
            {
                MonoBehaviour mb = c as MonoBehaviour;
                if (mb != null && !mb.destroyed)
                {
                    Coroutine.StopAll(mb);
                    Sleep(mb);
                    if (mb.awoken)
                    {
                        Send(mb, OnDestroy);
                    }
                }
            }
            if (go != null)
            {
                (go.m_Transform.m_Parent != null ? go.m_Transform.m_Parent.m_Children : roots).Remove(go.m_Transform);
                all.ForEach(g => g.destroyed = true);
            }
            foreach (Component c in gone)
            {
                c.m_GameObject.components.Remove(c);
                c.destroyed = true;
                c.OnDetach();
            }
        }

        // The due Invoke calls (scaled time).
        internal static void RunInvokes()
        {
            float now = Time.time;
            foreach (Invocation inv in invokes.FindAll(i => i.due <= now))
            {
                if (invokes.Remove(inv) && inv.owner != null)
                {
                    CallByName(inv.owner, inv.method, null);
                }
            }
        }

        // Host reset: everything goes (with OnDisable/OnDestroy) except the prefab holder.
        internal static void Clear()
        {
            foreach (Transform root in roots.ToArray())
            {
                DestroyNow(root.m_GameObject);
            }
            roots.Clear();
            behaviours.Clear();
            invokes.Clear();
            pending.Clear();
            timed.Clear();
            suspend = 0;
        }
    }
}
