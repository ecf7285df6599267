/*
 * Checks, in a running game, the toast raised when the next stage can't be paid for, the settings
 * pop-up and the tap hand. EngineHost advances time so fades, animations and timers can run before
 * each check.
 */
using System.Linq;
using Lean.Touch;
using LanroTra.Constants;
using LanroTra.Settings;
using LanroTra.Systems.Levels;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.Tutorial;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using TMPro;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The toast, the pop-ups and the hand tutorials, each through the system that shows it.</summary>
    public class WindowsTests
    {
        [Fact]
        public void NextStageWithTooFewCoinsShowsTheToastWhichHidesByItself()
        {
            TestGame.Start();
            TestGame.Click("PlayButton");
            TestGame.Click("UpgradeButton");
            // The stage-end view's listener as the layout binds it, with no coins for the next stage.
            TestGame.Click("NextStageButton");

            var toast = WindowSystem.Instance.Get<ToastMessageWindow>();
            Assert.True(toast.IsVisible);
            Assert.Contains(LocalizationConstants.Common.INSUFFICIENT_FUNDS, toast.GetComponentInChildren<TextMeshProUGUI>().text);
            // The toast is fully opaque right after showing, and the level number stays 0 because
            // the stage change was refused.
            Assert.Equal(1f, toast.transform.Find("Panel").GetComponent<CanvasGroup>().alpha);
            Assert.Equal(0, LevelSystem.Instance.CurrentLevelNumber);

            // Five seconds with no input is enough for the toast to hide itself, ending both
            // invisible and deactivated.
            EngineHost.RunFor(5);
            Assert.False(toast.IsVisible);
            Assert.False(toast.gameObject.activeSelf);
        }

        [Fact]
        public void PopUpSystemShowsChecksAndHidesTheLayoutsPopUp()
        {
            TestGame.Start();
            var popUps = PopUpSystem.Instance;
            // Passing true includes inactive objects, so the hidden pop-up is found. Exactly one
            // must exist, and PopUpSystem must return that same instance.
            var settings = Object.FindObjectsOfType<SettingsPopUp>(true).Single();
            Assert.Same(settings, popUps.Get<SettingsPopUp>());
            Assert.False(popUps.IsVisible<SettingsPopUp>());

            TestGame.Click("SettingsButton");
            // Pop-ups animate in and out, so time is advanced after each show or hide before
            // visibility is checked.
            EngineHost.RunFor(1);
            Assert.True(popUps.IsVisible<SettingsPopUp>());
            popUps.Hide<SettingsPopUp>();
            EngineHost.RunFor(2);
            Assert.False(popUps.IsVisible<SettingsPopUp>());

            popUps.Show<SettingsPopUp>();
            EngineHost.RunFor(2);
            Assert.Same(settings, popUps.ForceGet<SettingsPopUp>());
            popUps.HideAll();
            EngineHost.RunFor(2);
            Assert.False(popUps.IsVisible<SettingsPopUp>());
        }

        [Fact]
        public void TapHandShowsAnimatesAndAPressHidesItAndRecordsItsCompletion()
        {
            TestGame.Start();
            TestGame.Click("PlayButton");
            TutorialSystem.Instance.Hide<TapHandTutorial>();
            // After Hide, ForceGet is expected to make the hand visible again within half a
            // second, with its Tap child scaling.
            var hand = TutorialSystem.Instance.ForceGet<TapHandTutorial>();
            EngineHost.RunFor(0.5f);
            Assert.True(hand.IsVisible);
            var tap = hand.transform.Find("Tap");
            var scale = tap.localScale;
            EngineHost.RunFor(0.1f);
            Assert.NotEqual(scale, tap.localScale);

            // A press and release one frame apart hides the hand and stores completion under a key
            // built from the hand's object name. The tap scale then stops changing.
            LeanTouch.SimulateDown(new Vector2(540, 100));
            EngineHost.Step();
            LeanTouch.SimulateUp(new Vector2(540, 100));
            EngineHost.RunFor(1);
            Assert.False(hand.IsVisible);
            Assert.Equal(1, PlayerPrefs.GetInt($"IsTutorialCompleted_{hand.name}"));
            scale = tap.localScale;
            EngineHost.RunFor(2);
            Assert.Equal(scale, tap.localScale);
        }
    }
}
