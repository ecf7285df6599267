/*
 * Footer button view that enables its button and shows a notification icon when orders are
 * available and the level is achievable. It fetches the upgrade and order systems lazily from
 * Galnono, re-evaluates its state on enable and on each level-unloaded, level-end-conditions or
 * currency event, and listens for those only while enabled. Clicking invokes OnClickedCallback and
 * opens the upgrade window.
 */
namespace LanroTra.UI.Footer {
    using System;
    using System.Collections;
    using Systems;
    using Systems.Levels.Events;
    using Systems.Currency.Events;
    using Systems.EventSystem;
    using Systems.Windows;
    using Windows.Upgrade;
    using OrderLinker.LevelEnd.Events;
    using OrderLinker.Orders;
    using OrderLinker.Upgrade;
    using UnityEngine;
    using UnityEngine.UI;

    public class UpgradeButtonView : MonoBehaviour {
        [SerializeField] private GameObject notificationIcon;
        [SerializeField] private CanvasGroup canvasGroup;
        [SerializeField] private Button button;

        public Action OnClickedCallback;

        private UpgradeSystem _upgradeSystem;
        private OrderSystem _orderSystem;
        private bool IsReadyForLevelUp;

        /// <summary>
        /// Caches the looked-up system; if it is not registered yet the field stays null and the
        /// lookup repeats on the next access.
        /// </summary>
        private UpgradeSystem UpgradeSystem => _upgradeSystem ?? (_upgradeSystem = Galnono.GetSystem<UpgradeSystem>());

        private OrderSystem OrderSystem => _orderSystem ?? (_orderSystem = Galnono.GetSystem<OrderSystem>());

        private void OnEnable() {
            // Handlers exist only while enabled, so events sent while disabled are missed;
            // refreshing the state here catches up on them.
            RegisterEvents();
            SetNotificationStatu();
        }

        private void OnDisable() {
            UnregisterEvents();
        }

        private void RegisterEvents() {
            EventManager.RegisterHandler<LevelUnloadedEvent>(OnLevelUnloadedEvent);
            EventManager.RegisterHandler<LevelEndConditionsUpdatedEvent>(OnLevelEndConditionsUpdatedEvent);
            EventManager.RegisterHandler<CurrencyUpdatedEvent>(OnCurrencyUpdatedEvent);
        }

        private void UnregisterEvents() {
            EventManager.UnregisterHandler<LevelUnloadedEvent>(OnLevelUnloadedEvent);
            EventManager.UnregisterHandler<LevelEndConditionsUpdatedEvent>(OnLevelEndConditionsUpdatedEvent);
            EventManager.UnregisterHandler<CurrencyUpdatedEvent>(OnCurrencyUpdatedEvent);
        }

        private void OnLevelUnloadedEvent(LevelUnloadedEvent obj) {
            SetNotificationStatu();
        }

        private void OnLevelEndConditionsUpdatedEvent(LevelEndConditionsUpdatedEvent e) {
            SetNotificationStatu();
        }

        private void OnCurrencyUpdatedEvent(CurrencyUpdatedEvent e) {
            SetNotificationStatu();
        }

        private IEnumerator CR_SetNotificationStatu() {
            yield return new WaitForEndOfFrame();

            SetNotificationStatu();
        }

        private void SetNotificationStatu() {
            // Both true branches set the same flags, so when orders are available the button is
            // enabled and the icon shown whether or not all items are fully upgraded; otherwise
            // both are turned off.
            switch (OrderSystem.IsAnyOrdersAvailableAndLevelAchievable()) {
                case true when !UpgradeSystem.IsAllItemsFullyUpgraded():
                    button.interactable = true;
                    IsReadyForLevelUp = true;
                    SetShownNotificationStatu(true);
                    break;
                case true when UpgradeSystem.IsAllItemsFullyUpgraded():
                    IsReadyForLevelUp = true;
                    button.interactable = true;
                    SetShownNotificationStatu(true);
                    break;
                default:
                    IsReadyForLevelUp = false;
                    button.interactable = false;
                    SetShownNotificationStatu(false);
                    break;
            }
        }

        private void SetShownNotificationStatu(bool show) {
            notificationIcon.SetActive(show);
        }

        public void SetActive(bool isActive, bool animateScaleUp = false) {
            // Outside play mode the GameObject's active state is not changed. Activating turns the
            // icon on only when the last SetNotificationStatu call found the view ready;
            // deactivating leaves the icon as it is.
            if (Application.isPlaying)
                gameObject.SetActive(isActive);

            if (isActive) {
                if (IsNotificationAllowed() && IsReadyForLevelUp && Application.isPlaying) {
                    notificationIcon.SetActive(true);
                }
            }
        }

        public void _OnClicked() {
            OnClickedCallback?.Invoke();
            // The callback runs before the upgrade window is asked to show, with a duration of
            // 0.4.
            WindowSystem.Instance.Show<UpgradeWindow>(duration: 0.4f);
        }

        public void RegisterCallback(Action action) {
            // UnregisterCallback passes action.Invoke again, which matches this listener by the
            // same target and method.
            button.onClick.AddListener(action.Invoke);
        }

        public void UnregisterCallback(Action action) {
            button.onClick.RemoveListener(action.Invoke);
        }

        private bool IsNotificationAllowed() {
            return true;
        }
    }
}
