using Firebase.Analytics;
using LanroTra.Constants;
using LanroTra.OrderLinker.Analytics;
using LanroTra.OrderLinker.Analytics.Events;
using LanroTra.OrderLinker.Grids.Events;
using LanroTra.OrderLinker.LevelEnd.Events;
using LanroTra.OrderLinker.Orders;
using LanroTra.OrderLinker.Upgrade;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Currency.Events;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.UI.Windows.LevelUp;
using UnityEngine;

namespace LanroTra.OrderLinker.LevelEnd
{
    /// <summary>
    /// Decides when the stage can be finished and moves to the next stage. Initialize must run
    /// before any event arrives, because the handlers read the lazy system references.
    /// </summary>
    public class LevelEndController
    {
        private LevelData _levelData;
        /// <summary>
        /// Resolved lazily on first use and cleared in DeInitialize, so the next access after
        /// re-initializing fetches the current instance again.
        /// </summary>
        private UpgradeSystem UpgradeSystem => _upgradeSystem ?? (_upgradeSystem = UpgradeSystem.Instance);
        private UpgradeSystem _upgradeSystem;
        private OrderSystem OrderSystem => _orderSystem ?? (_orderSystem = OrderSystem.Instance);
        private OrderSystem _orderSystem;


        /// <summary>
        /// These flags hold the results of the latest check. They are recomputed on every check,
        /// even after the stage is ready.
        /// </summary>
        private bool _isLastGridLevelReached;
        private bool _isObjectsFullyUpgraded;

        private bool _isCurrencyEnough;
        /// <summary>
        /// This latch is set once all three conditions hold. OnStageEndClicked clears it, so the
        /// ready event and its analytics go out once per stage.
        /// </summary>
        private bool _isReadyForStageComplete;

        public void Initialize()
        {
            // Every subscription here is removed in DeInitialize. Any handler added here needs a
            // matching removal there, or it outlives the controller.
            EventManager.RegisterHandler<CumulativeLevelChangeEvent>(OnCumulativeLevelChanged);
            EventManager.RegisterHandler<ObjectUpgradedEvent>(OnObjectUpgraded);
            EventManager.RegisterHandler<StageEndClickedEvent>(OnStageEndClicked);
            EventManager.RegisterHandler<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.RegisterHandler<GridSizeInitializedEvent>(OnGridSizeInitialized);
            EventManager.RegisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);

            EventManager.RegisterHandler<CurrencyUpdatedEvent>(OnCurrencyUpdated);

            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        public void DeInitialize()
        {
            EventManager.UnregisterHandler<CumulativeLevelChangeEvent>(OnCumulativeLevelChanged);
            EventManager.UnregisterHandler<ObjectUpgradedEvent>(OnObjectUpgraded);

            EventManager.UnregisterHandler<StageEndClickedEvent>(OnStageEndClicked);
            EventManager.UnregisterHandler<ExperienceIncreasedEvent>(OnExperienceIncreased);
            EventManager.UnregisterHandler<GridSizeInitializedEvent>(OnGridSizeInitialized);
            EventManager.UnregisterHandler<GridSizeUpdatedEvent>(OnGridSizeUpdated);

            EventManager.UnregisterHandler<CurrencyUpdatedEvent>(OnCurrencyUpdated);

            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);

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
            SendCumulativeLevelCompletedAnalyticsEvent(data.CumulativeLevel - 1);
            SendCumulativeLevelStartedAnalyticsEvent(data.CumulativeLevel);
        }

        /// <summary>
        /// The steps run in order: count the completion, advance the level index, then reset the
        /// gacha bonus. The scene load comes last because it tears down the current scene.
        /// </summary>
        private void OnStageEndClicked(StageEndClickedEvent data)
        {



            LevelSystem.Instance.AddCumulativeLevelComplete();
            
            // Don't send analytics events for the stage completions as
            // stage numbers are gone. Event is missing levelID.
            
            LevelSystem.Instance.IncreaseLevel();

            // Reset used gacha bonus until reaching next gacha round
            if (RuntimeDataContainer.IsProgressNotSavedBefore)
            {
                // This only happens when no progress has been saved yet.
                RuntimeDataContainer.SetCumulativeLevelOfGachaUsedBonus(0);
            }

            // The next stage starts not ready.
            _isReadyForStageComplete = false;
            PlayerPrefs.SetInt(GalnonoConstants.PLAYER_PREFS_REACHED_LEVEL_UP_CONDITIONS, 0);

            /*------------------------------------------*
            * this is a must do thing for scene change *
            * -----------------------------------------*/
            // Must be called last each time
            LevelSystem.Instance.ConfigureAndLoadLevel();
            /*------------------------------------------*/
        }

        /// <summary>
        /// The data check only logs an error. Finalizing still runs when the data is absent, so the
        /// event is still sent.
        /// </summary>
        private void SendCumulativeLevelCompletedAnalyticsEvent(int cumulativeLevel)
        {
            AnalyticsEvent.Create($"CumulativeLevelCompleted_{cumulativeLevel}", EventParams.Create()).SendPublisherEvent();
            
            if (!RuntimeDataContainer.IsCumulativeLevelDataExists(cumulativeLevel))
            {
                Debug.LogError($"Cumulative level data cannot be found! CumulativeLevel:{cumulativeLevel}");
            }

            RuntimeDataContainer.FinalizeRuntimeDataOfCumulativeLevelDataAndSendAnalyticsEvent(cumulativeLevel);
        }

        private void SendCumulativeLevelStartedAnalyticsEvent(int cumulativeLevel)
        {
            AnalyticsEvent.Create($"CumulativeLevelStarted_{cumulativeLevel}", EventParams.Create()).SendPublisherEvent();
        }
        
        
        /// <summary>
        /// Reports the stage just completed by its level number.
        /// </summary>
        private void SendStageCompletedAnalyticsEvent()
        {
            int currentLevel = LevelSystem.Instance.CurrentLevelNumber;
            
            AnalyticsEvent.Create($"stage_completed_v2_{currentLevel}", EventParams.Create()).SendPublisherEvent();
            
            // As with cumulative levels, missing data is logged but finalizing still proceeds.
            if (!RuntimeDataContainer.IsLevelDataExists(currentLevel))
            {
                Debug.LogError($"Level Data cannot be found! CurrentLevel:{currentLevel}");
            }

            RuntimeDataContainer.FinalizeRuntimeDataOfLevelDataAndSendAnalyticsEvent(currentLevel);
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
            _isLastGridLevelReached = OrderSystem.IsLastGridLevelReached;
            _isObjectsFullyUpgraded = UpgradeSystem.IsAllItemsFullyUpgraded();
            _isCurrencyEnough = CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency >= LevelSystem.Instance.GetNextLevelData()?.RequiredCurrency;

            if (_isReadyForStageComplete)
                return;

            // The stage is ready only when the grid is at its last index, every object is fully
            // upgraded, and there are enough coins for the next stage. For example, a maxed grid and
            // upgrades with too few coins still leaves the stage not ready.
            if (_isLastGridLevelReached && _isObjectsFullyUpgraded && _isCurrencyEnough)
            {
                _isReadyForStageComplete = true;
                PlayerPrefs.SetInt(GalnonoConstants.PLAYER_PREFS_REACHED_LEVEL_UP_CONDITIONS, 1);
                EventManager.Send(LevelEndConditionsUpdatedEvent.Create(
                    _isCurrencyEnough,
                    _isLastGridLevelReached,
                    _isObjectsFullyUpgraded,
                    _isReadyForStageComplete));
                SendStageCompleteReadyAnalyticsEvent();
            }
            else
            {
                // This branch emits the same event with readiness false, so the UI can show which
                // conditions are still outstanding.
                EventManager.Send(LevelEndConditionsUpdatedEvent.Create(
                    _isCurrencyEnough,
                    _isLastGridLevelReached,
                    _isObjectsFullyUpgraded,
                    _isReadyForStageComplete));
            }
        }
        
        /// <summary>
        /// Reports the level at which all end conditions were first met.
        /// </summary>
        private void SendStageCompleteReadyAnalyticsEvent()
        {
            int currentLevel = LevelSystem.Instance.CurrentLevelNumber;
            
            AnalyticsEvent.Create($"stage_complete_level_reached_{currentLevel}", EventParams.Create()).SendPublisherEvent();
        }
    }
}
