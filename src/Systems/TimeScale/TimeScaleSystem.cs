/*
 * Sets Time.timeScale, and SetSlower holds a slow scale for a real-time delay, then restores 1.
 */
using System.Collections;
using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.TimeScale
{
    public class TimeScaleSystem : BaseSystem<TimeScaleSystem>
    {
        private Coroutine slowCoroutine;
        
        public void SetSlower(float slowScale, float delay)
        {
            SetTimeScale(slowScale);

            if (slowCoroutine != null)
                StopCoroutine(slowCoroutine);

            slowCoroutine = StartCoroutine(SlowCoroutine(delay));
        }

        private IEnumerator SlowCoroutine(float delay)
        {
            // Counts real time, so a zero scale cannot stretch the wait; SetSlower restarts this
            // coroutine, so only the latest delay restores 1.
            yield return new WaitForSecondsRealtime(delay);
            SetTimeScale(1);
        }

        public void SetTimeScale(float timeScale)
        {
            Time.timeScale = timeScale;
        }
    }
}
