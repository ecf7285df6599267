/*
 * Turns game events into haptics. While this component is enabled, a completed order plays the
 * default medium impact, a won game plays the success preset and a failed game plays the failure
 * preset. All three go through VibrationSystem, so its enabled flag and timestamp check apply.
 */
using DG.Tweening;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates.Events;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.Vibration
{
    public class HapticManager : MonoBehaviour
    {
        private VibrationSystem _vibrationSystem;

        /// <summary>
        /// Looks up VibrationSystem.Instance on first use and caches it, so the singleton is needed
        /// only when the first event arrives, not when this component enables.
        /// </summary>
        private VibrationSystem vibrationSystem
        {
            get
            {
                if (_vibrationSystem == null)
                    _vibrationSystem = VibrationSystem.Instance;
                return _vibrationSystem;
            }
        }


        /// <summary>
        /// Subscribes on enable and unsubscribes on disable, so the handlers stay off the
        /// event bus while this object is inactive.
        /// </summary>
        private void OnEnable()
        {
            ListenEvents();
        }

        private void OnDisable()
        {
            RemoveEventListeners();
        }

        /// <summary>
        /// The events are sent through EventManager by the order and game-state code.
        /// </summary>
        private void ListenEvents()
        {
            EventManager.RegisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFailed);
        }

        private void RemoveEventListeners()
        {
            EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderCompleteEvent);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFailed);
        }

        private void OnOrderCompleteEvent(OrderCompleteEvent obj)
        {
            vibrationSystem.TriggerHaptic();
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            vibrationSystem.TriggerSuccess();
        }

        /// <summary>
        /// Win and fail call the named presets directly, skipping TriggerHaptic and its None check.
        /// </summary>
        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
            vibrationSystem.TriggerFailure();
        }
    }
}
