/*
 * Drives the ad, analytics, remote config, rate-us, premium and autoplay paths, checking most
 * results through the lines written to EngineHost.Logs. Rewarded ad outcomes are injected by
 * invoking FrameworkSystem's private result callback through reflection, in the request's frame.
 * Each outcome then reaches the three callbacks sent with ShowRewardedVideoEvent. Autoplay tests
 * start play through FSM_UiManager. They then count GridInputEvent or AutoplayMoveEvent while
 * autoplay is on and after it stops. Static remote-config values changed by a test are restored in
 * a finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using LanroTra.OrderLinker.Autoplay;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Inputs;
using LanroTra.OrderLinker.Orders;
using LanroTra.RateUs;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Premium;
using LanroTra.Systems.Publishing;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.UI;
using LanroTra.UI.Footer;
using RennoNia.Advertisements;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Game.Tests
{
    public class PublishingTests
    {
        /// <summary>The ad stand-in always reports Finished a frame later; other results are handed to FrameworkSystem's
        /// result callback (the one it gives the ad SDK) in the frame of the request, as the SDK would.</summary>
        private static void AdReports(RLRewardedAdResult result) =>
            typeof(FrameworkSystem).GetMethod("RewardedAdResultCallback", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(FrameworkSystem.Instance, new object[] { result });

        /// <summary>
        /// Counts matching lines rather than testing presence, so repeated shows can be told apart
        /// from single ones.
        /// </summary>
        private static int CountLogs(string text) => EngineHost.Logs.Count(l => l.Contains(text));

        [Fact]
        public void RewardedAdResultsReachTheirCallbacksOnce()
        {
            TestGame.Start(seconds: 1);
            var calls = new List<string>();
            // A local function, so each round sends a fresh request whose three callbacks append
            // to the same list.
            void Show() => EventManager.Send(ShowRewardedVideoEvent.Create("rewarded_booster", "button", "item",
                () => calls.Add("done"), () => calls.Add("failed"), () => calls.Add("skipped")));

            Show();
            // Nothing is called in the request's frame; within 0.2 s the finished result calls
            // only the done callback.
            Assert.Empty(calls);
            EngineHost.RunFor(0.2f);
            Assert.Equal(new[] { "done" }, calls);
            Assert.True(TestGame.Logged("[GameAnalytics] design event"));

            // Skipped, Failed and NotLoaded all end the same way: the failed callback, then the
            // skipped one, in that order.
            foreach (var result in new[] { RLRewardedAdResult.Skipped, RLRewardedAdResult.Failed, RLRewardedAdResult.NotLoaded })
            {
                calls.Clear();
                Show();
                AdReports(result);
                EngineHost.RunFor(0.2f);
                // The whole list is compared, so the Finished report a frame later must add
                // nothing once a result has been handed over.
                Assert.Equal(new[] { "failed", "skipped" }, calls);
            }

            calls.Clear();
            Show();
            // Shown fires no callback, and the later Finished adds nothing either.
            AdReports(RLRewardedAdResult.Shown);
            EngineHost.RunFor(0.2f);
            Assert.Empty(calls);
        }

        [Fact]
        public void LevelLoadPlayAndWinReachTheAnalyticsStandIns()
        {
            TestGame.Start();
            // Loading the level at start already logs LoadedLevel to both analytics logs.
            Assert.True(TestGame.Logged("[GameAnalytics] design event LoadedLevel"));
            Assert.True(TestGame.Logged("[Firebase] event LoadedLevel {level_name="));

            FSM_UiManager.Instance.Play();
            EngineHost.RunFor(0.5f);
            Assert.True(TestGame.Logged("[GameAnalytics] design event StartedPlaying"));
            // The level name is checked only by its Level_ prefix.
            Assert.True(TestGame.Logged("[Firebase] event StartedPlaying {level_name=Level_"));

            GameStateSystem.Instance.WinGame();
            EngineHost.RunFor(1.5f);
            Assert.True(TestGame.Logged("[GameAnalytics] design event FinishedSuccessfully"));
            Assert.True(TestGame.Logged("[Firebase] event FinishedSuccessfully {level_name=Level_"));
        }

        [Fact]
        public void RemoteConfigKeepsItsDefaultsWithoutABackend()
        {
            TestGame.Start(seconds: 1);
            var config = RemoteConfigurationSystem.Instance;
            Assert.False(config.IsForceBaseGame);
            Assert.False(config.IsFreezeProgression);
            Assert.Equal(0, config.RateUsLevel);
            bool fetched = false;
            // With no backend, the fetch callback runs before FetchRemoteValues returns, so
            // fetched is already true on the next line.
            RemoteConfigurationSystem.FetchRemoteValues(() => fetched = true);
            Assert.True(fetched);
            Assert.Equal(0, RemoteConfigurationSystem.RCInterstitialFrequency);
            // Text that is not JSON falls back to the given default of 7.
            Assert.Equal(7, RemoteConfigurationSystem.TryGetJson("{not json", 7));
        }

        [Fact]
        public void InterstitialWaitsForItsStartLevelAndFrequencyAndNamesItsSource()
        {
            // Static settings written before Start: interstitials begin at level 2 and are spaced
            // by a frequency of 5.
            RemoteConfigurationSystem.InterstitialStartLevel = 2;
            RemoteConfigurationSystem.RCInterstitialFrequency = 5;
            try
            {
                TestGame.Start(seconds: 6);
                EventManager.Send(ShowInterstitialAdEvent.Create("Home"));
                // The first request, before any level is completed, shows nothing.
                Assert.Equal(0, CountLogs("[Ads] interstitial shown"));
                LevelSystem.Instance.AddCumulativeLevelComplete();
                EventManager.Send(ShowInterstitialAdEvent.Create("Home"));
                EventManager.Send(ShowInterstitialAdEvent.Create("Home"));
                // Two requests in a row show once, because the second falls inside the 5 s
                // frequency window.
                Assert.Equal(1, CountLogs("[Ads] interstitial shown Home"));
                // 5.1 s is just past the window, so the next request shows.
                EngineHost.RunFor(5.1f);
                EventManager.Send(ShowInterstitialAdEvent.Create("Home"));
                Assert.Equal(2, CountLogs("[Ads] interstitial shown Home"));
            }
            finally
            {
                // Both statics are reset to 0 even when an assert fails, since they outlive this
                // test.
                RemoteConfigurationSystem.InterstitialStartLevel = RemoteConfigurationSystem.RCInterstitialFrequency = 0;
            }
        }

        [Fact]
        public void RateUsReviewRunsOnceAndIsRemembered()
        {
            TestGame.Start(seconds: 1);
            EventManager.Send(RequestRateUsEvent.Create());
            EngineHost.RunFor(1f);
            Assert.Equal(1, CountLogs("[PlayReview] review flow launched"));
            Assert.True(TestGame.Logged("[Crashlytics] RequestSuccessfull"));
            // The review is remembered through the RateUs2 pref set to 1.
            Assert.Equal(1, PlayerPrefs.GetInt("RateUs2", 0));

            // Repeat requests, both in this run and after a restart, must produce no "review flow
            // requested" line.
            EventManager.Send(RequestRateUsEvent.Create());
            EngineHost.RunFor(1f);
            TestGame.Restart(seconds: 1);
            EventManager.Send(RequestRateUsEvent.Create());
            EngineHost.RunFor(1f);
            Assert.Equal(0, CountLogs("[PlayReview] review flow requested"));
        }

        [Fact]
        public void BuyingNoAdsGrantsNothingAndStaysSoAfterRestart()
        {
            TestGame.Start(seconds: 1);
            PremiumSystem.Instance.BuyHasNoAd();
            // Buying leaves HasNoAd false, and it is still false after a restart.
            Assert.False(PremiumSystem.Instance.HasNoAd);
            TestGame.Restart(seconds: 1);
            Assert.False(PremiumSystem.Instance.HasNoAd);
        }

        [Fact]
        public void AutoplayButtonPlaysOrderChainsThroughTheInputHandlerUntilTurnedOff()
        {
            TestGame.Start();
            FSM_UiManager.Instance.Play();
            EngineHost.RunFor(0.5f);
            var downs = 0;
            Action<GridInputEvent> count = e => { if (e.inputType == InputType.Down) downs++; };
            EventManager.RegisterHandler(count);
            // Single throws unless exactly one AutoplayButton exists; its onClick is invoked the
            // way a tap would invoke it.
            var button = UnityEngine.Object.FindObjectsOfType<AutoplayButton>().Single().GetComponent<Button>();
            // Precondition: the board must offer a completing chain for autoplay to play.
            Assert.True(GridManager.Instance.IsOrderCompletePossible());

            button.onClick.Invoke();
            Assert.True(TestGame.Logged("autoplay_use"));
            // Each chain begins with one Down input, so downs counts the chains started within 6
            // s.
            EngineHost.RunFor(6f);
            Assert.True(downs >= 2, $"autoplay started {downs} chains");
            Assert.True(OrderSystem.Instance.collectedGridObjects.Sum(c => c.count) > 0);

            button.onClick.Invoke();
            // After the second click, 2 s pass before the count is taken, and the next 3 s must
            // add no Down input.
            EngineHost.RunFor(2f);
            var afterOff = downs;
            EngineHost.RunFor(3f);
            EventManager.UnregisterHandler(count);
            Assert.Equal(afterOff, downs);
        }

        [Fact]
        public void AutoplayStopsAndItsButtonTurnsOffWhenPlayingEnds()
        {
            TestGame.Start();
            FSM_UiManager.Instance.Play();
            EngineHost.RunFor(0.5f);
            var moves = 0;
            Action<AutoplayMoveEvent> count = e => moves++;
            EventManager.RegisterHandler(count);
            TestGame.Click("AutoplayButton");
            // Play is paused right after autoplay is switched on; moves may still arrive in the
            // next 3 s, but none in the 2 s after.
            GameStateSystem.Instance.PauseGame();
            EngineHost.RunFor(3f);
            var afterEnd = moves;
            EngineHost.RunFor(2f);
            EventManager.UnregisterHandler(count);
            Assert.Equal(afterEnd, moves);
            // The button's sprite is expected back on its passive background once play ends.
            Assert.Equal("AutoplayPassiveBG", UnityEngine.Object.FindObjectOfType<AutoplayButton>().GetComponent<Image>().sprite.name);
        }

        [Fact]
        public void AutoplayTapsNothingWhileNoChainCompletesAnOrder()
        {
            TestGame.Start();
            FSM_UiManager.Instance.Play();
            EngineHost.RunFor(0.5f);
            // Four kinds in a 2x2 pattern: no piece touches one of its kind, even corner to corner.
            var types = ((LanroTra.Systems.Levels.Data.LevelData)LanroTra.Systems.Levels.LevelSystem.Instance.CurrentLevel)
                .GridObjectsData.Objects.Select(o => o.GridObjectType).Distinct().Take(4).ToList();
            foreach (var cell in GridManager.Instance.GridElements.Values.ToList())
                GridManager.Instance.SetGridElementType(cell.Coordinates, types[cell.Coordinates.x % 2 + 2 * (cell.Coordinates.y % 2)], true);
            EngineHost.RunFor(1f);
            // An empty move list means no chain can complete an order.
            Assert.Empty(GridManager.Instance.GetOrderCompleteMoveList());

            var inputs = 0;
            Action<GridInputEvent> count = e => inputs++;
            EventManager.RegisterHandler(count);
            // Autoplay is switched by the event rather than the button; 2 s with it on must
            // produce no grid input at all.
            AutoplayButtonSwitchEvent.Create(true);
            EngineHost.RunFor(2f);
            AutoplayButtonSwitchEvent.Create(false);
            EventManager.UnregisterHandler(count);
            Assert.Equal(0, inputs);
        }

        [Fact]
        public void GainBoosterCountsDownAfterTheAdIsRefusedWhileRunningAndEnds()
        {
            var galnono = TestGame.Start();
            var booster = galnono.GetComponentsInChildren<OrderGainBoosterView>(true).Single();
            var timer = booster.transform.Find("Timer").GetComponent<TextMeshProUGUI>();
            // The rewarded-booster log count before any click is the baseline for each ad request
            // below.
            var shown = CountLogs("[Ads] rewarded RewardedBooster");

            // A failed ad starts nothing.
            booster._OnClicked();
            // AdReports runs in the click's frame, ahead of the Finished report, so this request
            // ends as failed.
            AdReports(RLRewardedAdResult.Failed);
            EngineHost.RunFor(2f);
            Assert.Equal(shown + 1, CountLogs("[Ads] rewarded RewardedBooster"));
            Assert.NotEqual("3600s", timer.text);
            Assert.False(FSM_UiManager.Instance.AutomaticClaimGainButton.IsAlreadyStarted);

            booster._OnClicked();
            EngineHost.RunFor(0.5f);
            // This time the ad finishes a frame later; the timer starts at 3600s and counts whole
            // seconds, reading 3598s two seconds on.
            Assert.Equal("3600s", timer.text);
            EngineHost.RunFor(2f);
            Assert.Equal("3598s", timer.text);
            Assert.True(FSM_UiManager.Instance.AutomaticClaimGainButton.IsAlreadyStarted);

            booster._OnClicked();
            EngineHost.RunFor(0.5f);
            // A click while the booster runs still requests an ad, counted as the second.
            Assert.Equal(shown + 2, CountLogs("[Ads] rewarded RewardedBooster"));

            EngineHost.RunFor(3600f, 0.5f);
            Assert.Equal("0s", timer.text);
            // At the end of the countdown, both multipliers are back to their base of 1.
            Assert.Equal(1f, OrderSystem.Instance.CurrentCurrencyMultiplier);
            Assert.Equal(1f, OrderSystem.Instance.CurrentXpMultiplier);
            Assert.False(booster.gameObject.activeSelf);

            booster._OnClicked();
            EngineHost.RunFor(0.5f);
            // Even with the view inactive, its click handler still requests an ad, the third one.
            Assert.Equal(shown + 3, CountLogs("[Ads] rewarded RewardedBooster"));
        }
    }
}
