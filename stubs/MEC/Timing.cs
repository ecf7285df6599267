// Stand-in for More Effective Coroutines (MEC): Timing runs IEnumerator<float> coroutines on the engine's frames.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace MEC
{
    public readonly struct CoroutineHandle
    {
        internal readonly int id;
        internal CoroutineHandle(int id) { this.id = id; }
    }

    /// <summary>A coroutine yields the local time to wait for: a time still ahead waits until then; 0, a past time or NaN resumes next frame.</summary>
    public static class Timing
    {
        private sealed class Routine
        {
            internal IEnumerator<float> enumerator;
            internal int lastFrame;
        }

        private static readonly List<Routine> running = new List<Routine>();
        private static int nextId;

        static Timing()
        {
            EngineHost.AddTicker(Tick);
            EngineHost.OnReset(running.Clear);
        }

        public static float LocalTime => Time.time;
        public static float DeltaTime => Time.deltaTime;

        /// <summary>Runs the first step at once, as MEC does.</summary>
        public static CoroutineHandle RunCoroutine(IEnumerator<float> coroutine)
        {
            var r = new Routine { enumerator = coroutine };
            if (Step(r)) running.Add(r);
            return new CoroutineHandle(++nextId);
        }

        public static float WaitForSeconds(float waitTime) => LocalTime + (float.IsNaN(waitTime) ? 0f : waitTime);

        private static bool Step(Routine r)
        {
            r.lastFrame = Time.frameCount;
            try
            {
                return r.enumerator.MoveNext();
            }
            catch (Exception e)
            {
                Debug.LogException(e);
                if (EngineHost.ThrowExceptions) throw;
                return false;
            }
        }

        private static void Tick()
        {
            foreach (var r in running.ToArray())
            {
                if (r.lastFrame == Time.frameCount) continue;
                float until = r.enumerator.Current;
                if (!float.IsNaN(until) && LocalTime < until) continue;
                if (!Step(r)) running.Remove(r);
            }
        }
    }
}
