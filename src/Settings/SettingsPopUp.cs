using DG.Tweening;
using Firebase.Analytics;
using LanroTra.Systems.HapticPulse;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.Publishing.Store;
using LanroTra.Systems.SoundSystem;
using Screens.Main;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LanroTra.Settings
{
    /// <summary>
    /// Settings pop-up. Each toggle mirrors a stored on/off flag and drives its slider's animation.
    /// </summary>
    public class SettingsPopUp : BasePopUp
    {
        [SerializeField] private Toggle vibrationToggle;
        [SerializeField] private SettingsSlider vibrationSlider;
        [Space(5)]
        [SerializeField] private Toggle soundToggle;
        [SerializeField] private SettingsSlider soundSlider;
        [Space(5)]
        [SerializeField] private Toggle musicToggle;
        [SerializeField] private SettingsSlider musicSlider;
        [Space(5)]
        [SerializeField] private Button privacyPolicyButton;
        [SerializeField] private Button restorePuchaseButton;

        protected override void Initialize()
        {
            InitializeVibration();
            InitializeSound();
            InitializeMusic();
            InitializePrivacyPolicy();
            InitializeRestorePurchase();
        }

        private void InitializeVibration()
        {
            var saveStatus = HapticPulseMaster.isHaptickEnabled;

            vibrationToggle.isOn = saveStatus;
            // A duration of 0 snaps the slider to the saved state, so the pop-up never opens
            // mid-animation.
            vibrationSlider.OnStatusChange(saveStatus, 0);

            // The listener is added after isOn is set, so setting the saved state above does not
            // fire ChangeVibrationStatus.
            vibrationToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeVibrationStatus(); }));
        }

        private void ChangeVibrationStatus()
        {
            var status = vibrationToggle.isOn;
            HapticPulseMaster.isHaptickEnabled = status;
            vibrationSlider.OnStatusChange(status, 0.45f);
        }

        private void InitializeSound()
        {
            // The flag stores mute, so the toggle shows the inverse: on means not muted.
            var saveStatus = !SoundMaster.isSoundMute;

            soundToggle.isOn = saveStatus;
            soundSlider.OnStatusChange(saveStatus, 0);

            soundToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeSoundStatus(); }));
        }

        private void ChangeSoundStatus()
        {
            var status = soundToggle.isOn;
            SoundMaster.isSoundMute = !status;

            // A sample plays only when sound is switched on, so the change is audible at once.
            // Muting plays nothing.
            if (status)
                SoundMaster.Play(SoundID.StarrySong);

            soundSlider.OnStatusChange(status, 0.45f);
        }

        private void InitializeMusic()
        {
            var saveStatus = !BGMSoundMaster.isSoundMute;

            musicToggle.isOn = saveStatus;
            musicSlider.OnStatusChange(saveStatus, 0);

            musicToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeMusicStatus(); }));
        }

        private void ChangeMusicStatus()
        {
            var status = musicToggle.isOn;
            BGMSoundMaster.isSoundMute = !status;

            // Switching music on restarts the normal background track.
            if (status)
                BGMSoundMaster.Play(BGMSoundID.Normal);

            musicSlider.OnStatusChange(status, 0.45f);
        }

        private void InitializePrivacyPolicy()
        {
            privacyPolicyButton.onClick.AddListener(OpenPrivacyPolicy);
        }

        private void OpenPrivacyPolicy()
        {
            Application.OpenURL("https://policies.example/tile-match-privacy-policy/");
        }

        private void InitializeRestorePurchase()
        {
            restorePuchaseButton.onClick.AddListener(RestorePurchase);
        }

        private void RestorePurchase()
        {
        }

        protected override System.Collections.IEnumerator AppearProgress()
        {
            // The slide-in tween's completion clears this. The coroutine waits on it before input
            // is enabled again.
            bool openning = true;

            // Input stays off until the panel has finished sliding in.
            mainGroup.interactable = false;
            canvasGroup.DOFade(1, 0.3f)
                        .SetDelay(0.1f)
                        .SetEase(Ease.OutSine);

            mainPanel.gameObject.SetActive(true);
            backgroundImage.gameObject.SetActive(true);

            // The panel rises from 980 units below its rest position. It starts at 0.25 s and runs
            // 0.5 s, so it settles at 0.75 s, after the fade has ended at 0.4 s (0.1 delay + 0.3).
            mainPanel.DOAnchorPosY(0, 0.5f)
                    .From(-980f)
                    .SetEase(Ease.OutBack, 0.6f)
                    .SetDelay(0.25f)
                    .OnComplete(() => { openning = false; });

            yield return new WaitWhile(() => { return openning; });

            mainGroup.interactable = true;
        }
    }
}
