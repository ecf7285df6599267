/*
 * Launches a short burst of sprite particles from a point toward a UI target. MEC coroutines spawn
 * them one after another, and LeanTween scales and moves each one, then despawns it through
 * LeanPool on arrival. The caller's callback fires from the last particle's move and receives
 * currencyAmount.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Lean.Pool;
using MEC;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Currency
{
    public partial class CurrencyParticleFlow
    {
        /// <summary>
        /// Lower bound for move durations, which fall between time and 3 seconds, and the range
        /// bound for the scale tween's duration.
        /// </summary>
        private float time = 1f;

        private float startScale = 0.5f;

        /// <summary>
        /// Maximum offset added to x and y of the start point, so particles do not all spawn at one
        /// spot.
        /// </summary>
        private float randomizePosition = 0.05f;
        private int count = 10;
        private double? currencyAmount;

        /// <summary>
        /// This overload converts the from transform's world position to a screen point before
        /// using it as the spawn position.
        /// </summary>
        public void MoveFromTo(Sprite sprite, RectTransform from, RectTransform to, Transform parent,
            Action<double?> onComplete = null)
        {
            Timing.RunCoroutine(DestroyAfterTime(sprite, Camera.main.WorldToScreenPoint(from.position), to, parent,
                onComplete));
        }

        public void MoveFromTo(Sprite sprite, Vector3 fromWorldPosition, RectTransform to, Transform parent,
            Action<double?> onComplete = null)
        {
            Timing.RunCoroutine(DestroyAfterTime(sprite, fromWorldPosition,
                to, parent,
                onComplete));
        }

        private IEnumerator<float> DestroyAfterTime(Sprite sprite, Vector3 fromWorldPosition, RectTransform to,
            Transform parent, Action<double?> onComplete)
        {
            // With count 10 and a 0.02 second wait after each spawn, the burst takes about 0.2
            // seconds to launch.
            for (int i = 0; i < count; i++)
            {
                var pos = fromWorldPosition + new Vector3(
                      UnityEngine.Random.Range(-randomizePosition, randomizePosition),
                      UnityEngine.Random.Range(-randomizePosition, randomizePosition), 0);

                var particle = NewParticle(sprite);
                particle.transform.position = pos;
                particle.transform.SetParent(parent);
                var worldPos = to.position;
                {
                    // Target scale is Vector3.one times a value between 0.05 and 0.5.
                    particle.transform.LeanScale(Vector3.one * UnityEngine.Random.Range(startScale, 5f) / 10f,
                        UnityEngine.Random.Range(-time, time));
                    // Each particle gets this move, then a second move in the branch below, which
                    // carries the completion handler.
                    particle.transform.LeanMove(worldPos, UnityEngine.Random.Range(time, 3f));
                    // Only the last particle reports completion; every particle returns to the pool
                    // on arrival.
                    if (i >= count - 1)
                        particle.transform.LeanMove(worldPos, UnityEngine.Random.Range(2.5f, 3f))
                            .setOnComplete(() => { onComplete?.Invoke(currencyAmount); LeanPool.Despawn(particle); });
                    else
                        particle.transform.LeanMove(worldPos, UnityEngine.Random.Range(time, 3f))
                            .setOnComplete(() => LeanPool.Despawn(particle));

                    // 0.2 divided by 10 gives a 0.02 second pause between spawns.
                    yield return Timing.WaitForSeconds(.2f / 10f);
                }
            }
        }

        /// <summary>
        /// Builds each particle as a new GameObject with a RectTransform and an Image showing the
        /// sprite.
        /// </summary>
        private GameObject NewParticle(Sprite sprite)
        {
            var particle = new GameObject("CurrencyParticle", typeof(RectTransform), typeof(Image));
            particle.GetComponent<Image>().sprite = sprite;
            return particle;
        }
    }
}
