using Firebase.Analytics;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.OrderLinker.LevelEnd.Events;
using LanroTra.OrderLinker.Orders;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Roulette.Tickets;
using LanroTra.RuntimeSceneLoading;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Custom;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.RemoteConfig.CustomConfigParsers;
using LanroTra.Systems.RemoteConfig.CustomConfigParsers.LevelSpecificConfigs;
using LanroTra.UI.Systems.PopupSystem;
using LanroTra.UI.Systems.PopupSystem.Windows.LevelUp;
using LanroTra.UI.Windows.LevelComplete;
using LanroTra.UI.Windows.LevelUp;
using LanroTra.Systems.Cheats;
using LanroTra.Gacha;
using LanroTra.Systems.Analytics;
using UnityEngine;

namespace LanroTra.OrderLinker.LevelEnd
{
    /// <summary>
    /// Decides when the stage can be finished and moves to the next stage. Initialize must run
    /// before any event arrives, because the handlers read _levelData and the lazy system
    /// references.
    /// </summary>
    public class LevelEndController
    {
        private LevelData _levelData;
        /// <summary>
        /// Resolved lazily on first use and cleared in DeInitialize, so the next access after
        /// re-initializing fetches the current instance again.
        /// </summary>
        private UpgradeSystem UpgradeSystem => _upgradeSystem ?? (_upgradeSystem = ReferenceProvider.UpgradeSystem);
        private UpgradeSystem _upgradeSystem;
        private OrderSystem OrderSystem => _orderSystem ?? (_orderSystem = ReferenceProvider.OrderSystem);
        private OrderSystem _orderSystem;


        /// <summary>
        /// These flags hold the results of the latest check. They are recomputed on every check,
        /// even after the stage is ready.
        /// </summary>
        private bool _isLastGridLevelReached;
        private bool _isObjectsFullyUpgraded;

        private bool _isCurrencyEnough;
        /// <summary>
        /// This latch is set once all three conditions hold. Nothing in this class clears it, so
        /// the ready event and its analytics go out once per controller lifetime.
        /// </summary>
        private bool _isReadyForStageComplete;

        public void Initialize()
        {
            // Every subscription here is removed in DeInitialize. Any handler added here needs a
            // matching removal there, or it outlives the controller.
            OrderSystem.OnCumulativeLevelChangeEvent += OnCumulativeLevelChanged;
            UpgradeSystem.OnObjectUpgraded += OnObjectUpgraded;
            EventManager.Register<StageEndClickedEvent>(OnStageEndClicked);
            EventManager.Register<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.Register<GridSizeInitializedEvent>(OnGridSizeInitialized);

            EventManager.Register<CurrencyUpdatedEvent>(OnCurrencyUpdated);

            EventManager.Register<LevelLoadedEvent>(OnLevelLoaded);
        }

        public void DeInitialize()
        {
            OrderSystem.OnCumulativeLevelChangeEvent -= OnCumulativeLevelChanged;
            UpgradeSystem.OnObjectUpgraded -= OnObjectUpgraded;

            EventManager.Unregister<StageEndClickedEvent>(OnStageEndClicked);
            EventManager.Unregister<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.Unregister<GridSizeInitializedEvent>(OnGridSizeInitialized);

            EventManager.Unregister<CurrencyUpdatedEvent>(OnCurrencyUpdated);

            EventManager.Unregister<LevelLoadedEvent>(OnLevelLoaded);

            // Clearing the cached systems makes the lazy getters resolve fresh instances after a
            // scene reload, instead of keeping references from the old scene.
            _upgradeSystem = null;
            _orderSystem = null;
            _levelData = null;
        }

        #region Event Listeners
        /// <summary>
        /// The completion event for the old value is sent before the start event for the new one,
        /// so the two analytics events arrive in that order.
        /// </summary>
        private void OnCumulativeLevelChanged(CumulativeLevelChangeEvent data)
        {
            SendCumulativeLevelCompletedAnalyticsEvent(data.oldValue);
            SendCumulativeLevelStartedAnalyticsEvent(data.newValue);
        }

        /// <summary>
        /// The steps run in order: count the completion, advance the level index, then reset the
        /// gacha bonus. The scene load comes last because it tears down the current scene.
        /// </summary>
        private void OnStageEndClicked(StageEndClickedEvent data)
        {



            ReferenceProvider.CumulativeManager.AddCumulativeLevelComplete();
            
            // Don't send analytics events for the stage completions as
            // stage numbers are gone. Event is missing levelID.
            
            _levelData.SetActiveLevelToNextIndex();

            // Reset used gacha bonus until reaching next gacha round
            if (ReferenceProvider.RuntimeDataContainer.IsProgressNotSavedBefore)
            {
                // This only happens when no progress has been saved yet.
                ReferenceProvider.RuntimeDataContainer.SetCumulativeLevelOfGachaUsedBonus(0);
            }

            /*------------------------------------------*
            * this is a must do thing for scene change *
            * -----------------------------------------*/
            // Must be called last each time
            LoadingSceneController.LoadGameScene();
            /*------------------------------------------*/
        }

        /// <summary>
        /// The data check only logs an error. Finalizing still runs when the data is absent, so the
        /// event is still sent.
        /// </summary>
        private void SendCumulativeLevelCompletedAnalyticsEvent(int cumulativeLevel)
        {
            AnalyticsManager.SendEvent($"CumulativeLevelCompleted_{cumulativeLevel}");
            
            if (!ReferenceProvider.RuntimeDataContainer.IsCumulativeLevelDataExists(cumulativeLevel))
            {
                DebugLogger.LogError($"Cumulative level data cannot be found! CumulativeLevel:{cumulativeLevel}");
            }

            ReferenceProvider.RuntimeDataContainer.FinalizeRuntimeDataOfCumulativeLevelDataAndSendAnalyticsEvent(cumulativeLevel);
        }

        private void SendCumulativeLevelStartedAnalyticsEvent(int cumulativeLevel)
        {
            AnalyticsManager.SendEvent($"CumulativeLevelStarted_{cumulativeLevel}");
        }
        
        
        /// <summary>
        /// Returns without sending anything when the level number cannot be resolved.
        /// </summary>
        private void SendStageCompletedAnalyticsEvent()
        {
            if (!_levelData.TryGetCurrentLevelNumber(out int currentLevel))
            {
                DebugLogger.LogError("LevelEndController", "Level number cannot be found!");
                return;
            }
            
            AnalyticsManager.SendEvent($"stage_completed_v2_{currentLevel}");
            
            // As with cumulative levels, missing data is logged but finalizing still proceeds.
            if (!ReferenceProvider.RuntimeDataContainer.IsLevelDataExists(currentLevel))
            {
                DebugLogger.LogError($"Level Data cannot be found! CurrentLevel:{currentLevel}");
            }

            ReferenceProvider.RuntimeDataContainer.FinalizeRuntimeDataOfLevelDataAndSendAnalyticsEvent(currentLevel);
        }
        
        /// <summary>
        /// Every listener funnels into the same check, so it must be cheap and safe to repeat many
        /// times.
        /// </summary>
        private void OnExperienceIncreased(ExperienceIncreasedEvent data)
        {
            CheckForLevelEndConditions();
        }

        private void OnGridSizeInitialized(GridSizeInitializedEvent data)
        {
            CheckForLevelEndConditions();
        }

        private void OnCurrencyUpdated(CurrencyUpdatedEvent data)
        {
            CheckForLevelEndConditions();

        }

        private void OnLevelLoaded(LevelLoadedEvent data)
        {
            CheckForLevelEndConditions();

        }

        private void OnGridSizeUpdated(GridSizeUpdatedEvent data)
        {
            CheckForLevelEndConditions();

        }

        private void OnObjectUpgraded(ObjectUpgradedEvent data)
        {
            CheckForLevelEndConditions();
        }


        #endregion

        /// <summary>
        /// The three states are re-read on every call. Once the latch is set, the method returns
        /// before emitting anything, so listeners stop receiving updates.
        /// </summary>
        private void CheckForLevelEndConditions()
        {
            _isLastGridLevelReached = _levelData.IsLastGridIndex();
            _isObjectsFullyUpgraded = UpgradeSystem.IsAllObjectsFullyUpgraded();
            _isCurrencyEnough = ReferenceProvider.CurrencyManager.CheckIfCurrencyAmountEnough(CurrencyTypes.Blue);

            if (_isReadyForStageComplete)
                return;

            // The stage is ready only when the grid is at its last index, every object is fully
            // upgraded, and there is enough Blue currency. For example, a maxed grid and upgrades
            // with too little Blue still leaves the stage not ready.
            if (_isLastGridLevelReached && _isObjectsFullyUpgraded && _isCurrencyEnough)
            {
                _isReadyForStageComplete = true;
                // The condition flags are passed negated, as "not met" values. In this branch all
                // three are therefore false and readiness is true.
                EventManager.EmitEvent(LevelEndConditionsUpdatedEvent.Create(
                    !_isCurrencyEnough,
                    !_isLastGridLevelReached,
                    !_isObjectsFullyUpgraded,
                    _isReadyForStageComplete));
                SendStageCompleteReadyAnalyticsEvent();
            }
            else
            {
                // This branch emits the same event with readiness false, so the UI can show which
                // conditions are still outstanding.
                EventManager.EmitEvent(LevelEndConditionsUpdatedEvent.Create(
                    !_isCurrencyEnough,
                    !_isLastGridLevelReached,
                    !_isObjectsFullyUpgraded,
                    _isReadyForStageComplete));
            }
        }
        
        /// <summary>
        /// Reports the level at which all end conditions were first met. It is skipped with an
        /// error log when no level number is available.
        /// </summary>
        private void SendStageCompleteReadyAnalyticsEvent()
        {
            if (!_levelData.TryGetCurrentLevelNumber(out int currentLevel))
            {
                DebugLogger.LogError("LevelEndController-SendStageCompleteReadyAnalyticsEvent", "Level number cannot be found!");
                return;
            }
            
            AnalyticsManager.SendEvent($"stage_complete_level_reached_{currentLevel}");
        }
    }
}
