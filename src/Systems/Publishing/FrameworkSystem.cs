using System;
using System.Collections.Generic;
using ElephantSDK;
using Facebook.Unity;
using Firebase;
using Firebase.Analytics;
using GameAnalyticsSDK;
using LanroTra.OrderLinker;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.Analytics.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using LanroTra.Systems.Publishing.Ad;
using LanroTra.Systems.Publishing.RemoteConfig;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.UI;
using RennoNia.Advertisements;
using UnityEngine;

using AdMob = RennoNia.Advertisements.AdMob;

namespace LanroTra.Systems.Publishing
{
    public class FrameworkSystem : BaseSystem<FrameworkSystem>
    {
        #region Private

        #region Fields

        [SerializeField]
        private bool editorAdIsReady = true;

        private LevelSystem _levelSystem;
        private RemoteConfigurationSystem _remoteConfigurationSystem;
        
        private string levelName;

        #region Monetization Fields

        private readonly string[] _bannerAdUnits = { "bannerAdUnit1" };
        private readonly string[] _interstitialAdUnits = { "interstitialAdUnit1", "interstitialAdUnit2" };
        private readonly string[] _rewardedVideoAdUnits = { "rewardedVideoAdUnit1", "rewardedVideoAdUnit2" };
        private readonly string[] _rewardedRichMediaAdUnits = { "rewardedRichMediaAdUnit1" };
        private int interstitialFrequency;
        private int interstitialStartLevel;
        private int _interstitialLevelFrequency;
        private float lastTimeInterstitialShown;
        #endregion

        #region Ad Callbacks

        private Action rewardedCompletedCallback = null;
        private Action rewardedSkippedCallback = null;
        private Action rewardedFailedCompletedCallback = null;

        #endregion

        #endregion
        
        #region General Properties

        private LevelSystem levelSystem => _levelSystem != null 
            ? _levelSystem : (_levelSystem = LevelSystem.Instance);
        
        private RemoteConfigurationSystem remoteConfigurationSystem => _remoteConfigurationSystem != null 
            ? _remoteConfigurationSystem : (_remoteConfigurationSystem = RemoteConfigurationSystem.Instance);

        #endregion
        
        #region Initializer
        
        public override void Initialize()
        {
            InitializeGameAnalytics();
            InitializeFacebook();
            InitializeFirebase();
            InitiliazeMonetization();
            ListenEvents();
            SetRemoteConfigs();
        }
       
        public override void DeInitialize()
        {
            RemoveEventListeners();
        }
        
        #endregion
        
        #region SDK Initialization

        private void InitializeGameAnalytics()
        {
            GameAnalytics.Initialize();
        }

        private void InitializeFacebook()
        {
            FB.Init();
        }
        
        private void InitializeFirebase()
        {
            // Initialize Firebase
            FirebaseApp.CheckAndFixDependenciesAsync();
        }
        
        private void ListenEvents()
        {
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.RegisterHandler<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.RegisterHandler<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.RegisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            EventManager.RegisterHandler<GameFailedEvent>(OnGameFailed);
            EventManager.RegisterHandler<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
            MonetizationEvents.onAdsInitialized += OnAdsInitialized;
            MonetizationEvents.onInterstitialShown += OnInsterstitialShown;
            EventManager.RegisterHandler<OrderCompleteEvent>(OnOrderComplete);
        }

        private void RemoveEventListeners()
        {
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
            EventManager.UnregisterHandler<ShowRewardedVideoEvent>(OnShowRewardedVideo);
            EventManager.UnregisterHandler<ShowInterstitialAdEvent>(OnShowInterstitial);
            EventManager.UnregisterHandler<GamePlayingEvent>(OnGamePlaying);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
            EventManager.UnregisterHandler<GameFailedEvent>(OnGameFailed);
            EventManager.UnregisterHandler<IsRewardedAdReadyEvent>(OnRewardedVideoReady);
            MonetizationEvents.onAdsInitialized -= OnAdsInitialized;
            MonetizationEvents.onInterstitialShown -= OnInsterstitialShown;
            EventManager.UnregisterHandler<OrderCompleteEvent>(OnOrderComplete);
        }
        
        private void OnOrderComplete(OrderCompleteEvent obj)
        {
            if (obj.order is FirebaseOrder firebaseOrder)
            {
                FirebaseAnalytics.LogEvent(firebaseOrder.ProductName, firebaseOrder.FirebaseParameters.ToArray());
            }
        }
        
        private void SetRemoteConfigs()
        {
        }

        #region Analytics
        
        private int CumulativeLevelNumber
        {
            get
            {
                var levelsValue = levelSystem.AllLevels.Levels.Count - 1;
                return Mathf.Min(levelSystem.CumulativeLevelNumber + 1, levelsValue);
            }
        }

        private void OnLevelLoaded(LevelLoadedEvent levelLoadedEvent)
        {
            var cumulativeLevelCounter = CumulativeLevelNumber;
            
            var rcLevelNo = cumulativeLevelCounter % levelSystem.AllLevels.Levels.Count;
            
            levelName = "Level_" + rcLevelNo;

            GameAnalytics.NewDesignEvent(State.LoadedLevel);
            FirebaseAnalytics.LogEvent(State.LoadedLevel, new Parameter(FirebaseAnalytics.ParameterLevelName,Loc.Get("trackingLevelName", rcLevelNo)));
        }
        
        private void OnGamePlaying(GamePlayingEvent gamePlayingEvent)
        {

            GameAnalytics.NewDesignEvent(State.StartedPlaying);
            FirebaseAnalytics.LogEvent(State.StartedPlaying, new Parameter(FirebaseAnalytics.ParameterLevelName, levelName));

        }
        
        private void OnGameWon(GameWonEvent gameWonEvent)
        {
            GameAnalytics.NewDesignEvent(State.FinishedSuccessfully);
            FirebaseAnalytics.LogEvent(State.FinishedSuccessfully, new Parameter(FirebaseAnalytics.ParameterLevelName,levelName));
        }

        private void OnGameFailed(GameFailedEvent gameFailedEvent)
        {
            GameAnalytics.NewDesignEvent(State.FinishedWithFail); 
            FirebaseAnalytics.LogEvent(State.FinishedWithFail, new Parameter(FirebaseAnalytics.ParameterLevelName, levelName));

        }
        #endregion
        #endregion

        #region Monetization
        
        private void InitiliazeMonetization()
        {
            RemoteConfigurationSystem.FetchRemoteValues(() =>
            { 
                interstitialFrequency = RemoteConfigurationSystem.RCInterstitialFrequency;

                interstitialStartLevel = RemoteConfigurationSystem.InterstitialStartLevel;

                _interstitialLevelFrequency = RemoteConfigurationSystem.InterstitialLevelFrequency;
                
                MonetizationManager.Instance.Initialize(MonetizationManager.Admob, "", Debug.isDebugBuild, AdMob.AdMobLayoutType.DEFAULT, new List<string>());
            });
        }
        
        private void OnAdsInitialized(string obj)
        {
        }
        
        private void OnInsterstitialShown(string obj)
        {
            lastTimeInterstitialShown = Time.time;
        }

        private void OnShowRewardedVideo(ShowRewardedVideoEvent showRewardedVideoEvent)
        {
            RollicRewardedAd.RewardedAdCategory category = default;
            RollicRewardedAd.RewardedAdSource source = default;
            int number = 0;

            TrackingLog(AnalyticsTracks.REW_BEGIN);

            if (string.IsNullOrEmpty(showRewardedVideoEvent.Category) == false)
            {
                category = GetAsRollicCategory(showRewardedVideoEvent.Category);
            }

            if (string.IsNullOrEmpty(showRewardedVideoEvent.Source) == false)
            {
                source = GetAsRollicSource(showRewardedVideoEvent.Source);
            }

            if (showRewardedVideoEvent.Level != null)
            {
                string levelName = showRewardedVideoEvent.Level;
                if (string.IsNullOrWhiteSpace(levelName) == false)
                {
                    RewardedTrackingTask task = RewardedTrackingTask.Task(levelName);
                    
                    if (string.IsNullOrWhiteSpace(showRewardedVideoEvent.AdSessionId) == false)
                    {
                        task.SetAdSessionId(showRewardedVideoEvent.AdSessionId);
                    }

                    task.Dispatch();
                }
            }

            if (showRewardedVideoEvent.Number.HasValue)
            {
                number = showRewardedVideoEvent.Number.Value;
            }

            if (showRewardedVideoEvent.OnCompletedCallback != null)
            {
                this.rewardedCompletedCallback = showRewardedVideoEvent.OnCompletedCallback;
            }

            if (showRewardedVideoEvent.OnSkipCallback != null)
            {
                this.rewardedSkippedCallback = showRewardedVideoEvent.OnSkipCallback;
            }

            if (showRewardedVideoEvent.OnFailedCallback != null)
            {
                this.rewardedFailedCompletedCallback = showRewardedVideoEvent.OnFailedCallback;
            }

#if UNITY_EDITOR  
            return;
#endif
            showRewardedVideoEvent.ClearEventCallbacks();

            RollicIAP.ShowRewardedAd(category, source: source, number: number, OnRewardedAdResult: RewardedAdResultCallback);
        }

        private RollicRewardedAd.RewardedAdCategory GetAsRollicCategory(string category)
        {
            switch (category)
            {
                case RewardedAdCategories.EMPTY:
                    return RollicRewardedAd.RewardedAdCategory.Empty;
                case RewardedAdCategories.GAIN_MORE:
                    return RollicRewardedAd.RewardedAdCategory.GainMore;
                case RewardedAdCategories.REWARDED_BOOSTER:
                    return RollicRewardedAd.RewardedAdCategory.RewardedBooster;
                case RewardedAdCategories.FAIL_SAVE:
                    return RollicRewardedAd.RewardedAdCategory.FailSave;
                case RewardedAdCategories.ADS:
                    return RollicRewardedAd.RewardedAdCategory.Ads;
                case RewardedAdCategories.OFFERWALL:
                    return RollicRewardedAd.RewardedAdCategory.Offerwall;
                case RewardedAdCategories.REWARDED_CHEST:
                    return RollicRewardedAd.RewardedAdCategory.RewardedChest;
                case RewardedAdCategories.CHEST_REASON:
                    return RollicRewardedAd.RewardedAdCategory.ChestReason;
                case RewardedAdCategories.NOT_ENOUGH_COIN:
                    return RollicRewardedAd.RewardedAdCategory.NotEnoughCoin;
                case RewardedAdCategories.BACKGROUND_SOUND:
                    return RollicRewardedAd.RewardedAdCategory.BackgroundSound;
                case RewardedAdCategories.DIAS_JUMP:
                    return RollicRewardedAd.RewardedAdCategory.DiasJump;
                case RewardedAdCategories.HIGH_JUMP:
                    return RollicRewardedAd.RewardedAdCategory.HighJump;
                case RewardedAdCategories.BIRD_TRACK:
                    return RollicRewardedAd.RewardedAdCategory.BirdTrack;
                case RewardedAdCategories.CANDY_UNLOCK:
                    return RollicRewardedAd.RewardedAdCategory.CandyUnlock;
                case RewardedAdCategories.CHAPTER_UNLOCK:
                    return RollicRewardedAd.RewardedAdCategory.ChapterUnlock;
                case RewardedAdCategories.DAILY_CHALLENGE:
                    return RollicRewardedAd.RewardedAdCategory.DailyChallenge;
                case RewardedAdCategories.DAILY_CHALLENGE_LOCK:
                    return RollicRewardedAd.RewardedAdCategory.DailyChallengeLock;
                case RewardedAdCategories.DAILY_CHEST:
                    return RollicRewardedAd.RewardedAdCategory.DailyChest;
                case RewardedAdCategories.EASTER_WHEEL_EVENT:
                    return RollicRewardedAd.RewardedAdCategory.EasterWheelEvent;
                case RewardedAdCategories.FREE_OFFER_UI:
                    return RollicRewardedAd.RewardedAdCategory.FreeOfferUI;
                case RewardedAdCategories.FREE_SKIN:
                    return RollicRewardedAd.RewardedAdCategory.FreeSkin;
                case RewardedAdCategories.IN_GAME_UM:
                    return RollicRewardedAd.RewardedAdCategory.InGameUM;
                case RewardedAdCategories.INVENTORY_COIN:
                    return RollicRewardedAd.RewardedAdCategory.InventoryCoin;
                case RewardedAdCategories.INVENTORY_OPEN:
                    return RollicRewardedAd.RewardedAdCategory.InventoryOpen;
                case RewardedAdCategories.INVENTORY_UPGRADE:
                    return RollicRewardedAd.RewardedAdCategory.InventoryUpgrade;
                case RewardedAdCategories.ITEM_SPAWN:
                    return RollicRewardedAd.RewardedAdCategory.ItemSpawn;
                case RewardedAdCategories.LEVEL_PASS_BIG_REWARD:
                    return RollicRewardedAd.RewardedAdCategory.LevelPassBigReward;
                case RewardedAdCategories.LONG_WIN_RACE:
                    return RollicRewardedAd.RewardedAdCategory.LongWinRace;
                case RewardedAdCategories.MINIGAME_TIMER:
                    return RollicRewardedAd.RewardedAdCategory.MinigameTimer;
                case RewardedAdCategories.MISSION_ADDITIONAL_REWARD:
                    return RollicRewardedAd.RewardedAdCategory.MissionAdditionalReward;
                case RewardedAdCategories.MISSION_ALL_COMPLETE:
                    return RollicRewardedAd.RewardedAdCategory.MissionAllComplete;
                case RewardedAdCategories.MISSION_PANEL:
                    return RollicRewardedAd.RewardedAdCategory.MissionPanel;
                case RewardedAdCategories.NO_REFRESH_FORDWARD:
                    return RollicRewardedAd.RewardedAdCategory.NoRefreshForward;
                case RewardedAdCategories.PLAY_PROGRESS_UPGRADE:
                    return RollicRewardedAd.RewardedAdCategory.PlayProgressUpgrade;
                case RewardedAdCategories.POPUP_COIN:
                    return RollicRewardedAd.RewardedAdCategory.PopupCoin;
                case RewardedAdCategories.RESULT_REWARD:
                    return RollicRewardedAd.RewardedAdCategory.ResultReward;
                case RewardedAdCategories.REWARDED_CARDS:
                    return RollicRewardedAd.RewardedAdCategory.RewardedCards;
                case RewardedAdCategories.RISKY_WALL:
                    return RollicRewardedAd.RewardedAdCategory.RiskyWall;
                case RewardedAdCategories.SEE_PERFECT_SET:
                    return RollicRewardedAd.RewardedAdCategory.SeePerfectSet;
                case RewardedAdCategories.SKIP_CHALLENGE:
                    return RollicRewardedAd.RewardedAdCategory.SkipChallenge;
                case RewardedAdCategories.SLOW_DELIVERY:
                    return RollicRewardedAd.RewardedAdCategory.SlowDelivery;
                case RewardedAdCategories.SPECIAL_MODE:
                    return RollicRewardedAd.RewardedAdCategory.SpecialMode;
                case RewardedAdCategories.STAGE_UNLOCK:
                    return RollicRewardedAd.RewardedAdCategory.StageUnlock;
                case RewardedAdCategories.STAGE_WIN:
                    return RollicRewardedAd.RewardedAdCategory.StageWin;
                case RewardedAdCategories.STAR_CHEST:
                    return RollicRewardedAd.RewardedAdCategory.StarChest;
                case RewardedAdCategories.TREASURE_ADD_LEVEL:
                    return RollicRewardedAd.RewardedAdCategory.TreasureAddLevel;
                case RewardedAdCategories.TREASURE_INC_PROB:
                    return RollicRewardedAd.RewardedAdCategory.TreasureIncProb;
                case RewardedAdCategories.TREASURE_OPEN:
                    return RollicRewardedAd.RewardedAdCategory.TreasureOpen;
                case RewardedAdCategories.UNLOCK_PRO_TOOLS:
                    return RollicRewardedAd.RewardedAdCategory.UnlockProTools;
                case RewardedAdCategories.UNUSED:
                    return RollicRewardedAd.RewardedAdCategory.Unused;
                case RewardedAdCategories.USE_PRO_TOOL:
                    return RollicRewardedAd.RewardedAdCategory.UseProTool;
                case RewardedAdCategories.WHEEL_SPIN_BONUS:
                    return RollicRewardedAd.RewardedAdCategory.WheelSpinBonus;
                case RewardedAdCategories.WHEEL_SPIN_BRONZE:
                    return RollicRewardedAd.RewardedAdCategory.WheelSpinBronze;
                case RewardedAdCategories.WHEEL_SPIN_GOLD:
                    return RollicRewardedAd.RewardedAdCategory.WheelSpinGold;
                case RewardedAdCategories.WHEEL_SPIN_SILVER:
                    return RollicRewardedAd.RewardedAdCategory.WheelSpinSilver;
                case RewardedAdCategories.FAST_COLUMN:
                    return RollicRewardedAd.RewardedAdCategory.FastColumn;
                case RewardedAdCategories.FOREVER_HEART:
                    return RollicRewardedAd.RewardedAdCategory.ForeverHeart;
                default:
                    return RollicRewardedAd.RewardedAdCategory.ForeverHeart;
            }
        }

        private RollicRewardedAd.RewardedAdSource GetAsRollicSource(string source)
        {
            switch (source)
            {
                case RewardedAdSources.EMPTY:
                    return RollicRewardedAd.RewardedAdSource.Empty;
                case RewardedAdSources.GAME:
                    return RollicRewardedAd.RewardedAdSource.Game;
                case RewardedAdSources.GIFT:
                    return RollicRewardedAd.RewardedAdSource.Gift;
                case RewardedAdSources.INSTANT:
                    return RollicRewardedAd.RewardedAdSource.Instant;
                case RewardedAdSources.INV_BUTTON:
                    return RollicRewardedAd.RewardedAdSource.InvButton;
                case RewardedAdSources.LOBBY:
                    return RollicRewardedAd.RewardedAdSource.Lobby;
                case RewardedAdSources.INVENTORY:
                    return RollicRewardedAd.RewardedAdSource.Inventory;
                case RewardedAdSources.FAILPLAY:
                    return RollicRewardedAd.RewardedAdSource.Failplay;
                case RewardedAdSources.ALL_COLLECTED_BONUS:
                    return RollicRewardedAd.RewardedAdSource.AllCollectedBonus;
                case RewardedAdSources.ALL_DAILY_COMPLETE:
                    return RollicRewardedAd.RewardedAdSource.AllDailyComplete;
                case RewardedAdSources.BACKGROUND_MUSIC:
                    return RollicRewardedAd.RewardedAdSource.BackgroundMusic;
                case RewardedAdSources.BUTTON:
                    return RollicRewardedAd.RewardedAdSource.Button;
                case RewardedAdSources.CREATIVE_ADS:
                    return RollicRewardedAd.RewardedAdSource.CreativeAds;
                case RewardedAdSources.DAILY_REWARDS:
                    return RollicRewardedAd.RewardedAdSource.DailyRewards;
                case RewardedAdSources.EXTRA_REWARD_DAILY_REWARD:
                    return RollicRewardedAd.RewardedAdSource.ExtraRewardDailyReward;
                case RewardedAdSources.FEATURED_OFFER:
                    return RollicRewardedAd.RewardedAdSource.FeaturedOffer;
                case RewardedAdSources.GAINMORE:
                    return RollicRewardedAd.RewardedAdSource.Gainmore;
                case RewardedAdSources.GIFT_COLLECTOR:
                    return RollicRewardedAd.RewardedAdSource.GiftCollector;
                case RewardedAdSources.GIVE_UP:
                    return RollicRewardedAd.RewardedAdSource.GiveUp;
                case RewardedAdSources.HIDDEN_CHEST:
                    return RollicRewardedAd.RewardedAdSource.HiddenChest;
                case RewardedAdSources.HIGH_RISK_SCENARIOS:
                    return RollicRewardedAd.RewardedAdSource.HighRiskScenarios;
                case RewardedAdSources.HIGH_JUMP:
                    return RollicRewardedAd.RewardedAdSource.HighJump;
                case RewardedAdSources.INGAME:
                    return RollicRewardedAd.RewardedAdSource.Ingame;
                case RewardedAdSources.INVENTORY_VIEW:
                    return RollicRewardedAd.RewardedAdSource.InventoryView;
                case RewardedAdSources.LEVEL_BASE_POPUP:
                    return RollicRewardedAd.RewardedAdSource.LevelBasePopup;
                case RewardedAdSources.LOCKED_ITEM:
                    return RollicRewardedAd.RewardedAdSource.LockedItem;
                case RewardedAdSources.MAIN_PANEL_BUTTONS:
                    return RollicRewardedAd.RewardedAdSource.MainPanelButtons;
                case RewardedAdSources.MINI_GAME:
                    return RollicRewardedAd.RewardedAdSource.MiniGame;
                case RewardedAdSources.MISSION_ADDITIONAL_REWARD:
                    return RollicRewardedAd.RewardedAdSource.MissionAdditionalReward;
                case RewardedAdSources.MISSION_ALL_COMPLETE:
                    return RollicRewardedAd.RewardedAdSource.MissionAllComplete;
                case RewardedAdSources.MISSION_PANEL:
                    return RollicRewardedAd.RewardedAdSource.MissionPanel;
                case RewardedAdSources.MONETIZATION_SYSTEM:
                    return RollicRewardedAd.RewardedAdSource.MonetizationSystem;
                case RewardedAdSources.OFFER_WALL:
                    return RollicRewardedAd.RewardedAdSource.OfferWall;
                case RewardedAdSources.PLAY_STORE:
                    return RollicRewardedAd.RewardedAdSource.PlayStore;
                case RewardedAdSources.POP_UP:
                    return RollicRewardedAd.RewardedAdSource.PopUp;
                case RewardedAdSources.POP_UPS:
                    return RollicRewardedAd.RewardedAdSource.PopUps;
                case RewardedAdSources.PROP:
                    return RollicRewardedAd.RewardedAdSource.Prop;
                case RewardedAdSources.REFRESH_SHOP:
                    return RollicRewardedAd.RewardedAdSource.RefreshShop;
                case RewardedAdSources.REWARD_SHOP:
                    return RollicRewardedAd.RewardedAdSource.RewardShop;
                case RewardedAdSources.RISK_BUTTON:
                    return RollicRewardedAd.RewardedAdSource.RiskButton;
                case RewardedAdSources.RISKY_WHEEL:
                    return RollicRewardedAd.RewardedAdSource.RiskyWheel;
                case RewardedAdSources.RIVAL:
                    return RollicRewardedAd.RewardedAdSource.Rival;
                case RewardedAdSources.SAFE_BONUS:
                    return RollicRewardedAd.RewardedAdSource.SafeBonus;
                case RewardedAdSources.SCENARIOS:
                    return RollicRewardedAd.RewardedAdSource.Scenarios;
                case RewardedAdSources.SELECT:
                    return RollicRewardedAd.RewardedAdSource.Select;
                case RewardedAdSources.SEE_PERFECT_SET:
                    return RollicRewardedAd.RewardedAdSource.SeePerfectSet;
                case RewardedAdSources.SHOP:
                    return RollicRewardedAd.RewardedAdSource.Shop;
                case RewardedAdSources.SKIP_A_TASK:
                    return RollicRewardedAd.RewardedAdSource.SkipATask;
                case RewardedAdSources.SPIN:
                    return RollicRewardedAd.RewardedAdSource.Spin;
                case RewardedAdSources.SPIN_WHEEL:
                    return RollicRewardedAd.RewardedAdSource.SpinWheel;
                case RewardedAdSources.SPIN_WHEEL_NOTIFICATION:
                    return RollicRewardedAd.RewardedAdSource.SpinWheelNotification;
                case RewardedAdSources.SPIN_WHEEL_NOTIFICATION_SMALL:
                    return RollicRewardedAd.RewardedAdSource.SpinWheelNotificationSmall;
                case RewardedAdSources.STAGE_UNLOCK:
                    return RollicRewardedAd.RewardedAdSource.StageUnlock;
                case RewardedAdSources.START_A_TASK:
                    return RollicRewardedAd.RewardedAdSource.StartATask;
                case RewardedAdSources.STORE:
                    return RollicRewardedAd.RewardedAdSource.Store;
                case RewardedAdSources.SUPER_MINI_GAME:
                    return RollicRewardedAd.RewardedAdSource.SuperMiniGame;
                case RewardedAdSources.SUPER_MINI_GAME_TRACK:
                    return RollicRewardedAd.RewardedAdSource.SuperMiniGameTrack;
                case RewardedAdSources.TIMEOUT_PLAY:
                    return RollicRewardedAd.RewardedAdSource.TimeoutPlay;
                case RewardedAdSources.TRACK:
                    return RollicRewardedAd.RewardedAdSource.Track;
                case RewardedAdSources.TRACK_EXTRA_REWARD:
                    return RollicRewardedAd.RewardedAdSource.TrackExtraReward;
                case RewardedAdSources.TREASURE_LEVEL_UP:
                    return RollicRewardedAd.RewardedAdSource.TreasureLevelUp;
                case RewardedAdSources.TRIVIA:
                    return RollicRewardedAd.RewardedAdSource.Trivia;
                case RewardedAdSources.UNDO:
                    return RollicRewardedAd.RewardedAdSource.Undo;
                case RewardedAdSources.WIN_PLAY:
                    return RollicRewardedAd.RewardedAdSource.WinPlay;
                case RewardedAdSources.WIN_STREAK:
                    return RollicRewardedAd.RewardedAdSource.WinStreak;
                case RewardedAdSources.SALE_LIST:
                    return RollicRewardedAd.RewardedAdSource.SaleList;
                default:
                    return RollicRewardedAd.RewardedAdSource.SaleList;
            }
        }

        private void OnRewardedVideoReady(IsRewardedAdReadyEvent isRewardedAdReadyEvent)
        {
#if UNITY_EDITOR
            Debug.Log("Rewarded Video Available: " + editorAdIsReady );
            isRewardedAdReadyEvent.OnRewardedVideoReadyCallback(editorAdIsReady);
#else
            var readyState = MonetizationManager.HasRewardedAd(_rewardedVideoAdUnits) || MonetizationManager.HasRewardedAd(_rewardedRichMediaAdUnits);
            Debug.Log("Rewarded Video Available: " + readyState);
            isRewardedAdReadyEvent.OnRewardedVideoReadyCallback(readyState);
#endif
            
        }

        private void ShowAdIsNotReadyToastMessage()
        {
            if (WindowSystem.Instance.Get<ToastMessageWindow>() != null)
            {
                WindowSystem.Instance.Get<ToastMessageWindow>().ShowPanel(Loc.Get(RewardedAdCategories.GENERAL_AD_NOT_READY));
            }
        }

        private void RewardedAdResultCallback(RennoNia.Advertisements.RLRewardedAdResult rLRewardedAdResult)
        {
            switch (rLRewardedAdResult)
            {
                case RLRewardedAdResult.Shown:
                    rewardedCompletedCallback = null;
                    rewardedSkippedCallback = null;
                    rewardedFailedCompletedCallback = null;
                    break;

                case RLRewardedAdResult.Skipped:
                case RLRewardedAdResult.NotLoaded:
                case RLRewardedAdResult.Failed:
                    rewardedFailedCompletedCallback?.Invoke();
                    rewardedSkippedCallback?.Invoke();
                    rewardedCompletedCallback = null;
                    rewardedFailedCompletedCallback = null;
                    rewardedSkippedCallback = null;
                    TrackingLog(AnalyticsTracks.REW_FAILED);

                    break;

                case RLRewardedAdResult.Finished:
                    rewardedCompletedCallback?.Invoke();
                    rewardedCompletedCallback = null;
                    rewardedFailedCompletedCallback = null;
                    rewardedSkippedCallback = null;
                    TrackingLog(AnalyticsTracks.REW_END);

                    break;
            }
        }
        
        private void OnShowInterstitial(ShowInterstitialAdEvent showInterstitialAdEvent)
        {
#if UNITY_EDITOR
            Debug.Log("Interstitial Show: " + editorAdIsReady);

            if (editorAdIsReady)
            {
                MonetizationEvents.onInterstitialShown?.Invoke("test");
            }

            return;
#else
            RollicInterstitialAd.InterstitialAdSource source = default;

            if (string.IsNullOrEmpty(showInterstitialAdEvent.Source) == false)
            {
                source = GetInterstitialAdSource(showInterstitialAdEvent.Source);
            }

            // Shown from the start level on (the first level is 1), and only once the frequency in
            // seconds has passed since the last one.
            if (levelSystem.CumulativeLevelNumber + 1 < interstitialStartLevel
                || Time.time - lastTimeInterstitialShown < interstitialFrequency) return;
            
            MonetizationManager.ShowInterstitialAd(source);

#endif
        }

        private RollicInterstitialAd.InterstitialAdSource GetInterstitialAdSource(string source)
        {
            switch (source)
            {
                case nameof(RollicInterstitialAd.InterstitialAdSource.BoosterNoAds):
                    return RollicInterstitialAd.InterstitialAdSource.BoosterNoAds;
                case nameof(RollicInterstitialAd.InterstitialAdSource.CandyHatch):
                    return RollicInterstitialAd.InterstitialAdSource.CandyHatch;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Home):
                    return RollicInterstitialAd.InterstitialAdSource.Home;
                case nameof(RollicInterstitialAd.InterstitialAdSource.ExtraReward):
                    return RollicInterstitialAd.InterstitialAdSource.ExtraReward;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Gift):
                    return RollicInterstitialAd.InterstitialAdSource.Gift;
                case nameof(RollicInterstitialAd.InterstitialAdSource.GiveUp):
                    return RollicInterstitialAd.InterstitialAdSource.GiveUp;
                case nameof(RollicInterstitialAd.InterstitialAdSource.HighJump):
                    return RollicInterstitialAd.InterstitialAdSource.HighJump;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Inventory):
                    return RollicInterstitialAd.InterstitialAdSource.Inventory;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Loading):
                    return RollicInterstitialAd.InterstitialAdSource.Loading;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Lobby):
                    return RollicInterstitialAd.InterstitialAdSource.Lobby;
                case nameof(RollicInterstitialAd.InterstitialAdSource.MissionPanel):
                    return RollicInterstitialAd.InterstitialAdSource.MissionPanel;
                case nameof(RollicInterstitialAd.InterstitialAdSource.RewardedPopup):
                    return RollicInterstitialAd.InterstitialAdSource.RewardedPopup;
                case nameof(RollicInterstitialAd.InterstitialAdSource.SlotMachine):
                    return RollicInterstitialAd.InterstitialAdSource.SlotMachine;
                case nameof(RollicInterstitialAd.InterstitialAdSource.SlowDelivery):
                    return RollicInterstitialAd.InterstitialAdSource.SlowDelivery;
                case nameof(RollicInterstitialAd.InterstitialAdSource.SpinnerLoss):
                    return RollicInterstitialAd.InterstitialAdSource.SpinnerLoss;
                case nameof(RollicInterstitialAd.InterstitialAdSource.StageUnlock):
                    return RollicInterstitialAd.InterstitialAdSource.StageUnlock;
                case nameof(RollicInterstitialAd.InterstitialAdSource.StoreConfirm):
                    return RollicInterstitialAd.InterstitialAdSource.StoreConfirm;
                case nameof(RollicInterstitialAd.InterstitialAdSource.Teleport):
                    return RollicInterstitialAd.InterstitialAdSource.Teleport;
                case nameof(RollicInterstitialAd.InterstitialAdSource.TreasurePopup):
                    return RollicInterstitialAd.InterstitialAdSource.TreasurePopup;
                case nameof(RollicInterstitialAd.InterstitialAdSource.WaterStream):
                    return RollicInterstitialAd.InterstitialAdSource.WaterStream;
                case nameof(RollicInterstitialAd.InterstitialAdSource.WheelSpin):
                    return RollicInterstitialAd.InterstitialAdSource.WheelSpin;               
                default:
                    return RollicInterstitialAd.InterstitialAdSource.WheelSpin;
            }
        }

        private void TrackingLog(string track)
        {
            GameAnalytics.NewDesignEvent(track);
            FirebaseAnalytics.LogEvent(track);
        }

        #endregion
        #endregion
    }
    public class IsRewardedAdReadyEvent : CustomEvent
    {
        public Action<bool> OnRewardedVideoReadyCallback { get; private set; }

        public static IsRewardedAdReadyEvent Create(Action<bool> onRewardedVideoReadyCallback)
        {
            IsRewardedAdReadyEvent newEvent = Get<IsRewardedAdReadyEvent>();
            newEvent.OnRewardedVideoReadyCallback = onRewardedVideoReadyCallback;
            return newEvent;
        }
    }
    public class ShowInterstitialAdEvent : CustomEvent
    {
        public string Source { get; private set; }

        public static ShowInterstitialAdEvent Create(string source)
        {
            ShowInterstitialAdEvent newEvent = Get<ShowInterstitialAdEvent>();
            newEvent.Source = source;
            return newEvent;
        }
    }
}
