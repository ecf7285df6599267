// Stand-in for Lean Touch (namespace Lean.Touch): finger events raised in the frame loop from the host's simulated presses, as the device would.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Lean.Touch
{
    /// <summary>One finger touching the screen.</summary>
    public class LeanFinger
    {
        public int Index;
        /// <summary>Seconds (unscaled) since the finger went down.</summary>
        public float Age;
        /// <summary>True while the finger touches the screen.</summary>
        public bool Set;
        public bool Down;
        public bool Up;
        public bool Tap;
        public Vector2 StartScreenPosition;
        public Vector2 ScreenPosition;
        internal float startTime;
    }

    public static class LeanTouch
    {
        /// <summary>Lean Touch's defaults: a tap lasts at most this long (seconds) ...</summary>
        private const float TapThreshold = 0.2f;
        /// <summary>... and moves less than this many pixels.</summary>
        private const float SwipeThreshold = 100f;

        public static event Action<LeanFinger> OnFingerDown;
        public static event Action<LeanFinger> OnFingerUp;
        public static event Action<LeanFinger> OnFingerTap;
        /// <summary>Every frame for every finger on the screen, including the frames it goes down and up.</summary>
        public static event Action<LeanFinger> OnFingerUpdate;

        private static readonly List<LeanFinger> Fingers = new List<LeanFinger>();

        static LeanTouch()
        {
            EngineHost.AddTicker(UpdateFingers);
            EngineHost.OnReset(() => { Fingers.Clear(); OnFingerDown = OnFingerUp = OnFingerTap = OnFingerUpdate = null; });
        }

        /// <summary>host: a finger goes down at a screen point; its events follow in the next frame.</summary>
        public static void SimulateDown(Vector2 screenPoint)
        {
            int index = 0;
            while (Fingers.Exists(f => f.Index == index && !f.Up)) index++;
            Fingers.Add(new LeanFinger { Index = index, Set = true, Down = true, StartScreenPosition = screenPoint, ScreenPosition = screenPoint });
        }

        /// <summary>host: the last finger that went down moves to a screen point.</summary>
        public static void SimulateMove(Vector2 screenPoint)
        {
            var finger = Fingers.FindLast(f => !f.Up);
            if (finger != null) finger.ScreenPosition = screenPoint;
        }

        /// <summary>host: the last finger that went down lifts at a screen point.</summary>
        public static void SimulateUp(Vector2 screenPoint)
        {
            var finger = Fingers.FindLast(f => !f.Up);
            if (finger == null) return;
            finger.ScreenPosition = screenPoint;
            finger.Up = true;
        }

        /// <summary>Runs each frame after Update, in Lean Touch's order: tap, down, update, up.</summary>
        private static void UpdateFingers()
        {
            foreach (var finger in Fingers.ToArray())
            {
                if (finger.Down) finger.startTime = Time.unscaledTime;
                finger.Age = Time.unscaledTime - finger.startTime;
                if (finger.Up)
                {
                    finger.Set = false;
                    finger.Tap = finger.Age <= TapThreshold && (finger.ScreenPosition - finger.StartScreenPosition).magnitude < SwipeThreshold;
                    if (finger.Tap) OnFingerTap?.Invoke(finger);
                }
                if (finger.Down) OnFingerDown?.Invoke(finger);
                OnFingerUpdate?.Invoke(finger);
                if (finger.Up)
                {
                    OnFingerUp?.Invoke(finger);
                    Fingers.Remove(finger);
                }
                finger.Down = false;
            }
        }
    }
}
