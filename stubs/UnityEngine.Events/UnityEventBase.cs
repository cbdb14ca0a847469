// Stand-in for Unity's UnityEngine.Events.UnityEventBase and its persistent (Inspector-wired) calls
// (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using System.Runtime.ExceptionServices;

namespace UnityEngine.Events
{
    // One call wired like the Inspector does: a method by name on a target, with an optional fixed argument.
    [Serializable]
    public class PersistentCall
    {
        public Object target;
        public string method;
        /// <summary>
        /// Unity keeps a typed argument, a listener mode and a call state chosen in the Inspector;
        /// here one string, parsed when the event fires.
        /// </summary>
        public string argument;
    }

    [Serializable]
    public abstract class UnityEventBase
    {
        // Serialized, so Instantiate copies it and points targets inside the clone at the clone.
        [SerializeField] protected List<PersistentCall> persistentCalls = new List<PersistentCall>();

        // Host only: wire a call that survives Instantiate. Throws when the target has no such method.
        public void AddPersistentListener(Object target, string method, string argument = null)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }
            if (FindMethods(target.GetType(), method).Count == 0)
            {
                throw new ArgumentException(target.GetType().Name + " has no method " + method);
            }
            if (persistentCalls == null)
            {
                persistentCalls = new List<PersistentCall>();
            }
            persistentCalls.Add(new PersistentCall { target = target, method = method, argument = argument });
        }

        // Calls every persistent call; valueType is null for an event without a value.
        protected void InvokePersistent(Type valueType, object value)
        {
            if (persistentCalls == null)
            {
                return;
            }
            foreach (PersistentCall call in persistentCalls.ToArray())
            {
                // A destroyed (or missing) target is skipped.
                if (call == null || call.target == null)
                {
                    continue;
                }
                object[] args;
                MethodInfo m = Resolve(call, valueType, value, out args);
                if (m == null)
                {
                    Debug.LogError("UnityEvent: no fitting method " + call.method + " on " + call.target.GetType().Name);
                    continue;
                }
                try
                {
                    m.Invoke(call.target, args);
                }
                catch (TargetInvocationException e)
                {
                    ExceptionDispatchInfo.Capture(e.InnerException).Throw();
                }
            }
        }

        static MethodInfo Resolve(PersistentCall call, Type valueType, object value, out object[] args)
        {
            List<MethodInfo> methods = FindMethods(call.target.GetType(), call.method);
            // Unity binds the one overload fixed by the stored mode; here the first one-parameter
            // method the argument string converts to wins, then one accepting the event's value,
            // then a parameterless one.
            if (call.argument != null)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && TryConvert(call.argument, ps[0].ParameterType, out object converted))
                    {
                        args = new object[] { converted };
                        return m;
                    }
                }
            }
            if (valueType != null)
            {
                foreach (MethodInfo m in methods)
                {
                    ParameterInfo[] ps = m.GetParameters();
                    if (ps.Length == 1 && ps[0].ParameterType.IsAssignableFrom(valueType))
                    {
                        args = new object[] { value };
                        return m;
                    }
                }
            }
            foreach (MethodInfo m in methods)
            {
                if (m.GetParameters().Length == 0)
                {
                    args = new object[0];
                    return m;
                }
            }
            args = null;
            return null;
        }

        /// <summary>
        /// Only string, int, float and bool parse here; Unity can also store a fixed Object
        /// argument.
        /// </summary>
        static bool TryConvert(string s, Type type, out object result)
        {
            result = null;
            CultureInfo inv = CultureInfo.InvariantCulture;
            if (type == typeof(string))
            {
                result = s;
            }
            else if (type == typeof(int) && int.TryParse(s, NumberStyles.Integer, inv, out int i))
            {
                result = i;
            }
            else if (type == typeof(float) && float.TryParse(s, NumberStyles.Float, inv, out float f))
            {
                result = f;
            }
            else if (type == typeof(bool) && bool.TryParse(s, out bool b))
            {
                result = b;
            }
            return result != null;
        }

        // Instance methods by name on the type and its bases, public or not, most derived first.
        static List<MethodInfo> FindMethods(Type type, string name)
        {
            List<MethodInfo> found = new List<MethodInfo>();
            BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type t = type; t != null; t = t.BaseType)
            {
                foreach (MethodInfo m in t.GetMethods(flags))
                {
                    if (m.Name == name && !m.IsGenericMethodDefinition)
                    {
                        found.Add(m);
                    }
                }
            }
            return found;
        }
    }
}
