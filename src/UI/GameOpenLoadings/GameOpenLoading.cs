/*
 * Drives the opening loading screen from two events. A percentage event raises the target and
 * starts a coroutine that copies the slider value into the percentage text. Once a target of 100
 * or more arrives, the slider is eased to full and the screen hides itself. A scene-loaded event
 * hides it at once. Handlers are registered only while enabled, so hiding the object also stops it
 * listening.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LanroTra.Systems.EventSystem;
using System.Collections;
using LanroTra.Systems.Scenes.Events;
using Cysharp.Threading.Tasks;

namespace LanroTra.UI.GameOpenLoadings
{
    public class GameOpenLoading : MonoBehaviour
    {
        #region Private Fields
        [SerializeField]
        private Slider slider;
        [SerializeField]
        private TextMeshProUGUI percentageText;
        private int currentPercentageLimit;
        private int currentPercentage;
        #endregion

        #region Unity Events
        private void OnEnable()
        {
            EventManager.RegisterHandler<SetGameOpenLoadingPercentageEvent>(OnPercentageSet);
            EventManager.RegisterHandler<GameSceneLoadedEvent>(OnGameSceneLoadedEvent);
        }

        private void OnDisable()
        {
            EventManager.UnregisterHandler<SetGameOpenLoadingPercentageEvent>(OnPercentageSet);
            EventManager.UnregisterHandler<GameSceneLoadedEvent>(OnGameSceneLoadedEvent);
        }
        #endregion

        #region Event Listeners
        private void OnGameSceneLoadedEvent(GameSceneLoadedEvent gameSceneLoadedEvent)
        {
            gameObject.SetActive(false);
        }

        private void OnPercentageSet(SetGameOpenLoadingPercentageEvent setGameOpenLoadingPercentageEvent)
        {
            // The target is overwritten, not added to, and each event starts one more run of the
            // coroutine by name.
            currentPercentageLimit = setGameOpenLoadingPercentageEvent.Percentage;
            StartCoroutine("EventLoading");
        }
        #endregion

        #region Coroutines
        /// <summary>
        /// Dışarıdaki referanslar için
        /// </summary>
        private IEnumerator EventLoading()
        {
            // If the shown percentage already meets the target, the loop body never runs, and
            // neither does the check for 100 inside it.
            while (currentPercentage < currentPercentageLimit)
            {
                if (currentPercentageLimit >= 100)
                {
                    StartCoroutine("DisactivateCoroutine");
                    break;
                }

                // CeilToInt rounds up, e.g. a slider at 0.421 shows "%43".
                currentPercentage = Mathf.CeilToInt(slider.value * 100f);
                percentageText.text = $"%{currentPercentage}";
                yield return null;
            }
        }

        /// <summary>
        /// Editor için
        /// </summary>
        /// <returns></returns>
        private IEnumerator FakeLoading()
        {
            while (currentPercentage < 100)
            {
                if(currentPercentage >= currentPercentageLimit)
                {
                    currentPercentageLimit += 5;
                    break;
                }

                currentPercentage = Mathf.CeilToInt(slider.value * 100f);
                percentageText.text = $"%{currentPercentage}";
                yield return null;
            }
        }

        private IEnumerator DisactivateCoroutine()
        {
            float lerpTime = 0;
            while (lerpTime < 1f)
            {
                // Time rises three times as fast as real time, so the fill takes about a third of
                // a second.
                lerpTime += Time.deltaTime * 3f;
                lerpTime = Mathf.Clamp01(lerpTime);
                // Both the start point and t move each frame; at t = 1 the value is exactly 1.
                ChangeValue(Mathf.Lerp(slider.value, 1, lerpTime));

                yield return null;
            }

            yield return new WaitForSeconds(0.1f);

            // Disabling triggers OnDisable, which unregisters both handlers.
            gameObject.SetActive(false);
        }
        #endregion

        #region Proccess
        private void ChangeValue(float value)
        {
            slider.value = value;
            currentPercentage = Mathf.CeilToInt(slider.value * 100f);
            percentageText.text = $"%{currentPercentage}";
        }
        #endregion
    }
}
