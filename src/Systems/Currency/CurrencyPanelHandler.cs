/*
 * Shows one currency's balance in a text field, counting it toward a target value one frame at a
 * time. Enabling resets the local counters and subscribes to the affordability and spending events
 * and to the CurrencyData delegates; disabling removes those subscriptions. animatingCurrency is
 * the target and shownCurrency is the value currently displayed. Affordability checks are judged
 * against the displayed value, not the saved one. Flow updates start a particle animation and
 * begin counting when the particles report arrival.
 */
using System;
using System.Collections;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.AddressableSystem;
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Utility.Extentions;

namespace LanroTra.Systems.Currency
{
    public partial class CurrencyPanelHandler : MonoBehaviour
    {
        [SerializeField] private CurrencyData currencyData;
        [SerializeField] private TextMeshProUGUI currencyText;
        [SerializeField] private Image currencyImage;
        private Sound sound;
        /// <summary>
        /// Only one counting routine should run; every update stops the current one before starting
        /// another, so two loops never step shownCurrency at once.
        /// </summary>
        Coroutine currentRoutine;
        private double shownCurrency;
        private double animatingCurrency;
        /// <summary>
        /// Stays false until a routine first starts, so the first visible update after enabling
        /// skips StopCoroutine.
        /// </summary>
        private bool isInitialized;

        #region Listeners

        private void OnEnable()
        {
            // Because these reset on every enable, the first update after re-enabling counts up
            // from 0.
            isInitialized = false;
            shownCurrency = 0;
            animatingCurrency = 0;
            ListenEvents();
        }

        private void OnDisable()
        {
            RemoveEventListeners();
        }

        private void ListenEvents()
        {
            EventManager.RegisterHandler<IsCurrencyEnoughEvent>(OnIsCurrencyEnoughEvent);
            EventManager.RegisterHandler<CurrencySpentEvent>(OnCurrencySpent);
            currencyData.OnVisibleCurrencyUpdate += OnVisibleCurrencyUpdate;
            currencyData.OnCurrencyUpdateFlow += OnCurrencyUpdateFlow;
        }

        private void RemoveEventListeners()
        {
            EventManager.UnregisterHandler<IsCurrencyEnoughEvent>(OnIsCurrencyEnoughEvent);
            EventManager.UnregisterHandler<CurrencySpentEvent>(OnCurrencySpent);
            currencyData.OnVisibleCurrencyUpdate -= OnVisibleCurrencyUpdate;
            currencyData.OnCurrencyUpdateFlow -= OnCurrencyUpdateFlow;
        }

        private void OnIsCurrencyEnoughEvent(IsCurrencyEnoughEvent isCurrencyEnoughEvent)
        {
            // Uses the displayed value, so a price equal to it counts as enough; exactly one
            // callback is invoked, without a null check.
            if (isCurrencyEnoughEvent.Price <= shownCurrency) {
                isCurrencyEnoughEvent.HaveEnoughCallback.Invoke();
                return;
            }
            isCurrencyEnoughEvent.NotHaveEnoughCallback.Invoke();

        }

        /// <summary>
        /// Lowers the target and the displayed value by the same amount; the text changes only on
        /// the next routine step.
        /// </summary>
        private void OnCurrencySpent(CurrencySpentEvent currencySpentEvent)
        {
            var amount = currencySpentEvent.Amount;
            animatingCurrency -= amount;
            shownCurrency -= amount;
        }

        private void OnCurrencyUpdateFlow(double currency, Vector3 from, Action onComplete)
        {
            // A fresh flow object is made per update, starting at the sender's world position and
            // ending at the currency icon.
            var particleFlow = new CurrencyParticleFlow();
            particleFlow.MoveFromTo(currencyData.IconSprite, from, currencyImage.rectTransform,
                currencyImage.transform,
                OnReach);

            // The flow passes its currencyAmount; when that has no value, the sound plays, the
            // target becomes the new balance and onComplete runs. In every case the count then
            // restarts toward animatingCurrency.
            void OnReach(double? amount)
            {
                if (!amount.HasValue) {
                    SoundSystem.Instance.PlayUI(currencyData.Sound, soundType: SoundType.CurrencyUpdate);
                    // The passed value is the new balance; the shown value counts up to it.
                    animatingCurrency = currency;
                    onComplete?.Invoke();
                }
                if (currentRoutine != null)
                    StopCoroutine(currentRoutine);
                currentRoutine = StartCoroutine(CurrencyUpdateRoutine(animatingCurrency));
            }
        }

        private void OnCurrencyUpdate(double currency)
        {
            if (currency < 0)
            {
                // A negative value is not displayed; it becomes a spent amount of currency minus
                // shownCurrency, for example -10 with 100 shown sends -110.
                var spentEvent = CurrencySpentEvent.Create((float)(currency - shownCurrency));
                EventManager.Send(spentEvent);
                return;
            }
            animatingCurrency = currency;
            if (currentRoutine != null)
                StopCoroutine(currentRoutine);
            currentRoutine = StartCoroutine(CurrencyUpdateRoutine(animatingCurrency));
        }

        /// <summary>
        /// With isInstant the displayed value jumps straight to the target, so the routine's loops
        /// start already satisfied.
        /// </summary>
        private void OnVisibleCurrencyUpdate(double currency, bool isInstant)
        {
            animatingCurrency = currency;
            if (isInstant)
            {
                shownCurrency = currency;
            }

            if (isInitialized && currentRoutine != null)
                StopCoroutine(currentRoutine);
            currentRoutine = StartCoroutine(CurrencyUpdateRoutine(animatingCurrency));
        }

        #endregion

        /// <summary>
        /// Each frame moves the displayed value by 1/50 of the remaining gap, but at least 1. From
        /// 0 to 1000 the first step is 20 and the next 19.6, and gaps of 50 or less move 1 per
        /// frame. Each step is clamped so it never overshoots, and the text shows the rounded-up,
        /// abbreviated value.
        /// </summary>
        private IEnumerator CurrencyUpdateRoutine(double targetCurrency)
        {
            isInitialized = true;
            while (shownCurrency < targetCurrency)
            {
                var delta = Math.Max(1, (targetCurrency - shownCurrency) / 50);
                shownCurrency += delta;
                shownCurrency = Math.Min(shownCurrency, targetCurrency);
                currencyText.text = Math.Ceiling(shownCurrency).AbbrivateNum();
                yield return null;
            }
            while (shownCurrency > targetCurrency)
            {
                var delta = Math.Max(1, (shownCurrency - targetCurrency) / 50);
                shownCurrency -= delta;
                shownCurrency = Math.Max(shownCurrency, targetCurrency);
                currencyText.text = Math.Ceiling(shownCurrency).AbbrivateNum();
                yield return null;
            }
        }
    }
}
