using System;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Publishing;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI.Footer;
using UnityEngine;

namespace LanroTra.Systems.UI {
    /// <summary>
    /// The UI's entry to the game states and the rewarded ads.
    /// </summary>
    public class FSM_UiManager : BaseSystem<FSM_UiManager> {
        [SerializeField]
        private AutomaticClaimGainButton automaticClaimGainButton;

        public AutomaticClaimGainButton AutomaticClaimGainButton => automaticClaimGainButton;

        public bool IsAdStarted { get; set; }

        public void Play() {
            GameStateSystem.Instance.ResumeGame();
            WindowSystem.Instance.Get<MainMenuWindow>().Disappear(null, null, true);
        }

        public void RestartLevel() {
            GameStateSystem.Instance.StartGame();
        }

        /// <summary>
        /// The load callback has no slot in the ad event and is dropped.
        /// </summary>
        public void ShowRewardedAd(Action onLoaded, Action onRewarded, Action onCancelled, Action onUnLoaded,
            string adCategory, string adSource, string adItem) {
            EventManager.Send(ShowRewardedVideoEvent.Create(adCategory, adSource, adItem, onRewarded, onCancelled, onCancelled, onUnLoaded));
        }
    }
}
