// Stand-in for Unity's UnityEngine.Events.UnityEvent and UnityEvent<T0> (this project's engine stand-in; see README).
using System;
using System.Collections.Generic;

namespace UnityEngine.Events
{
    [Serializable]
    public class UnityEvent : UnityEventBase
    {
        // Runtime listeners are not serialized: Instantiate does not copy them.
        [NonSerialized] List<UnityAction> calls = new List<UnityAction>();

        public void AddListener(UnityAction call)
        {
            if (calls == null)
            {
                calls = new List<UnityAction>();
            }
            calls.Add(call);
        }

        public void RemoveListener(UnityAction call)
        {
            if (calls != null)
            {
                // Drops only the first equal delegate; Unity's RemoveListener drops every listener
                // with that target and method.
                calls.Remove(call);
            }
        }

        // Runtime listeners first, then persistent calls.
        public void Invoke()
        {
            // Unity runs persistent calls before runtime listeners; this stub reverses that order.
            if (calls != null)
            {
                foreach (UnityAction call in calls.ToArray())
                {
                    call();
                }
            }
            InvokePersistent(null, null);
        }
    }

    [Serializable]
    public abstract class UnityEvent<T0> : UnityEventBase
    {
        [NonSerialized] List<UnityAction<T0>> calls = new List<UnityAction<T0>>();

        public void AddListener(UnityAction<T0> call)
        {
            if (calls == null)
            {
                calls = new List<UnityAction<T0>>();
            }
            calls.Add(call);
        }

        public void RemoveListener(UnityAction<T0> call)
        {
            if (calls != null)
            {
                calls.Remove(call);
            }
        }

        public void Invoke(T0 arg0)
        {
            if (calls != null)
            {
                foreach (UnityAction<T0> call in calls.ToArray())
                {
                    call(arg0);
                }
            }
            InvokePersistent(typeof(T0), arg0);
        }
    }
}
