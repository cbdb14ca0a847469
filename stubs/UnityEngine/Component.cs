// Stand-in for Unity's Component, Behaviour and MonoBehaviour (this project's engine stand-in; see README).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public class Component : Object
    {
        internal GameObject m_GameObject;

        internal override Object NameHolder => m_GameObject ?? (Object)this;
        public GameObject gameObject => m_GameObject;
        public Transform transform => m_GameObject.m_Transform;

        public string tag { get => m_GameObject.tag; set => m_GameObject.tag = value; }

        public bool CompareTag(string tag) => m_GameObject.CompareTag(tag);
        public Component GetComponent(Type type) => m_GameObject.GetComponent(type);
        public T GetComponent<T>() => m_GameObject.GetComponent<T>();
        public T[] GetComponents<T>() => m_GameObject.GetComponents<T>();
        public T GetComponentInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentInChildren<T>(includeInactive);
        public T[] GetComponentsInChildren<T>(bool includeInactive = false) => m_GameObject.GetComponentsInChildren<T>(includeInactive);
        public void SendMessage(string methodName, object value = null) => m_GameObject.SendMessage(methodName, value);

        // Engine hooks: the component joined or left its GameObject.
        internal virtual void OnAttach()
        {
        }

        internal virtual void OnDetach()
        {
        }
    }

    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        // On a MonoBehaviour: OnEnable / OnDisable, and Update only while enabled.
        public bool enabled
        {
            get { return m_Enabled; }
            set
            {
                if (m_Enabled != value)
                {
                    m_Enabled = value;
                    Engine.EnabledChanged(this);
                }
            }
        }

        public bool isActiveAndEnabled => m_Enabled && m_GameObject.activeInHierarchy;
    }

    // Messages (Awake, Start, Update...) are found by reflection, public or not; see Engine.
    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, started, enableSent;
        internal MethodInfo[] messages;
        internal readonly List<Coroutine> routines = new List<Coroutine>();

        public Coroutine StartCoroutine(IEnumerator routine) => Coroutine.Start(this, routine, null);

        // The method may take one argument.
        public Coroutine StartCoroutine(string methodName, object value = null)
        {
            IEnumerator routine = Engine.CallByName(this, methodName, value) as IEnumerator;
            if (routine == null)
            {
                Debug.LogError("Coroutine '" + methodName + "' couldn't be started: no such IEnumerator method on " + GetType().Name);
            }
            return Coroutine.Start(this, routine, methodName);
        }

        // Stops the coroutines started by this name.
        public void StopCoroutine(string methodName) => routines.FindAll(c => c.methodName == methodName).ForEach(c => c.Stop());
        public void StopCoroutine(IEnumerator routine) => routines.FindAll(c => c.root == routine).ForEach(c => c.Stop());
        public void StopCoroutine(Coroutine routine) => routine?.Stop();
        public void StopAllCoroutines() => Coroutine.StopAll(this);

        // Calls the named method after time seconds of scaled time.
        public void Invoke(string methodName, float time)
        {
            Engine.invokes.Add(new Engine.Invocation { owner = this, method = methodName, due = Time.time + time });
        }
    }
}
