// Stand-in for Unity's coroutines, yield instructions and AsyncOperation (this project's engine
// stand-in; see README). Coroutines resume after Update: null or any other value waits one frame,
// WaitForSeconds scaled time, a CustomYieldInstruction until keepWaiting is false, an
// AsyncOperation until isDone, a Coroutine until it ends; a yielded IEnumerator runs nested.
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace UnityEngine
{
    public class YieldInstruction
    {
    }

    public sealed class Coroutine : YieldInstruction
    {
        static readonly List<Coroutine> running = new List<Coroutine>();
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator root;
        internal readonly string methodName;
        readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        object wait;
        int waitFrame;
        float waitUntil;
        internal bool done;

        Coroutine(MonoBehaviour owner, IEnumerator root, string methodName)
        {
            this.owner = owner;
            this.root = root;
            this.methodName = methodName;
            stack.Push(root);
        }

        // Runs to the first yield at once, as Unity does.
        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine, string methodName)
        {
            if (routine == null)
            {
                return null;
            }
            if (!owner.gameObject.activeInHierarchy)
            {
                Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
                return null;
            }
            Coroutine c = new Coroutine(owner, routine, methodName);
            running.Add(c);
            owner.routines.Add(c);
            c.Advance();
            return c;
        }

        internal void Stop()
        {
            done = true;
            owner.routines.Remove(this);
        }

        internal static void StopAll(MonoBehaviour mb) => new List<Coroutine>(mb.routines).ForEach(c => c.Stop());
        internal static void Clear() => running.Clear();

        // The coroutine phase of a frame.
        internal static void ResumeAll()
        {
            foreach (Coroutine c in running.ToArray())
            {
                if (!c.done && Time.frameCount > c.waitFrame && c.Ready())
                {
                    c.Advance();
                }
            }
            running.RemoveAll(c => c.done);
        }

        bool Ready()
        {
            switch (wait)
            {
                case WaitForSeconds _: return Time.time >= waitUntil;
                case CustomYieldInstruction y: return !y.keepWaiting;
                case AsyncOperation op: return op.isDone;
                case Coroutine c: return c.done;
                default: return true;
            }
        }

        // Runs until the next wait; a finished nested routine lets its parent go on.
        void Advance()
        {
            while (!done && stack.Count > 0)
            {
                IEnumerator e = stack.Peek();
                bool more;
                try
                {
                    more = e.MoveNext();
                }
                catch (Exception ex)
                {
                    Debug.LogException(ex);
                    more = false;
                    stack.Clear();
                }
                if (done || !more)
                {
                    stack.TryPop(out e);
                    continue;
                }
                wait = e.Current;
                waitFrame = Time.frameCount;
                if (wait is WaitForSeconds)
                {
                    waitUntil = Time.time + ((WaitForSeconds)wait).seconds;
                    return;
                }
                if (wait is IEnumerator && !(wait is CustomYieldInstruction))
                {
                    stack.Push((IEnumerator)wait);
                }
                else if (!(wait is CustomYieldInstruction || wait is AsyncOperation || wait is Coroutine) || !Ready())
                {
                    return;
                }
            }
            Stop();
        }
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds)
        {
            this.seconds = seconds;
        }
    }

    // Polled once per frame while a coroutine waits on it.
    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;

        public virtual void Reset()
        {
        }
    }

    // Unscaled time; the wait starts when first polled.
    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        float until = -1f;

        public WaitForSecondsRealtime(float time)
        {
            waitTime = time;
        }

        public float waitTime { get; set; }

        public override bool keepWaiting
        {
            get
            {
                if (until < 0f)
                {
                    until = Time.realtimeSinceStartup + waitTime;
                }
                bool wait = Time.realtimeSinceStartup < until;
                until = wait ? until : -1f;
                return wait;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        static readonly ConcurrentQueue<AsyncOperation> finished = new ConcurrentQueue<AsyncOperation>();
        volatile bool done;
        bool raised;
        Action<AsyncOperation> handlers;

        public bool isDone => done;
        public float progress => done ? 1f : Progress;
        public bool allowSceneActivation { get; set; } = true;
        internal float Progress { get; set; }

        // Added after completion, a handler runs at once.
        public event Action<AsyncOperation> completed
        {
            add
            {
                if (raised)
                {
                    value(this);
                }
                else
                {
                    handlers += value;
                }
            }
            remove { handlers -= value; }
        }

        // Callable from any thread: done now; completed is raised on the main thread next frame.
        internal void SetDone()
        {
            if (!done)
            {
                done = true;
                finished.Enqueue(this);
            }
        }

        // Frame start: completed for the operations finished since the last frame.
        internal static void RaiseFinished()
        {
            AsyncOperation op;
            for (int n = finished.Count; n > 0 && finished.TryDequeue(out op); n--)
            {
                op.Raise();
            }
        }

        // Main thread: done and completed at once (scene loads).
        internal void CompleteNow()
        {
            done = true;
            Raise();
        }

        void Raise()
        {
            raised = true;
            Action<AsyncOperation> h = handlers;
            handlers = null;
            try
            {
                h?.Invoke(this);
            }
            catch (Exception e)
            {
                Debug.LogException(e);
            }
        }
    }
}
