/*
 * Toggle button for autoplay that swaps the background and icon sprites between active and passive
 * sets. A click flips the stored status, redraws, sends AutoplayButtonSwitchEvent and then runs
 * callbacks added through RegisterCallback. An AutoplayStatusChangedEvent from elsewhere sets the
 * status and redraws without sending the switch event or running callbacks, so that path does not
 * echo a switch event back out.
 */
using System;
using DG.Tweening;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Vibration;
using UnityEngine;
using UnityEngine.UI;
using LanroTra.Systems.Levels.Events;

namespace LanroTra.OrderLinker.Autoplay
{
    public class AutoplayButton : MonoBehaviour
    {
        private Button _button;
        /// <summary>
        /// Fetched with GetComponent on first access and cached afterwards.
        /// </summary>
        private Button button => _button ?? (_button = GetComponent<Button>());


        [SerializeField] private Image bgImage;
        [SerializeField] private Sprite activeBGSprite;
        [SerializeField] private Sprite passiveBGSprite;

        [SerializeField] private Image iconImage;
        [SerializeField] private Sprite activeIconSprite;
        [SerializeField] private Sprite passiveIconSprite;

        [SerializeField] private CanvasGroup canvasGroup;

        private VibrationSystem _VibrationSystem;
        private VibrationSystem VibrationSystem => _VibrationSystem ?? (_VibrationSystem = VibrationSystem.Instance);
        
        private bool isActive;
        /// <summary>
        /// Multicast delegate filled by RegisterCallback and emptied by UnregisterCallback; it only
        /// fires from clicks, after the switch event is sent.
        /// </summary>
        private Action OnActionCallback;

        #region Callbacks

        private void OnEnable()
        {
            button.onClick.AddListener(OnClick);

            // This event is to switch autoplay status
            // from Skip Level Button or manual status switch
            // and to save already switched status
            // after scene reload
            EventManager.RegisterHandler<AutoplayStatusChangedEvent>(OnAutoplayStatusChangeEvent);
        }


        private void OnDisable()
        {
            // Mirrors OnEnable so that enabling the object again does not add a second click
            // listener or event handler.
            button.onClick.RemoveListener(OnClick);
            EventManager.UnregisterHandler<AutoplayStatusChangedEvent>(OnAutoplayStatusChangeEvent);
        }

        private void OnAutoplayStatusChangeEvent(AutoplayStatusChangedEvent data)
        {
            // Applies the status from the event data without animation.
            isActive = data.isActive;
            SetStatus();
        }

        private void OnClick()
        {
            // Example: with status false, a click gives true, shows the active sprites with a
            // punch, then sends the switch event with true.
            var newStatus = !isActive;
            SetActive(newStatus, true);
            AutoplayButtonSwitchEvent.Create(newStatus);
            OnActionCallback?.Invoke();
        }

        private void SetStatus()
        {
            SetActive(isActive, false);
        }
        
        #endregion


        public void SetActive(bool isActive, bool animateScaleUp = false)
        {
            this.isActive = isActive;
            // Interactivity of the canvas group follows the status.
            canvasGroup.interactable = isActive;

            if(isActive)
            {
                bgImage.sprite = activeBGSprite;
                iconImage.sprite = activeIconSprite;

                // Finishes any running tween on the transform first, so a new punch starts from
                // the rest scale instead of stacking on a half-finished one.
                transform.DOComplete();
                transform.DOPunchScale(Vector3.one * 0.3f, 0.25f);
            }
            else
            {
                bgImage.sprite = passiveBGSprite;
                iconImage.sprite = passiveIconSprite;

                // The passive state punches only when asked, while becoming active always punches,
                // even when called from SetStatus.
                if(animateScaleUp)
                {
                    transform.DOComplete();
                    transform.DOPunchScale(Vector3.one * 0.3f, 0.25f);
                }
            }
        }

        public void RegisterCallback(Action action)
        {
            OnActionCallback += action;
        }

        public void UnregisterCallback(Action action)
        {
            OnActionCallback -= action;
        }

    }
}
