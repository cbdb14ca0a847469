// Stand-in for Unity's UnityEngine.Object and ScriptableObject (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.Threading;

namespace UnityEngine
{
    public class Object
    {
        static int lastId;
        readonly int id = Interlocked.Increment(ref lastId);
        internal string m_Name = "";
        internal bool destroyed;

        // A component shares its GameObject's name.
        public string name { get => NameHolder.m_Name; set => NameHolder.m_Name = value; }

        internal virtual Object NameHolder => this;
        public int GetInstanceID() => id;
        public override string ToString() => destroyed ? "null" : name + " (" + GetType().FullName + ")";
        public override bool Equals(object other) => (other == null || other is Object) && this == (Object)other;
        public override int GetHashCode() => id;

        // A destroyed object equals null and converts to false, as in Unity.
        public static bool operator ==(Object x, Object y)
        {
            bool xn = ReferenceEquals(x, null) || x.destroyed, yn = ReferenceEquals(y, null) || y.destroyed;
            return xn || yn ? xn && yn : ReferenceEquals(x, y);
        }

        public static bool operator !=(Object x, Object y) => !(x == y);
        public static implicit operator bool(Object o) => o != null;

        public static Object Instantiate(Object original) => Cloner.Instantiate(original, null, false);
        public static Object Instantiate(Object original, Transform parent) => Cloner.Instantiate(original, parent, false);
        public static Object Instantiate(Object original, Transform parent, bool instantiateInWorldSpace) => Cloner.Instantiate(original, parent, instantiateInWorldSpace);
        public static T Instantiate<T>(T original) where T : Object => (T)Instantiate((Object)original);
        public static T Instantiate<T>(T original, Transform parent) where T : Object => (T)Instantiate((Object)original, parent);
        public static T Instantiate<T>(T original, Transform parent, bool worldPositionStays) where T : Object => (T)Instantiate((Object)original, parent, worldPositionStays);

        // At the end of the frame, or after t seconds of scaled time.
        public static void Destroy(Object obj, float t = 0f) => Engine.Destroy(obj, t);

        // Keeps the object's root GameObject across scene loads.
        public static void DontDestroyOnLoad(Object target)
        {
            GameObject go = target is Component ? ((Component)target).gameObject : target as GameObject;
            if (go != null)
            {
                go.transform.root.gameObject.dontDestroy = true;
            }
        }

        // Active scene objects only; prefabs are not seen.
        public static T FindObjectOfType<T>() where T : Object => (T)FindObjectOfType(typeof(T));

        public static Object FindObjectOfType(Type type)
        {
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                Object found = type.IsInstanceOfType(go) ? go : go.GetComponent(type);
                if (found != null)
                {
                    return found;
                }
            }
            return null;
        }

        public static T[] FindObjectsOfType<T>() where T : Object
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.SceneObjects(true))
            {
                found.AddRange(go is T ? new[] { go as T } : go.GetComponents<T>());
            }
            return found.ToArray();
        }
    }

    public class ScriptableObject : Object
    {
        public static T CreateInstance<T>() where T : ScriptableObject => (T)CreateInstance(typeof(T));
        /// <summary>
        /// The instance is only constructed here, and no Awake or OnEnable message is sent. Unity's
        /// CreateInstance sends both.
        /// </summary>
        public static ScriptableObject CreateInstance(Type type) => (ScriptableObject)Activator.CreateInstance(type, true);
    }
}
