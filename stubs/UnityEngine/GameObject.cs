// Stand-in for Unity's GameObject (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class GameObject : Object
    {
        internal readonly List<Component> components = new List<Component>();
        internal Transform m_Transform;
        internal bool m_Active = true;
        internal string m_Tag = "Untagged";
        internal int m_Layer;
        internal bool dontDestroy;   // a root kept across scene loads

        public GameObject() : this("New Game Object")
        {
        }

        // A Transform subclass in the list (RectTransform) takes the Transform's place.
        public GameObject(string name, params Type[] components)
            : this(Array.Find(components ?? Type.EmptyTypes, t => typeof(Transform).IsAssignableFrom(t)) ?? typeof(Transform), name)
        {
            Engine.roots.Add(m_Transform);
            foreach (Type t in components ?? Type.EmptyTypes)
            {
                if (!typeof(Transform).IsAssignableFrom(t))
                {
                    AddComponent(t);
                }
            }
        }

        // Not placed in any scene (clones under construction, the prefab holder).
        internal GameObject(Type transformType, string name)
        {
            m_Name = name;
            Attach((Transform)Activator.CreateInstance(transformType, true));
        }

        public Transform transform => m_Transform;
        public GameObject gameObject => this;
        public bool activeSelf => m_Active;

        public bool activeInHierarchy
        {
            get
            {
                for (Transform t = m_Transform; t != null; t = t.m_Parent)
                {
                    if (!t.m_GameObject.m_Active)
                    {
                        return false;
                    }
                }
                return !destroyed;
            }
        }

        /// <summary>
        /// Any string is accepted as a tag here, and CompareTag with an unknown tag simply gives
        /// false. Unity throws when an undefined tag is assigned and logs an error when one is
        /// compared.
        /// </summary>
        public string tag { get => m_Tag; set => m_Tag = value; }
        /// <summary>
        /// Any int is stored here. Unity accepts only layers 0 to 31 and logs an error for anything
        /// else.
        /// </summary>
        public int layer { get => m_Layer; set => m_Layer = value; }

        public bool CompareTag(string tag) => m_Tag == tag;

        // Activation runs Awake/OnEnable below; deactivation runs OnDisable and stops coroutines.
        public void SetActive(bool value)
        {
            if (m_Active != value && !destroyed)
            {
                bool was = activeInHierarchy;
                m_Active = value;
                Engine.ActivityChanged(this, was);
            }
        }

        internal void Attach(Component c)
        {
            c.m_GameObject = this;
            if (c is Transform)
            {
                m_Transform = (Transform)c;
            }
            components.Add(c);
            c.OnAttach();
        }

        public T AddComponent<T>() where T : Component => (T)AddComponent(typeof(T));

        public Component AddComponent(Type type)
        {
            if (typeof(Transform).IsAssignableFrom(type))
            {
                throw new ArgumentException("a GameObject has one Transform; give its type to the GameObject constructor");
            }
            Component c = (Component)Activator.CreateInstance(type, true);
            Attach(c);
            if (c is MonoBehaviour)
            {
                Engine.Wake((MonoBehaviour)c);
            }
            return c;
        }

        public Component GetComponent(Type type) => components.Find(type.IsInstanceOfType);

        public T GetComponent<T>()
        {
            Component c = components.Find(x => x is T);
            return c == null ? default(T) : (T)(object)c;
        }

        public T[] GetComponents<T>() => components.FindAll(x => x is T).ConvertAll(x => (T)(object)x).ToArray();

        // Inactive objects are skipped unless includeInactive.
        public T GetComponentInChildren<T>(bool includeInactive = false)
        {
            T[] all = GetComponentsInChildren<T>(includeInactive);
            return all.Length > 0 ? all[0] : default(T);
        }

        public T[] GetComponentsInChildren<T>(bool includeInactive = false)
        {
            List<T> found = new List<T>();
            foreach (GameObject go in Engine.Subtree(this))
            {
                if (includeInactive || go.activeInHierarchy)
                {
                    found.AddRange(go.GetComponents<T>());
                }
            }
            return found.ToArray();
        }

        // Calls the named method (public or not) on every MonoBehaviour here.
        public void SendMessage(string methodName, object value = null)
        {
            // When no component has the method, nothing happens here. Unity's default SendMessage
            // option requires a receiver and logs an error in that case.
            foreach (Component c in components.ToArray())
            {
                if (c is MonoBehaviour && !c.destroyed)
                {
                    Engine.CallByName((MonoBehaviour)c, methodName, value);
                }
            }
        }

        // Active scene objects only.
        public static GameObject Find(string name) => Engine.SceneObjects(true).Find(go => go.m_Name == name);
        /// <summary>
        /// A tag that is not defined gives an empty array in this stub, unlike Unity, which throws.
        /// </summary>
        public static GameObject[] FindGameObjectsWithTag(string tag) => Engine.SceneObjects(true).FindAll(go => go.m_Tag == tag).ToArray();
    }
}
