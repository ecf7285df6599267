using DG.Tweening;
using GameExtensions;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.GameStates.Events;
using Sirenix.OdinInspector;
using UnityEngine;

namespace LanroTra.Systems.Vibration
{
    public class HapticManager : MonoBehaviour
    {
        private VibrationSystem _vibrationSystem;

        /// <summary>
        /// Resolves the VibrationSystem singleton lazily and caches it after the first non-null
        /// lookup.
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
        /// singletons while this object is inactive.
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
        /// OrderManager and GameStateManager instances must already exist when this component is
        /// enabled.
        /// </summary>
        private void ListenEvents()
        {
            OrderManager.Instance.OnOrderCompleteEvent += OnOrderCompleteEvent;
            GameStateManager.Instance.OnGameWon += OnGameWon;
            GameStateManager.Instance.OnGameFailed += OnGameFailed;
        }

        private void RemoveEventListeners()
        {
            OrderManager.Instance.OnOrderCompleteEvent -= OnOrderCompleteEvent;
            GameStateManager.Instance.OnGameWon -= OnGameWon;
            GameStateManager.Instance.OnGameFailed -= OnGameFailed;
        }

        private void OnOrderCompleteEvent(OrderCompleteEvent obj)
        {
        }

        private void OnGameWon(GameWonEvent gameWonEvent)
        {
        }

        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
        }
    }
}
