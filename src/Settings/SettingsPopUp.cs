/*
 * A settings popup that mirrors the vibration, sound and music systems in three toggles, each
 * paired with a SettingsSlider visual, and wires a privacy policy button and a restore purchase
 * button. Initialize sets each toggle from its system's current state, snaps the slider with zero
 * duration, and only then adds the change listener. Toggling calls the system's change method and
 * animates the slider. AppearProgress fades and slides the contents in and keeps input off until
 * the slide finishes.
 */
using DG.Tweening;
using Firebase.Analytics;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.AudioSystems.MusicSystem;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LanroTra.Settings
{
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
            var saveStatus = VibrationSystem.Instance.IsVibrationEnabled;

            // isOn is set before the listener is added, so this assignment does not call
            // ChangeVibrationStatus.
            vibrationToggle.isOn = saveStatus;
            // A duration of 0 shows the saved state at once when the popup opens.
            vibrationSlider.OnStatusChange(saveStatus, 0);

            // The toggle's bool is ignored; ChangeVibrationStatus reads isOn itself.
            vibrationToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeVibrationStatus(); }));
        }

        private void ChangeVibrationStatus()
        {
            var status = vibrationToggle.isOn;
            // The system call takes no value, so toggle and system stay in step because
            // InitializeVibration starts them from the same state.
            VibrationSystem.Instance.ChangeVibrationStatus();
            vibrationSlider.OnStatusChange(status, 0.45f);
        }

        private void InitializeSound()
        {
            var saveStatus = SoundSystem.Instance.IsSoundEnabled;

            soundToggle.isOn = saveStatus;
            soundSlider.OnStatusChange(saveStatus, 0);

            soundToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeSoundStatus(); }));
        }

        private void ChangeSoundStatus()
        {
            var status = soundToggle.isOn;
            SoundSystem.Instance.ChangeSoundStatus();

            // The confirmation sound plays only when sound is being turned on, after the system
            // has been switched.
            if (status)
                SoundSystem.Instance.PlayUI(soundType: SoundType.ToggleButtonEnabled);

            soundSlider.OnStatusChange(status, 0.45f);
        }

        private void InitializeMusic()
        {
            var saveStatus = MusicSystem.Instance.IsMusicEnabled;

            musicToggle.isOn = saveStatus;
            musicSlider.OnStatusChange(saveStatus, 0);

            musicToggle.onValueChanged.AddListener(new UnityAction<bool>((x) => { ChangeMusicStatus(); }));
        }

        private void ChangeMusicStatus()
        {
            var status = musicToggle.isOn;
            MusicSystem.Instance.ChangeMusicStatus();

            // Turning music on starts Music1; turning it off starts nothing here.
            if (status)
                MusicSystem.Instance.Play(musicType: MusicType.Music1);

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
            // Cleared by the slide tween's OnComplete; the coroutine waits on this flag.
            bool openning = true;

            SetInteractible(false);
            // The fade starts after 0.1 s and lasts 0.3 s, so it ends at 0.4 s, before the slide
            // ends at 0.25 + 0.5 = 0.75 s.
            canvasGroup.DOFade(1, 0.3f)
                        .SetDelay(0.1f)
                        .SetEase(Ease.OutSine);

            contentsRectTransform.gameObject.SetActive(true);
            backgroundGraphic.gameObject.SetActive(true);

            // The contents rise from y -980 to 0, using OutBack with an overshoot of 0.6.
            contentsRectTransform.DOAnchorPosY(0, 0.5f)
                    .From(-980f)
                    .SetEase(Ease.OutBack, 0.6f)
                    .SetDelay(0.25f)
                    .OnComplete(() => { openning = false; });

            yield return new WaitWhile(() => { return openning; });

            // Input returns only after the slide has completed.
            SetInteractible(true);
        }
    }
}
