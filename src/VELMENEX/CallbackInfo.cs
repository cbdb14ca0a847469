/*
 * The kit's callback store: callbacks kept by key, one table for each number of arguments. Add
 * chains a callback onto what is there, Set replaces it, Run calls what is there (nothing if the
 * key is missing). CallbackManager keeps a store under a fresh key for the Android side.
 */
using System;
using System.Collections;
using System.Collections.Generic;

namespace VELMENEX
{
    public enum EventType
    {
        Click,
        Close,
        Expose,
        NoAds,
        Reward,
        NoReward,
        Success,
        Failure,
        Error,
        Cancel,
        Complete,
        Statistic,
    }

    public class CallbackInfo
    {
        Hashtable callbacks0 = new Hashtable();
        Hashtable callbacks1 = new Hashtable();
        Hashtable callbacks2 = new Hashtable();
        Hashtable callbacks3 = new Hashtable();
        Hashtable callbacks4 = new Hashtable();

        // Chains value onto the delegate stored under key.
        static void Combine(Hashtable table, object key, Delegate value)
        {
            table[key] = Delegate.Combine(table[key] as Delegate, value);
        }

        public Action Get(object key) { return callbacks0[key] as Action; }
        public void Set(object key, Action value) { callbacks0[key] = value; }
        public void Add(object key, Action value) { Combine(callbacks0, key, value); }
        public void Run(object key)
        {
            var action = Get(key);
            if (action != null) action();
        }

        public Action<T1> Get<T1>(object key) { return callbacks1[key] as Action<T1>; }
        public void Set<T1>(object key, Action<T1> value) { callbacks1[key] = value; }
        public void Add<T1>(object key, Action<T1> value) { Combine(callbacks1, key, value); }
        public void Run<T1>(object key, T1 t1)
        {
            var action = Get<T1>(key);
            if (action != null) action(t1);
        }

        public Action<T1, T2> Get<T1, T2>(object key) { return callbacks2[key] as Action<T1, T2>; }
        public void Set<T1, T2>(object key, Action<T1, T2> value) { callbacks2[key] = value; }
        public void Add<T1, T2>(object key, Action<T1, T2> value) { Combine(callbacks2, key, value); }
        public void Run<T1, T2>(object key, T1 t1, T2 t2)
        {
            var action = Get<T1, T2>(key);
            if (action != null) action(t1, t2);
        }

        public Action<T1, T2, T3> Get<T1, T2, T3>(object key) { return callbacks3[key] as Action<T1, T2, T3>; }
        public void Set<T1, T2, T3>(object key, Action<T1, T2, T3> value) { callbacks3[key] = value; }
        public void Add<T1, T2, T3>(object key, Action<T1, T2, T3> value) { Combine(callbacks3, key, value); }
        public void Run<T1, T2, T3>(object key, T1 t1, T2 t2, T3 t3)
        {
            var action = Get<T1, T2, T3>(key);
            if (action != null) action(t1, t2, t3);
        }

        public Action<T1, T2, T3, T4> Get<T1, T2, T3, T4>(object key) { return callbacks4[key] as Action<T1, T2, T3, T4>; }
        public void Set<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) { callbacks4[key] = value; }
        public void Add<T1, T2, T3, T4>(object key, Action<T1, T2, T3, T4> value) { Combine(callbacks4, key, value); }
        public void Run<T1, T2, T3, T4>(object key, T1 t1, T2 t2, T3 t3, T4 t4)
        {
            var action = Get<T1, T2, T3, T4>(key);
            if (action != null) action(t1, t2, t3, t4);
        }

        /// <summary>
        /// A copy of the store (same runtime type); later changes to either don't reach the other.
        /// </summary>
        public CallbackInfo Clone()
        {
            var copy = (CallbackInfo)MemberwiseClone();
            copy.callbacks0 = (Hashtable)callbacks0.Clone();
            copy.callbacks1 = (Hashtable)callbacks1.Clone();
            copy.callbacks2 = (Hashtable)callbacks2.Clone();
            copy.callbacks3 = (Hashtable)callbacks3.Clone();
            copy.callbacks4 = (Hashtable)callbacks4.Clone();
            return copy;
        }
    }

    public static class CallbackManager
    {
        static Dictionary<string, CallbackInfo> infos = new Dictionary<string, CallbackInfo>();

        /// <summary>
        /// Keeps cbi and returns the key the Android side calls back with.
        /// </summary>
        public static string Set(CallbackInfo cbi)
        {
            string key = DevKit.Guid.New();
            infos[key] = cbi;
            return key;
        }
    }
}
