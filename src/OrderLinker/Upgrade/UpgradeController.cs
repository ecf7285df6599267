/*
 * Connects the upgrade window's events to the upgrade and order systems. The constructor
 * subscribes three event handlers and Dispose removes them, so an instance keeps reacting until it
 * is disposed. After a win on a level with grid objects it opens the upgrade window. When the
 * window reports its entry views, they are stored and refreshed from save data and collected
 * counts. An upgrade click runs TryUpgrade; on success it raises order requirements, stores effect
 * values in PlayerPrefs, refreshes the matching views, writes saves and plays feedback.
 */
using LanroTra.OrderLinker.Orders;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.UI.Windows.Upgrade;
using LanroTra.Systems;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.AudioSystems.SoundSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Vibration;
using LanroTra.Systems.Windows;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.AudioSystems.MusicSystem;
using Firebase.Analytics;
using LanroTra.Systems.Save;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Parameter = Firebase.Analytics.Parameter;

namespace LanroTra.OrderLinker.Upgrade
{
    public class UpgradeController : IDisposable
    {
        /// <summary>
        /// Entry views from the latest UpgradeViewsCreatedEvent. The list is empty until that event
        /// arrives, so refreshes and click updates touch no views before then; each event replaces
        /// the list rather than merging into it.
        /// </summary>
        private List<UpgradeItemEntryView> _views = new List<UpgradeItemEntryView>();
        /// <summary>
        /// Resolves UpgradeSystem from Galnono on first access and caches it; a null result is
        /// looked up again on the next access.
        /// </summary>
        private UpgradeSystem UpgradeSystem
        {
            get
            {
                if (_upgradeSystem == null)
                    _upgradeSystem = Galnono.GetSystem<UpgradeSystem>();
                return _upgradeSystem;
            }
        }
        private UpgradeSystem _upgradeSystem;
        
        /// <summary>
        /// Lazily resolved and cached the same way as UpgradeSystem.
        /// </summary>
        private OrderSystem OrderSystem
        {
            get
            {
                if (_orderSystem == null)
                    _orderSystem = Galnono.GetSystem<OrderSystem>();
                return _orderSystem;
            }
        }
        private OrderSystem _orderSystem;

        /// <summary>
        /// Subscribing in the constructor means the handlers are live as soon as the instance
        /// exists.
        /// </summary>
        public UpgradeController()
        {
            RegisterEvents();
        }

        public void Dispose()
        {
            UnregisterEvents();
        }
        
        private void RegisterEvents()
        {
            EventManager.RegisterHandler<ObjectUpgradeButtonClickedEvent>(OnUpgradeButtonClicked);
            EventManager.RegisterHandler<GameWonEvent>(OnGameWon);
            
            EventManager.RegisterHandler<UpgradeViewsCreatedEvent>(OnUpgradeViewsCreated);
        }
        
        private void UnregisterEvents()
        {
            EventManager.UnregisterHandler<ObjectUpgradeButtonClickedEvent>(OnUpgradeButtonClicked);
            EventManager.UnregisterHandler<UpgradeViewsCreatedEvent>(OnUpgradeViewsCreated);
            EventManager.UnregisterHandler<GameWonEvent>(OnGameWon);
        }

        private void OnUpgradeWindowPreAppear()
        {
            UpdateViews();
        }

        /// <summary>
        /// The upgrade window appears after a win only if the level has object data with at least
        /// one object. A null GridObjectsData skips it.
        /// </summary>
        private void OnGameWon(GameWonEvent data)
        {
            if (((Galnono.GetSystem<LevelSystem>().CurrentLevel as LevelData)
                                 .GridObjectsData != null &&
                (Galnono.GetSystem<LevelSystem>().CurrentLevel as LevelData).GridObjectsData.Objects.Count > 0))
                WindowSystem.Instance.Show<UpgradeWindow>(duration: 0.4f);
        }

        private void OnUpgradeViewsCreated(UpgradeViewsCreatedEvent data)
        {
            // The event's list object itself is kept, so views added to it later are also
            // refreshed here.
            _views = data.Views;
            OnUpgradeWindowPreAppear();
        }

        private void UpdateViews()
        {
            foreach (var view in _views)
            {
                UpdateView(view);
            }
        }

        private void UpdateView(UpgradeItemEntryView view)
        {
            var upgradeSaveData = UpgradeSystem.UpgradeSaveData;
            var upgradeItem = view.ObjectData;
            // The collected count for the object's grid type is what the view shows as its current
            // amount.
            var currentAmount = OrderSystem.GetCollectedObjectCount(upgradeItem.GridObjectType);

            // The view's object id must exist in the save data; the lookup returns null otherwise,
            // and the UpgradeLevel read below depends on a found entry.
            var saveEntry = upgradeSaveData.GetObjectSaveDataWithId(upgradeItem.Id);
            var further = UpgradeSystem.IsObjectFurtherUpgradable(upgradeItem.Id);
            // Arguments in order: upgradable at all, further upgradable, affordable, a fixed
            // false, current upgrade level and collected count. Affordability is checked only when
            // the object is further upgradable, because && skips the call otherwise.
            view.UpdateView(UpgradeSystem.IsObjectUpgradable(upgradeItem.Id), further, further && UpgradeSystem.IsObjectAffordable(upgradeItem, saveEntry), false, saveEntry.UpgradeLevel, currentAmount);
        }

        private void OnUpgradeButtonClicked(ObjectUpgradeButtonClickedEvent data)
        {
            var upgradeItem = data.View.ObjectData;
            var upgradeSaveData = UpgradeSystem.UpgradeSaveData;
            var objectSaveData = upgradeSaveData.GetObjectSaveDataWithId(upgradeItem.Id);
            // The addition amount is read before TryUpgrade, so it belongs to the level the object
            // has before this upgrade.
            var currentAdditionAmount = upgradeItem.GetCurrentUpgradeData(objectSaveData.UpgradeLevel).additionAmount;
            var currentAmount = OrderSystem.GetCollectedObjectCount(upgradeItem.GridObjectType);
            // For example, 12 collected plus an addition of 5 gives 17, which is stored only after
            // a successful upgrade.
            var requiredAmount = currentAmount + currentAdditionAmount;
            
            // A failed TryUpgrade returns before anything is logged, changed, saved or played.
            if (!UpgradeSystem.TryUpgrade(upgradeItem.Id)) return;
            SendObjectUpgradedAnalyticsEvent(objectSaveData);

            // With an addition of zero or less, order requirements and the stored required amount
            // stay as they are.
            if (currentAdditionAmount > 0)
            {
                OrderSystem.IncreaseOrderRequirement(upgradeItem.Id, currentAdditionAmount);
                // PlayerPrefs keys are the object id followed by a suffix, such as id plus
                // ":RequiredAmount".
                PlayerPrefs.SetInt(upgradeItem.Id + ":RequiredAmount", requiredAmount);
            }

            // Only views showing the upgraded id are refreshed; the other views keep their current
            // state.
            foreach (var view in _views.Where(view => view.ObjectData.Id == upgradeItem.Id))
                UpdateView(view);

            if(upgradeItem.effects.Count > 0)
                foreach (var effect in upgradeItem.effects)
                {
                    // Each effect raises its own event before its value is written to PlayerPrefs.
                    effect.SendEvent();

                    // Each of the three matched effect types writes one value under the object's
                    // id; effects of any other type only send their event.
                    switch (effect)
                    {
                        case ObjectMovingSpeedEffect:
                            PlayerPrefs.SetFloat(upgradeItem.Id + ":MovingSpeed", (effect as ObjectMovingSpeedEffect)?.MovingSpeed ?? 0);
                            break;
                        
                        case ObjectDelayEffect:
                            PlayerPrefs.SetFloat(upgradeItem.Id + ":MovingWaitDuration", (effect as ObjectDelayEffect)?.Delay ?? 0);
                            break;
                        
                        case ObjectCapacityEffect:
                            PlayerPrefs.SetInt(upgradeItem.Id + ":TrainCapacity", (effect as ObjectCapacityEffect)?.Capacity ?? 0);
                            break;
                    }
                }

            // Both saves run after all PlayerPrefs writes for this upgrade, with the save system
            // written first.
            Galnono.GetSystem<SaveSystem>().Write();
            UpgradeSystem.SaveUpgradeData();

            {
                // Success feedback: a vibration, a currency sound, and fixed volumes set on the
                // music and sound sources.
                VibrationSystem.Instance.TriggerSuccess();

                SoundSystem.Instance.PlayUI(soundType: SoundType.CurrencyUpdate);
                MusicSystem.Instance.AudioSource.volume = 2.6f;
                SoundSystem.Instance.AudioSource.volume = 0.6f;
                
            }
        }

        /// <summary>
        /// Logs "object_upgraded" with the current level number and a "name:id:level_N" string; for
        /// example, name Box, id b1 and upgrade level 2 give "Box:b1:level_2".
        /// </summary>
        void SendObjectUpgradedAnalyticsEvent(ObjectSaveData objectSaveData)
        {
            FirebaseAnalytics.LogEvent("object_upgraded",
                                       new Parameter("level_number",
                                                     Galnono.GetSystem<LevelSystem>()
                                                                     .CurrentLevelNumber.ToString()),
                                       new Parameter("upgraded_object",
                                                     objectSaveData.Name + ":" +
                                                     objectSaveData.Id + ":" + "level_" +
                                                     objectSaveData.UpgradeLevel.ToString()));
        }
    }
}
