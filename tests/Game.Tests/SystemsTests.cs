using System.Linq;
using LanroTra.Systems.AudioSystems.MusicSystem;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.TimeScale;
using LanroTra.Systems.Vibration;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class SystemsTests
    {
        private static int Haptics(string preset) => EngineHost.Logs.Count(l => l.Contains("[Haptics] preset " + preset));

        [Fact]
        public void SettingsSurviveARestart()
        {
            TestGame.Start();
            var sound = SoundSystem.Instance.ChangeSoundStatus();
            MusicSystem.Instance.ChangeMusicStatus();
            var music = MusicSystem.Instance.IsMusicEnabled;
            var haptics = VibrationSystem.Instance.ChangeVibrationStatus();
            TestGame.Restart();
            Assert.Equal(sound, SoundSystem.Instance.IsSoundEnabled);
            Assert.Equal(music, MusicSystem.Instance.IsMusicEnabled);
            Assert.Equal(haptics, VibrationSystem.Instance.IsVibrationEnabled);
        }

        [Fact]
        public void SoundOffPlaysNothingSoundOnPlaysTheClick()
        {
            TestGame.Start();
            if (SoundSystem.Instance.IsSoundEnabled) SoundSystem.Instance.ChangeSoundStatus();
            AudioSource.Played.Clear();
            SoundSystem.Instance.PlayUI(musicType: SoundType.ButtonClick);
            Assert.Empty(AudioSource.Played);

            SoundSystem.Instance.ChangeSoundStatus();
            SoundSystem.Instance.PlayUI(musicType: SoundType.ButtonClick);
            Assert.Single(AudioSource.Played);
        }

        [Fact]
        public void HapticsPlayOnlyWhenEnabledAndOncePerInstant()
        {
            TestGame.Start();
            var vibration = VibrationSystem.Instance;
            if (vibration.IsVibrationEnabled) vibration.ChangeVibrationStatus();
            vibration.TriggerLight();
            Assert.Equal(0, Haptics("LightImpact"));

            vibration.ChangeVibrationStatus();
            // The throttle time is static and outlives earlier tests' clocks; run until a haptic passes.
            Assert.True(EngineHost.RunUntil(() => { vibration.TriggerLight(); return Haptics("LightImpact") > 0; }, 120f));
            vibration.TriggerLight();
            Assert.Equal(1, Haptics("LightImpact"));
            EngineHost.Step();
            vibration.TriggerLight();
            Assert.Equal(2, Haptics("LightImpact"));

            EngineHost.Step();
            GameStateSystem.Instance.WinGame();
            EngineHost.RunFor(1);
            Assert.Equal(1, Haptics("Success"));
        }

        [Fact]
        public void SlowTimeIsRestoredAfterTheDelay()
        {
            TestGame.Start();
            TimeScaleSystem.Instance.SetSlower(0.25f, 1f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.RunFor(0.9f);
            Assert.Equal(0.25f, Time.timeScale);
            EngineHost.RunFor(0.2f);
            Assert.Equal(1f, Time.timeScale);
        }
    }
}
