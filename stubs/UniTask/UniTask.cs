// Stand-in for UniTask (Cysharp.Threading.Tasks): UniTask, UniTask<T> and UniTaskVoid, completed on the engine's frames (single-threaded, engine time).
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using System.Runtime.ExceptionServices;
using System.Threading;
using Cysharp.Threading.Tasks.CompilerServices;
using UnityEngine;

namespace Cysharp.Threading.Tasks
{
    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder))]
    public readonly struct UniTask
    {
        /// <summary>null: already completed.</summary>
        internal readonly UniTaskPromise promise;

        internal UniTask(UniTaskPromise promise) { this.promise = promise; }

        public static readonly UniTask CompletedTask = default;

        /// <summary>
        /// The promise is never reset, so one UniTask can be awaited any number of times here.
        /// UniTask's own pooled sources allow a single await and throw InvalidOperationException on
        /// a second.
        /// </summary>
        public Awaiter GetAwaiter() => new Awaiter(this);

        /// <summary>True when cancelled, instead of throwing.</summary>
        public UniTask<bool> SuppressCancellationThrow()
        {
            var p = promise;
            if (p == null) return new UniTask<bool>(false);
            var r = new UniTaskPromise<bool>();
            p.OnDone(() =>
            {
                if (p.IsCanceled) r.result = true;
                r.Complete(p.IsCanceled ? null : p.error);
            });
            return new UniTask<bool>(r);
        }

        /// <summary>Engine time: counts Time.deltaTime (or unscaled) from the next frame on.</summary>
        public static UniTask Delay(int millisecondsDelay, bool ignoreTimeScale = false, CancellationToken cancellationToken = default) =>
            WaitForSeconds(millisecondsDelay / 1000f, ignoreTimeScale, cancellationToken);

        public static UniTask WaitForSeconds(float duration, bool ignoreTimeScale = false, CancellationToken cancellationToken = default)
        {
            float elapsed = 0f;
            // A negative Delay finishes on the first polled frame here, whereas UniTask.Delay
            // throws ArgumentOutOfRangeException for a delay below zero.
            return UniTaskLoop.Poll(() => (elapsed += ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime) >= duration - 1e-5f, cancellationToken);
        }

        /// <summary>The predicate is first checked on the next frame, then once a frame.</summary>
        public static UniTask WaitUntil(Func<bool> predicate, CancellationToken cancellationToken = default) =>
            UniTaskLoop.Poll(predicate, cancellationToken);

        public static void Void(Func<CancellationToken, UniTaskVoid> asyncAction, CancellationToken cancellationToken) => asyncAction(cancellationToken);

        internal static UniTask FromException(Exception e)
        {
            var p = new UniTaskPromise();
            p.Complete(e);
            return new UniTask(p);
        }

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTask task;
            internal Awaiter(UniTask task) { this.task = task; }
            public bool IsCompleted => task.promise == null || task.promise.IsDone;
            public void GetResult() => task.promise?.Rethrow();
            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation)
            {
                if (task.promise == null) continuation();
                else task.promise.OnDone(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskMethodBuilder<>))]
    public readonly struct UniTask<T>
    {
        internal readonly UniTaskPromise<T> promise;
        private readonly T result;

        internal UniTask(T result) { this.result = result; promise = null; }
        internal UniTask(UniTaskPromise<T> promise) { this.promise = promise; result = default; }

        public Awaiter GetAwaiter() => new Awaiter(this);

        public readonly struct Awaiter : ICriticalNotifyCompletion
        {
            private readonly UniTask<T> task;
            internal Awaiter(UniTask<T> task) { this.task = task; }
            public bool IsCompleted => task.promise == null || task.promise.IsDone;

            public T GetResult()
            {
                if (task.promise == null) return task.result;
                task.promise.Rethrow();
                return task.promise.result;
            }

            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation)
            {
                if (task.promise == null) continuation();
                else task.promise.OnDone(continuation);
            }
        }
    }

    [AsyncMethodBuilder(typeof(AsyncUniTaskVoidMethodBuilder))]
    public readonly struct UniTaskVoid { }

    /// <summary>The pending state behind a UniTask: done once, with an optional error (an OperationCanceledException when cancelled).</summary>
    internal class UniTaskPromise
    {
        private Action continuations;
        internal Exception error;
        internal bool IsDone { get; private set; }
        internal bool IsCanceled => error is OperationCanceledException;

        internal void Complete(Exception e = null)
        {
            if (IsDone) return;
            IsDone = true;
            error = e;
            var c = continuations;
            continuations = null;
            c?.Invoke();
        }

        internal void OnDone(Action continuation)
        {
            if (IsDone) continuation();
            else continuations += continuation;
        }

        internal void Rethrow()
        {
            if (!IsDone) throw new InvalidOperationException("UniTask is not completed yet.");
            if (error != null) ExceptionDispatchInfo.Capture(error).Throw();
        }
    }

    internal sealed class UniTaskPromise<T> : UniTaskPromise
    {
        internal T result;
    }

    /// <summary>Waits polled once a frame by an engine ticker, starting the frame after they were made.</summary>
    internal static class UniTaskLoop
    {
        private static readonly List<Func<bool>> running = new List<Func<bool>>();

        static UniTaskLoop()
        {
            EngineHost.AddTicker(Tick);
            EngineHost.OnReset(running.Clear);
        }

        internal static UniTask Poll(Func<bool> done, CancellationToken cancellationToken)
        {
            if (cancellationToken.IsCancellationRequested) return UniTask.FromException(new OperationCanceledException(cancellationToken));
            var p = new UniTaskPromise();
            int frame = Time.frameCount;
            running.Add(() =>
            {
                if (Time.frameCount == frame) return false;
                if (cancellationToken.IsCancellationRequested)
                {
                    p.Complete(new OperationCanceledException(cancellationToken));
                    return true;
                }
                try
                {
                    if (!done()) return false;
                }
                catch (Exception e)
                {
                    p.Complete(e);
                    return true;
                }
                p.Complete();
                return true;
            });
            return new UniTask(p);
        }

        private static void Tick()
        {
            foreach (var step in running.ToArray())
                if (step()) running.Remove(step);
        }
    }

    public static class UniTaskExtensions
    {
        /// <summary>Runs on; an error other than cancellation is logged.</summary>
        public static void Forget(this UniTask task)
        {
            var p = task.promise;
            p?.OnDone(() =>
            {
                if (p.error != null && !p.IsCanceled) Debug.LogException(p.error);
            });
        }

        /// <summary>Ends with OperationCanceledException when the token is cancelled first.</summary>
        public static UniTask AttachExternalCancellation(this UniTask task, CancellationToken cancellationToken)
        {
            if (!cancellationToken.CanBeCanceled) return task;
            if (cancellationToken.IsCancellationRequested) return UniTask.FromException(new OperationCanceledException(cancellationToken));
            var source = task.promise;
            if (source == null) return task;
            var p = new UniTaskPromise();
            var registration = cancellationToken.Register(() => p.Complete(new OperationCanceledException(cancellationToken)));
            source.OnDone(() =>
            {
                registration.Dispose();
                p.Complete(source.error);
            });
            return new UniTask(p);
        }
    }

    public static class UniTaskCancellationExtensions
    {
        public static CancellationToken GetCancellationTokenOnDestroy(this MonoBehaviour monoBehaviour) => monoBehaviour.destroyCancellationToken;
    }

    public static class EnumeratorAsyncExtensions
    {
        /// <summary>Steps the enumerator like a coroutine: the first step now, then one a frame.</summary>
        public static UniTask.Awaiter GetAwaiter<T>(this T enumerator) where T : IEnumerator
        {
            var steps = Consume(enumerator);
            try
            {
                if (!steps.MoveNext()) return UniTask.CompletedTask.GetAwaiter();
            }
            catch (Exception e)
            {
                return UniTask.FromException(e).GetAwaiter();
            }
            return UniTaskLoop.Poll(() => !steps.MoveNext(), default).GetAwaiter();
        }

        /// <summary>Flattens nested enumerators and yield instructions into one step a frame.</summary>
        private static IEnumerator Consume(IEnumerator enumerator)
        {
            while (enumerator.MoveNext())
            {
                switch (enumerator.Current)
                {
                    case IEnumerator nested:
                        var inner = Consume(nested);
                        while (inner.MoveNext()) yield return null;
                        break;
                    case YieldInstruction instruction:
                        instruction.Begin();
                        while (instruction.KeepWaiting) yield return null;
                        break;
                    default:
                        yield return null;
                        break;
                }
            }
        }
    }

    public static class DOTweenAsyncExtensions
    {
        public static TweenAwaiter GetAwaiter(this DG.Tweening.Tween tween) => new TweenAwaiter(tween);

        /// <summary>Completes when the tween is killed (a finished tween is killed right away).</summary>
        public readonly struct TweenAwaiter : ICriticalNotifyCompletion
        {
            private readonly DG.Tweening.Tween tween;
            public TweenAwaiter(DG.Tweening.Tween tween) { this.tween = tween; }
            public bool IsCompleted => !tween.active;
            public void GetResult() { }
            public void OnCompleted(Action continuation) => UnsafeOnCompleted(continuation);

            public void UnsafeOnCompleted(Action continuation)
            {
                if (!tween.active) continuation();
                else tween.killed += continuation;
            }
        }
    }
}

namespace Cysharp.Threading.Tasks.CompilerServices
{
    /// <summary>Boxes a state machine once, at its first pending await, and resumes it.</summary>
    internal static class StateMachineRunner
    {
        private sealed class Box<TStateMachine> where TStateMachine : IAsyncStateMachine
        {
            internal TStateMachine machine;
            internal void Run() => machine.MoveNext();
        }

        internal static Action Get<TStateMachine>(ref Action cached, ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine
        {
            if (cached != null) return cached;
            var box = new Box<TStateMachine>();
            // Set before the copy, so the boxed machine's builder holds it (and its promise) too.
            cached = box.Run;
            box.machine = stateMachine;
            return cached;
        }
    }

    public struct AsyncUniTaskMethodBuilder
    {
        private UniTaskPromise promise;
        private Action moveNext;

        public static AsyncUniTaskMethodBuilder Create() => default;
        public UniTask Task => new UniTask(promise);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() => promise?.Complete();
        public void SetException(Exception exception) => (promise ??= new UniTaskPromise()).Complete(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            promise ??= new UniTaskPromise();
            awaiter.OnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            promise ??= new UniTaskPromise();
            awaiter.UnsafeOnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));
        }
    }

    public struct AsyncUniTaskMethodBuilder<T>
    {
        private UniTaskPromise<T> promise;
        private Action moveNext;
        private T result;

        public static AsyncUniTaskMethodBuilder<T> Create() => default;
        public UniTask<T> Task => promise != null ? new UniTask<T>(promise) : new UniTask<T>(result);
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }

        public void SetResult(T value)
        {
            if (promise == null)
            {
                result = value;
                return;
            }
            promise.result = value;
            promise.Complete();
        }

        public void SetException(Exception exception) => (promise ??= new UniTaskPromise<T>()).Complete(exception);

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            promise ??= new UniTaskPromise<T>();
            awaiter.OnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));
        }

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine
        {
            promise ??= new UniTaskPromise<T>();
            awaiter.UnsafeOnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));
        }
    }

    /// <summary>Fire and forget: an error other than cancellation is logged.</summary>
    public struct AsyncUniTaskVoidMethodBuilder
    {
        private Action moveNext;

        public static AsyncUniTaskVoidMethodBuilder Create() => default;
        public UniTaskVoid Task => default;
        public void Start<TStateMachine>(ref TStateMachine stateMachine) where TStateMachine : IAsyncStateMachine => stateMachine.MoveNext();
        public void SetStateMachine(IAsyncStateMachine stateMachine) { }
        public void SetResult() { }

        public void SetException(Exception exception)
        {
            if (!(exception is OperationCanceledException)) Debug.LogException(exception);
        }

        public void AwaitOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : INotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.OnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));

        public void AwaitUnsafeOnCompleted<TAwaiter, TStateMachine>(ref TAwaiter awaiter, ref TStateMachine stateMachine)
            where TAwaiter : ICriticalNotifyCompletion where TStateMachine : IAsyncStateMachine =>
            awaiter.UnsafeOnCompleted(StateMachineRunner.Get(ref moveNext, ref stateMachine));
    }
}
