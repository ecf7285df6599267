// Stand-in for Unity's coroutine scheduler and yield instructions, advanced by the host's frames.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public class YieldInstruction
    {
        /// <summary>Called when the coroutine first yields this instruction.</summary>
        internal virtual void Begin() { }
        /// <summary>True while the coroutine must keep waiting.</summary>
        internal virtual bool KeepWaiting => false;
        internal virtual bool EndOfFrame => false;
    }

    public sealed class WaitForSeconds : YieldInstruction
    {
        internal readonly float seconds;
        private float until;
        public WaitForSeconds(float seconds) { this.seconds = seconds; }
        internal override void Begin() => until = Time.time + seconds;
        internal override bool KeepWaiting => Time.time < until - 1e-6f;
    }

    public sealed class WaitForEndOfFrame : YieldInstruction
    {
        internal override bool EndOfFrame => true;
    }

    /// <summary>
    /// With no override, this resumes at the next Update-time tick in this stub. Unity resumes it
    /// after the next physics step.
    /// </summary>
    public sealed class WaitForFixedUpdate : YieldInstruction { }

    public sealed class Coroutine : YieldInstruction
    {
        internal readonly MonoBehaviour owner;
        internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
        internal object waitingOn;
        internal bool done;
        internal Coroutine(MonoBehaviour owner, IEnumerator routine) { this.owner = owner; stack.Push(routine); }
        internal override bool KeepWaiting => !done;
    }

    public abstract class CustomYieldInstruction : IEnumerator
    {
        public abstract bool keepWaiting { get; }
        public object Current => null;
        public bool MoveNext() => keepWaiting;
        public virtual void Reset() { }
    }

    public sealed class WaitUntil : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitUntil(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => !predicate();
    }

    public sealed class WaitWhile : CustomYieldInstruction
    {
        private readonly Func<bool> predicate;
        public WaitWhile(Func<bool> predicate) { this.predicate = predicate; }
        public override bool keepWaiting => predicate();
    }

    public class WaitForSecondsRealtime : CustomYieldInstruction
    {
        private readonly float seconds;
        private float until = -1;
        public WaitForSecondsRealtime(float time) { seconds = time; }
        public override bool keepWaiting
        {
            get
            {
                if (until < 0) until = Time.realtimeSinceStartup + seconds;
                if (Time.realtimeSinceStartup < until - 1e-6f) return true;
                until = -1;
                return false;
            }
        }
    }

    public class AsyncOperation : YieldInstruction
    {
        internal Func<bool> doneCheck = () => true;
        internal Action completedCallbacks;
        private bool completedRaised;
        public bool isDone => doneCheck();
        /// <summary>
        /// progress is only 0 or 1 here. Unity reports fractional progress while an operation
        /// loads.
        /// </summary>
        public float progress => isDone ? 1f : 0f;
        public bool allowSceneActivation { get; set; } = true;
        public int priority { get; set; }
        internal override bool KeepWaiting => !isDone;

        public event Action<AsyncOperation> completed
        {
            add { if (isDone) value(this); else completedCallbacks += () => value(this); }
            // Removing a handler does nothing in this stub, so it still runs on completion.
            // Unity's remove detaches it.
            remove { }
        }

        internal void RaiseCompleted()
        {
            if (completedRaised) return;
            completedRaised = true;
            completedCallbacks?.Invoke();
        }
    }

    internal static class Coroutines
    {
        private static readonly List<Coroutine> running = new List<Coroutine>();

        internal static Coroutine Start(MonoBehaviour owner, IEnumerator routine)
        {
            var co = new Coroutine(owner, routine);
            running.Add(co);
            Step(co, false);
            return co;
        }

        internal static void Stop(Coroutine co)
        {
            if (co == null) return;
            co.done = true;
            running.Remove(co);
        }

        internal static void Stop(MonoBehaviour owner, IEnumerator routine)
        {
            foreach (var co in running.Where(c => c.owner == (object)owner && c.stack.Contains(routine)).ToList()) Stop(co);
        }

        internal static void StopAll(MonoBehaviour owner)
        {
            foreach (var co in running.Where(c => ReferenceEquals(c.owner, owner)).ToList()) Stop(co);
        }

        internal static void Clear()
        {
            foreach (var co in running) co.done = true;
            running.Clear();
        }

        internal static void Tick(bool endOfFrame)
        {
            foreach (var co in running.ToList())
            {
                if (co.done) continue;
                if (co.owner.destroyed || !co.owner.gameObject.activeInHierarchy) { Stop(co); continue; }
                var w = co.waitingOn;
                bool isEof = w is YieldInstruction yi && yi.EndOfFrame;
                if (isEof != endOfFrame) continue;
                if (w is YieldInstruction y && y.KeepWaiting) continue;
                Step(co, true);
            }
        }

        /// <summary>Runs the coroutine until it yields something to wait on.</summary>
        private static void Step(Coroutine co, bool resumed)
        {
            while (!co.done)
            {
                var top = co.stack.Peek();
                bool more;
                try
                {
                    more = top.MoveNext();
                }
                catch (Exception e)
                {
                    Debug.LogException(e);
                    Stop(co);
                    if (EngineHost.ThrowExceptions) throw;
                    return;
                }
                if (!more)
                {
                    co.stack.Pop();
                    if (co.stack.Count == 0) { Stop(co); return; }
                    continue;
                }
                var cur = top.Current;
                switch (cur)
                {
                    case null:
                        co.waitingOn = null;
                        return;
                    case IEnumerator nested:
                        co.stack.Push(nested);
                        continue;
                    case YieldInstruction y:
                        y.Begin();
                        co.waitingOn = y;
                        if (!y.EndOfFrame && !y.KeepWaiting && y is Coroutine) continue;
                        return;
                    default:
                        co.waitingOn = null;
                        return;
                }
            }
        }
    }
}
