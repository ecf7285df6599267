using System.Reflection;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.AudioSystems.SoundSystem.Components;
using LanroTra.Systems.AudioSystems.SoundSystem.Example;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.Vibration.Example;
using LanroTra.Systems.Windows;
using LanroTra.Windows;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The debug and example scripts, placed as a scene would place them.</summary>
    public class ExamplesTests
    {
        [Fact]
        public void F10OpensTheTestWindowOnTheFirstFrameOrLater()
        {
            TestGame.Start(seconds: 1);
            // The test window starts hidden and opens only on F10.
            Assert.False(WindowSystem.Instance.Get<WindowsTest>().IsVisible);
            EngineHost.PressKey(KeyCode.F10);
            // The key is read during a frame, so the engine must run after the press.
            EngineHost.RunFor(1);
            Assert.True(WindowSystem.Instance.Get<WindowsTest>().IsVisible);

            EngineHost.Quit();
            EngineHost.PressKey(KeyCode.F10);
            var galnono = LanroTra.Systems.Galnono.Instance;
            EngineHost.RunFor(1);
            Assert.True(WindowSystem.Instance.Get<WindowsTest>().IsVisible);
        }

        [Fact]
        public void SoundClickExamplePlaysTheCurrencySoundOnlyWhileSoundIsOn()
        {
            TestGame.Start(seconds: 1);
            var go = new GameObject("SoundButton");
            var sounds = go.AddComponent<SoundComponent>();
            // A scene would fill the private sounds list, so reflection sets it here.
            typeof(SoundComponent).GetField("sounds", BindingFlags.NonPublic | BindingFlags.Instance)
                .SetValue(sounds, new[] { Resources.Load<Sound>("AudioSystem/Sounds/CurrencyUpdate") });
            var click = go.AddComponent<SoundClickDeneme>();

            // Sound is forced off whatever the saved setting was, so the first click must play
            // nothing.
            if (SoundSystem.Instance.IsSoundEnabled) SoundSystem.Instance.ChangeSoundStatus();
            // The list is cleared so that only this test's plays are counted.
            AudioSource.Played.Clear();
            click.OnPointerClick(null);
            Assert.Empty(AudioSource.Played);

            SoundSystem.Instance.ChangeSoundStatus();
            click.OnPointerClick(null);
            Assert.Equal(new[] { "CurrencyUpdate" }, AudioSource.Played);
        }

        [Fact]
        public void VibrationExamplePlaysPresetsEvenWhenVibrationIsOff()
        {
            TestGame.Start(seconds: 1);
            // Vibration is turned off first. The preset is still logged, so the example bypasses
            // the setting.
            if (VibrationSystem.Instance.IsVibrationEnabled) VibrationSystem.Instance.ChangeVibrationStatus();
            new GameObject("Vibration").AddComponent<VibrationDeneme>()._Success();
            Assert.True(TestGame.Logged("[Haptics] preset Success"));
        }
    }
}
