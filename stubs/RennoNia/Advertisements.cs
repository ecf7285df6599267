// Stand-in for the RennoNia ad SDK members src calls (RennoNia.Advertisements): no ad is shown; rewarded ads report Finished on the next frame, interstitials report shown.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace RennoNia.Advertisements
{
    public class MonetizationManager
    {
        public static MonetizationManager Instance { get; } = new MonetizationManager();

        public static string Admob => "AdMob";

        /// <summary>onAdsInitialized follows on the next frame, with the network's name.</summary>
        public void Initialize(string network, string appKey, bool isDebug, AdMob.AdMobLayoutType layoutType, List<string> testDeviceIds)
        {
            Debug.Log("[Ads] initialize " + network);
            NextFrame.Post(() => MonetizationEvents.onAdsInitialized?.Invoke(network));
        }

        public static bool HasRewardedAd(string[] adUnitIds) => true;

        public static void ShowInterstitialAd(RollicInterstitialAd.InterstitialAdSource source = default)
        {
            Debug.Log("[Ads] interstitial shown " + source);
            MonetizationEvents.onInterstitialShown?.Invoke(Model.RLAdFormat.Interstitial);
        }
    }

    public static class AdMob
    {
        public enum AdMobLayoutType { DEFAULT }
    }

    public static class MonetizationEvents
    {
        public static Action<string> onAdsInitialized;
        public static Action<string> onInterstitialShown;

        static MonetizationEvents() => EngineHost.OnReset(() => onAdsInitialized = onInterstitialShown = null);
    }

    public static class RollicIAP
    {
        /// <summary>Shows nothing; the ad counts as watched to the end (Finished) on the next frame.</summary>
        public static void ShowRewardedAd(RollicRewardedAd.RewardedAdCategory category, RollicRewardedAd.RewardedAdSource source = default, int number = 0, Action<RLRewardedAdResult> OnRewardedAdResult = null)
        {
            Debug.Log("[Ads] rewarded " + category + " " + source + " " + number);
            NextFrame.Post(() => OnRewardedAdResult?.Invoke(RLRewardedAdResult.Finished));
        }
    }

    public static class RollicRewardedAd
    {
        public enum RewardedAdCategory
        {
            Ads, BackgroundSound, BirdTrack, CandyUnlock, ChapterUnlock, ChestReason, DailyChallenge, DailyChallengeLock, DailyChest, DiasJump,
            EasterWheelEvent, Empty, FailSave, FastColumn, ForeverHeart, FreeOfferUI, FreeSkin, GainMore, HighJump, InGameUM,
            InventoryCoin, InventoryOpen, InventoryUpgrade, ItemSpawn, LevelPassBigReward, LongWinRace, MinigameTimer, MissionAdditionalReward, MissionAllComplete, MissionPanel,
            NoRefreshForward, NotEnoughCoin, Offerwall, PlayProgressUpgrade, PopupCoin, ResultReward, RewardedBooster, RewardedCards, RewardedChest, RiskyWall,
            SeePerfectSet, SkipChallenge, SlowDelivery, SpecialMode, StageUnlock, StageWin, StarChest, TreasureAddLevel, TreasureIncProb, TreasureOpen,
            UnlockProTools, Unused, UseProTool, WheelSpinBonus, WheelSpinBronze, WheelSpinGold, WheelSpinSilver
        }

        public enum RewardedAdSource
        {
            AllCollectedBonus, AllDailyComplete, BackgroundMusic, Button, CreativeAds, DailyRewards, Empty, ExtraRewardDailyReward, Failplay, FeaturedOffer,
            Gainmore, Game, Gift, GiftCollector, GiveUp, HiddenChest, HighJump, HighRiskScenarios, Ingame, Instant,
            InvButton, Inventory, InventoryView, LevelBasePopup, Lobby, LockedItem, MainPanelButtons, MiniGame, MissionAdditionalReward, MissionAllComplete,
            MissionPanel, MonetizationSystem, OfferWall, PlayStore, PopUp, PopUps, Prop, RefreshShop, RewardShop, RiskButton,
            RiskyWheel, Rival, SafeBonus, SaleList, Scenarios, SeePerfectSet, Select, Shop, SkipATask, Spin,
            SpinWheel, SpinWheelNotification, SpinWheelNotificationSmall, StageUnlock, StartATask, Store, SuperMiniGame, SuperMiniGameTrack, TimeoutPlay, Track,
            TrackExtraReward, TreasureLevelUp, Trivia, Undo, WinPlay, WinStreak
        }
    }

    public static class RollicInterstitialAd
    {
        public enum InterstitialAdSource
        {
            BoosterNoAds, CandyHatch, ExtraReward, Gift, GiveUp, HighJump, Home, Inventory, Loading, Lobby,
            MissionPanel, RewardedPopup, SlotMachine, SlowDelivery, SpinnerLoss, StageUnlock, StoreConfirm, Teleport, TreasurePopup, WaterStream, WheelSpin
        }
    }

    /// <summary>Tracks a rewarded ad for a level; Dispatch records it.</summary>
    public class RewardedTrackingTask
    {
        private readonly string level;
        private string adSessionId;

        private RewardedTrackingTask(string level) => this.level = level;

        public static RewardedTrackingTask Task(string level) => new RewardedTrackingTask(level);

        public RewardedTrackingTask SetAdSessionId(string id)
        {
            adSessionId = id;
            return this;
        }

        public void Dispatch() => Debug.Log("[Ads] rewarded tracking level=" + level + " session=" + adSessionId);
    }

    /// <summary>Runs posted actions in the frame after the one they were posted in.</summary>
    internal static class NextFrame
    {
        private static readonly List<(int frame, Action action)> pending = new List<(int, Action)>();

        static NextFrame()
        {
            EngineHost.AddTicker(Run);
            EngineHost.OnReset(pending.Clear);
        }

        internal static void Post(Action action) => pending.Add((Time.frameCount, action));

        private static void Run()
        {
            var due = pending.FindAll(p => p.frame < Time.frameCount);
            pending.RemoveAll(p => p.frame < Time.frameCount);
            foreach (var p in due) p.action();
        }
    }
}
