/*
 * Runs a countdown that starts once a rewarded ad has been watched, and passes its progress to
 * hooks that subclasses override. TryShowRewarded refuses while a countdown is running; otherwise
 * it asks FSM_UiManager to show an ad. The ad's reward callback leads to StartTimer, which ticks
 * once per second and calls the start, update, cancel and complete hooks. Subclasses supply the
 * duration and the three analytics labels, and the duration is read in Start.
 */
using LanroTra.Systems.Analytics;
using System.Threading;
using UnityEngine;
using TMPro;
using Cysharp.Threading.Tasks;
using LanroTra.Systems.UI;

namespace LanroTra.UI.Footer
{
    public abstract class BaseTimedRewardedView : MonoBehaviour
    {
        #region PrivateFields
        /// <summary>
        /// Set when a countdown begins and cleared only when it reaches zero; the cancel path
        /// returns before that point.
        /// </summary>
        private bool _durationInProcess;
        protected float _durationInSecs;
        /// <summary>
        /// Belongs to the running countdown; it is cancelled either on destroy or when a new
        /// countdown replaces it.
        /// </summary>
        private CancellationTokenSource _timingCts;
        #endregion

        #region Lazy Fields
        /// <summary>
        /// Minutes, turned into seconds in Start.
        /// </summary>
        protected abstract float TimerDuration { get; }
        protected abstract string RewardedCategory { get; }
        protected abstract string RewardedSource { get; }
        protected abstract string RewardedItem { get; }
        #endregion

        #region Unity Events
        private void Start()
        {
            // TimerDuration is in minutes; times 60 gives seconds, e.g. 3 becomes 180.
            _durationInSecs = TimerDuration * 60f;
        }

        private void OnDestroy()
        {
            // Null until the first countdown starts, so a view that never showed an ad has nothing
            // to cancel here.
            if (_timingCts != default)
            {
                _timingCts.Cancel();
                _timingCts.Dispose();
            }
        }
        #endregion

        #region Timer Events
        protected virtual void OnDurationAlreadyInProcess()
        {

        }

        protected virtual void OnRewardedVideoRequested()
        {

        }

        protected virtual void OnTimerStarted(int durationInSecs)
        {

        }

        protected virtual void OnTimerUpdated(int durationInSecs)
        {

        }

        protected virtual void OnTimerCancelled()
        {

        }

        protected virtual void OnTimerCompleted()
        {

        }
        #endregion

        #region Processes
        private async UniTask StartTimer()
        {
            // A new countdown cancels the one still running, so only one loop at a time drives the
            // hooks.
            if (_timingCts != default)
            {
                _timingCts.Cancel();
                _timingCts = default;
            }

            _timingCts = new CancellationTokenSource();
            CancellationToken token = _timingCts.Token;
            _durationInProcess = true;

            // The cast drops any fraction, e.g. 180.0 gives 180 whole ticks.
            int remaining = (int)_durationInSecs;
            OnTimerStarted(remaining);

            while (remaining > 0)
            {
                // SuppressCancellationThrow returns true on cancellation instead of throwing, so a
                // cancel ends the loop through OnTimerCancelled.
                if (await UniTask.Delay(1000, cancellationToken: token).SuppressCancellationThrow())
                {
                    OnTimerCancelled();
                    return;
                }

                // One real second counts as one second on every build; only in the editor does each
                // second take off 60, so a 60 minute timer runs out in 60 seconds there.
                if (!Application.isEditor)
                    remaining--;
                else
                    remaining -= 60;
                // Editor steps of 60 can overshoot, e.g. 30 - 60 = -30, so the value is held at 0
                // before the hook sees it.
                remaining = Mathf.Max(remaining, 0);
                OnTimerUpdated(remaining);
            }

            _durationInProcess = false;
            OnTimerCompleted();
        }

        private void OnRewardedViewReadyCallback(bool isReady)
        {
            
        }

        protected virtual void OnRewardedVideoCompleted()
        {
            // The task is discarded on purpose; the countdown runs on its own after the reward
            // callback returns.
            _ = StartTimer();
        }

        private void OnRewardedVideoFailed()
        {
            
        }

        private void OnRewardedVideoEditor()
        {
            
        }
        #endregion

        #region Proccess
        protected void TryShowRewarded()
        {
            // Blocks a second ad while the reward from the last one is still counting down.
            if (_durationInProcess)
            {
                OnDurationAlreadyInProcess();
                return;
            }

            OnRewardedVideoRequested();

            // Only onRewarded leads anywhere in this class; the other three handlers have empty
            // bodies.
            FSM_UiManager.Instance.ShowRewardedAd(
                onLoaded: () => OnRewardedViewReadyCallback(true),
                onRewarded: OnRewardedVideoCompleted,
                onCancelled: OnRewardedVideoFailed,
                onUnLoaded: OnRewardedVideoEditor,
                adCategory: RewardedCategory,
                adSource: RewardedSource,
                adItem: RewardedItem);
        }
        #endregion
    }
}
