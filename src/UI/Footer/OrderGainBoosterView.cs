/*
 * Footer booster whose countdown lasts 60 minutes (3600 seconds) and reports under
 * OrderGainAnalytics labels. After a rewarded ad, it plays a short scale bounce and then
 * PlaySequence, which shows the panel, displays the active multiplier, increments PlayerPrefs
 * counters and turns on the automatic claim button. Each countdown tick rewrites the seconds text.
 * On completion it sends lost-multiplier events with 0, turns automatic claim off and fades the
 * panel out.
 */
using Cysharp.Threading.Tasks;
using DG.Tweening;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Analytics;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.UI;
using LanroTra.UI.Footer.Events;
using TMPro;
using UnityEngine;

namespace LanroTra.UI.Footer
{
    public class OrderGainBoosterView : BaseTimedRewardedView
    {
        [SerializeField]
        private CanvasGroup canvasGroup;
        [SerializeField]
        private RectTransform timerRect;
        [SerializeField]
        private TextMeshProUGUI timerText;
        [SerializeField]
        private TextMeshProUGUI multiplierText;

        protected override float TimerDuration => 60f;

        protected override string RewardedCategory => OrderGainAnalytics.RewardedCategory;

        protected override string RewardedSource => OrderGainAnalytics.RewardedSource;

        protected override string RewardedItem => OrderGainAnalytics.RewardedItem;

        /// <summary>
        /// Fades the canvas group over 0.1s and only then toggles the GameObject, so on hide the
        /// fade-out plays before the object disappears.
        /// </summary>
        public void SetActive(bool isActive, bool animateScaleUp = false)
        {
            Sequence sequence = DOTween.Sequence();
            sequence.Append(canvasGroup.DOFade(isActive ? 1 : 0, 0.1f));
            sequence.AppendCallback(() =>
            {
                gameObject.SetActive(isActive);
            });

            // The scale tween is joined to the sequence rather than appended after the callback.
            if (animateScaleUp)
                sequence.Join(timerRect.DOScale(1, 0.1f));
        }

        private void PlaySequence()
        {
            // The coin multiplier wins whenever it differs from 1, e.g. 1.5 shows "150%";
            // otherwise the XP multiplier is shown, e.g. 2 gives "200%". Only the matching counter
            // goes up.
            if (OrderSystem.Instance.CurrentCurrencyMultiplier != 1)
            {
                multiplierText.text = $"{(int)(OrderSystem.Instance.CurrentCurrencyMultiplier * 100f)}%";
                PlayerPrefs.SetInt("PowerUpCoin", PlayerPrefs.GetInt("PowerUpCoin", 0) + 1);
            }
            else
            {
                multiplierText.text = $"{(int)(OrderSystem.Instance.CurrentXpMultiplier * 100f)}%";
                PlayerPrefs.SetInt("PowerUpXp", PlayerPrefs.GetInt("PowerUpXp", 0) + 1);
            }

            SetActive(true, true);
            // Shows the whole duration in seconds, e.g. 3600s.
            timerText.text = $"{_durationInSecs}s";

            FSM_UiManager.Instance.AutomaticClaimGainButton.SetAutomaticClaimGainStatus(true);
            PlayerPrefs.SetInt("PowerUp", PlayerPrefs.GetInt("PowerUp", 0) + 1);

            // The automatic claim timer is started only once; later boosters just switch its
            // status on.
            if (!FSM_UiManager.Instance.AutomaticClaimGainButton.IsAlreadyStarted)
                FSM_UiManager.Instance.AutomaticClaimGainButton.StartTimer();
        }

        protected override void OnRewardedVideoCompleted()
        {
            // The bounce takes 0.3s before PlaySequence runs, but the base call below starts the
            // countdown right away, so OnTimerStarted has already written the text that
            // PlaySequence then overwrites.
            var seq = DOTween.Sequence();

            seq.Append(timerRect.DOScale(0.9f, 0.2f));
            seq.Append(timerRect.DOScale(1f, 0.1f));
            seq.AppendCallback(PlaySequence);

            base.OnRewardedVideoCompleted();
        }

        protected override void OnTimerStarted(int durationInSecs)
        {
            timerText.text = $"{durationInSecs}s";
            // Both events are tried, and each sends only when its own multiplier differs from 1,
            // so zero, one or both may fire.
            SendCoinMultiplierAnalyticsEvent();
            SendXpMultiplierAnalyticsEvent();
        }

        protected override void OnTimerUpdated(int durationInSecs)
        {
            timerText.text = $"{durationInSecs}s";
        }

        protected override void OnTimerCompleted()
        {
            EventManager.Send(UserLostCoinMultiplierEvent.Create(0));
            EventManager.Send(UserLostXpMultiplierEvent.Create(0));
            FSM_UiManager.Instance.AutomaticClaimGainButton.SetAutomaticClaimGainStatus(false);
            SetActive(false);
        }

        private void SendCoinMultiplierAnalyticsEvent()
        {
            if (OrderSystem.Instance.CurrentCurrencyMultiplier != 1)
            {
                // Percent as a whole number, e.g. 1.25 gives "coin_multiplier_125".
                string coinMultiplierValue = ((int)(OrderSystem.Instance.CurrentCurrencyMultiplier * 100f)).ToString();
                OrderGainAnalytics.SendCoinMultiplierEvent("coin_multiplier_" + coinMultiplierValue);
            }
        }

        private void SendXpMultiplierAnalyticsEvent()
        {
            if (OrderSystem.Instance.CurrentXpMultiplier != 1)
            {
                string xpMultiplierValue = ((int)(OrderSystem.Instance.CurrentXpMultiplier * 100f)).ToString();
                OrderGainAnalytics.SendXpMultiplierEvent("xp_multiplier_" + xpMultiplierValue);
            }
        }

        protected override void OnRewardedVideoRequested()
        {
            // Runs inside TryShowRewarded just before the ad is requested, and only when no
            // countdown is running.
            FSM_UiManager.Instance.IsAdStarted = true;
        }

        public void _OnClicked()
        {
            // Public entry into the base request path, which ignores the call while a countdown
            // runs.
            TryShowRewarded();
        }
    }
}
