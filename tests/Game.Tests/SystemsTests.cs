/*
 * Checks the sound, music, vibration, camera-shake and time-scale systems, partly through the
 * settings pop-up's toggles. Haptics counts the engine host's log lines for a preset; Find returns
 * the first component of a type whose object has a given name; OpenSettings clicks the settings
 * button and waits a second for the pop-up. The settings and music choices are checked again after
 * a restart from the same data folder.
 */
using System.Linq;
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.Cameras;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.TimeScale;
using LanroTra.Systems.Vibration;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class SystemsTests
    {
        /// <summary>
        /// Counts the log lines containing "[Haptics] preset " followed by the preset name; the
        /// tests compare this count before and after each trigger.
        /// </summary>
        private static int Haptics(string preset) => EngineHost.Logs.Count(l => l.Contains("[Haptics] preset " + preset));

        /// <summary>
        /// First throws when no match exists, so a missing object fails the test.
        /// </summary>
        private static T Find<T>(string name) where T : Component => Object.FindObjectsOfType<T>().First(c => c.name == name);

        private static void OpenSettings()
        {
            Find<Button>("SettingsButton").onClick.Invoke();
            EngineHost.RunFor(1);
        }

        [Fact]
        public void SettingsPopUpShowsSwitchesAndKeepsTheChoicesAcrossARestart()
        {
            TestGame.Start();
            OpenSettings();
            Assert.Equal(SoundSystem.Instance.IsSoundEnabled, Find<Toggle>("SoundToggle").isOn);
            Assert.Equal(VibrationSystem.Instance.IsVibrationEnabled, Find<Toggle>("VibrationToggle").isOn);
            // A fresh game starts with sound off, and the toggle mirrors that.
            Assert.False(SoundSystem.Instance.IsSoundEnabled);

            // Cleared so that only the sounds played by toggling are checked; turning sound on
            // plays "ToggleButtonEnabled".
            AudioSource.Played.Clear();
            // Setting isOn fires the toggle's change handlers, which is what changes the system
            // status.
            Find<Toggle>("SoundToggle").isOn = true;
            Find<Toggle>("VibrationToggle").isOn = true;
            // The music toggle is flipped whatever its starting value; the resulting status is
            // kept for comparison after the restart.
            Find<Toggle>("MusicToggle").isOn = !Find<Toggle>("MusicToggle").isOn;
            var music = MusicSystem.Instance.IsMusicEnabled;
            Assert.True(SoundSystem.Instance.IsSoundEnabled);
            Assert.True(VibrationSystem.Instance.IsVibrationEnabled);
            Assert.Contains("ToggleButtonEnabled", AudioSource.Played);
            Find<Button>("PrivacyButton").onClick.Invoke();
            // The privacy button logs an OpenURL line that starts with http.
            Assert.True(TestGame.Logged("[Application] OpenURL http"));

            TestGame.Restart();
            OpenSettings();
            Assert.True(Find<Toggle>("SoundToggle").isOn);
            Assert.True(Find<Toggle>("VibrationToggle").isOn);
            Assert.Equal(music, MusicSystem.Instance.IsMusicEnabled);
        }

        [Fact]
        public void SoundOffPlaysNothingSoundOnPlaysTheClick()
        {
            TestGame.Start();
            // ChangeSoundStatus toggles, so it is called only when sound is on, to force sound
            // off.
            if (SoundSystem.Instance.IsSoundEnabled) SoundSystem.Instance.ChangeSoundStatus();
            AudioSource.Played.Clear();
            SoundSystem.Instance.PlayUI(soundType: SoundType.ButtonClick);
            Assert.Empty(AudioSource.Played);

            // Turned back on, the same click plays exactly one clip.
            SoundSystem.Instance.ChangeSoundStatus();
            SoundSystem.Instance.PlayUI(soundType: SoundType.ButtonClick);
            Assert.Single(AudioSource.Played);
        }

        [Fact]
        public void HapticsPlayOnlyWhenEnabledAndOncePerInstant()
        {
            TestGame.Start();
            var vibration = VibrationSystem.Instance;
            // Forces vibration off the same way, so the trigger below must log nothing.
            if (vibration.IsVibrationEnabled) vibration.ChangeVibrationStatus();
            vibration.TriggerLight();
            Assert.Equal(0, Haptics("LightImpact"));

            vibration.ChangeVibrationStatus();
            // The throttle time is static and outlives earlier tests' clocks; run until a haptic passes.
            Assert.True(EngineHost.RunUntil(() => { vibration.TriggerLight(); return Haptics("LightImpact") > 0; }, 120f));
            // A second trigger in the same instant as the one that just passed is dropped, so the
            // count stays 1.
            vibration.TriggerLight();
            Assert.Equal(1, Haptics("LightImpact"));
            // One step later the next trigger passes, and the count becomes 2.
            EngineHost.Step();
            vibration.TriggerLight();
            Assert.Equal(2, Haptics("LightImpact"));

            EngineHost.Step();
            // Winning logs the Success preset exactly once within a second.
            GameStateSystem.Instance.WinGame();
            EngineHost.RunFor(1);
            Assert.Equal(1, Haptics("Success"));
        }

        [Fact]
        public void MusicTurnedOffStaysOffAfterARestart()
        {
            TestGame.Start();
            // Music plays at start; after ChangeMusicStatus and a restart it is disabled and
            // nothing is playing.
            Assert.True(MusicSystem.Instance.AudioSource.isPlaying);
            MusicSystem.Instance.ChangeMusicStatus();
            TestGame.Restart();
            Assert.False(MusicSystem.Instance.IsMusicEnabled);
            Assert.False(MusicSystem.Instance.AudioSource.isPlaying);
            // Turning music back on starts playback at once, with no step.
            MusicSystem.Instance.ChangeMusicStatus();
            Assert.True(MusicSystem.Instance.AudioSource.isPlaying);
        }

        [Fact]
        public void ASecondShakeDuringTheFirstLeavesTheCameraWhereItWas()
        {
            TestGame.Start(seconds: 1);
            var camera = CameraSystem.Instance.MainCamera.transform;
            var rest = camera.localPosition;
            // The second shake starts 0.3 seconds into the first. Two seconds later the camera
            // must be back at its original local position, not at the offset it had when the
            // second shake began.
            CameraSystem.Instance.Shake();
            EngineHost.RunFor(0.3f);
            CameraSystem.Instance.Shake();
            EngineHost.RunFor(2f);
            Assert.Equal(rest, camera.localPosition);
        }

        [Fact]
        public void SlowTimeIsRestoredAfterTheDelay()
        {
            TestGame.Start();
            // timeScale is 0.25 for one second: still 0.25 at 0.9 seconds, and back to 1 by 1.1
            // seconds.
            TimeScaleSystem.Instance.SetSlower(0.25f, 1f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.RunFor(0.9f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.RunFor(0.2f);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
