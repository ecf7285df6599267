using LanroTra.OrderLinker.Orders;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.UI.Windows.Upgrade;
using LanroTra.Core.Systems.Container;
using LanroTra.Core.Systems.EventBus;
using LanroTra.Systems.AudioSystem;
using LanroTra.Systems.GameStates.Events;
using LanroTra.Systems.Haptics;
using LanroTra.Systems.HapticPulse;
using LanroTra.Systems.Levels;
using LanroTra.Systems.PopUp;
using LanroTra.Systems.SoundSystem;
using Firebase.Analytics;
using Screens.Main;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Parameter = Firebase.Analytics.Parameter;

namespace LanroTra.OrderLinker.Upgrade
{
    /// <summary>
    /// Applies object upgrades. It raises the saved level, increases the order target, stores
    /// effect values and refreshes matching views.
    /// </summary>
    public class UpgradeController : IDisposable
    {
        private List<UpgradeItemEntryView> _views = new List<UpgradeItemEntryView>();
        private UpgradeSystem UpgradeSystem
        {
            get
            {
                if (_upgradeSystem == null)
                    _upgradeSystem = SystemsContainer.main.GetSystem<UpgradeSystem>();
                return _upgradeSystem;
            }
        }
        private UpgradeSystem _upgradeSystem;
        
        private OrderSystem OrderSystem
        {
            get
            {
                if (_orderSystem == null)
                    _orderSystem = SystemsContainer.main.GetSystem<OrderSystem>();
                return _orderSystem;
            }
        }
        private OrderSystem _orderSystem;

        /// <summary>
        /// Removes the bus listeners, so handlers no longer run on a discarded controller.
        /// </summary>
        public void Dispose()
        {
            UnregisterEvents();
        }
        
        private void RegisterEvents()
        {
            EventBus.Instance.AddListener<ObjectUpgradeButtonClickedEvent>(OnUpgradeButtonClicked);
            EventBus.Instance.AddListener<GameWonEvent>(OnGameWon);
            
            EventBus.Instance.AddListener<UpgradeViewsCreatedEvent>(OnUpgradeViewsCreated);
        }
        
        private void UnregisterEvents()
        {
            EventBus.Instance.RemoveListener<ObjectUpgradeButtonClickedEvent>(OnUpgradeButtonClicked);
            EventBus.Instance.RemoveListener<UpgradeViewsCreatedEvent>(OnUpgradeViewsCreated);
            EventBus.Instance.RemoveListener<GameWonEvent>(OnGameWon);
        }

        private void OnUpgradeWindowPreAppear()
        {
            UpdateViews();
        }

        /// <summary>
        /// The upgrade pop-up appears after a win only if the level has order data with at least
        /// one upgrade. A null orderData skips it.
        /// </summary>
        private void OnGameWon(GameWonEvent data)
        {
            if ((SystemsContainer.main.GetSystem<LevelSystem>().currentLevel
                                 .orderData != null &&
                SystemsContainer.main.GetSystem<LevelSystem>().currentLevel.orderData.upgrades.Count > 0))
                SystemsContainer.main.GetSystem<PopUpPresentationSystem>()
                                .ShowPopUp("UpgradePopUp");
        }

        private void OnUpgradeViewsCreated(UpgradeViewsCreatedEvent data)
        {
            // The view list is replaced as a whole, then every view is refreshed from saved data.
            _views = data.UpgradeItemEntryViews;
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
            var upgradeSaveData = DataSaver.upgradeSaveData;
            var upgradeItem = view.UpgradeItem;
            var currentAmount = OrderSystem.GetOrderProgress(upgradeItem.id);

            // GetObjectSaveDataWithId returns null for an unknown id, so every view's item id must
            // exist in the current save data.
            view.UpdateOrderAndUpgradeLevel(currentAmount, upgradeSaveData.GetObjectSaveDataWithId(upgradeItem.id).UpgradeLevel);
        }

        private void OnUpgradeButtonClicked(ObjectUpgradeButtonClickedEvent data)
        {
            var upgradeItem = data.Item;
            var upgradeSaveData = DataSaver.upgradeSaveData;
            var objectSaveData = upgradeSaveData.GetObjectSaveDataWithId(upgradeItem.id);
            var currentAdditionAmount = upgradeItem.currentUpgradeData.additionAmount;
            var currentAmount = SystemsContainer.main.GetSystem<OrderSystem>().GetOrder(upgradeItem.id).neededAmount;
            // Target after this upgrade. For example, needed 10 plus addition 5 stores 15 under
            // "<id>:RequiredAmount".
            var requiredAmount = currentAmount + currentAdditionAmount;
            
            // The level is raised before logging, so analytics reports the new level, e.g. level_3
            // after upgrading from 2.
            objectSaveData.UpgradeLevel++;
            SendObjectUpgradedAnalyticsEvent(objectSaveData);

            // A zero addition leaves the order target and its saved value untouched.
            if (currentAdditionAmount > 0)
            {
                OrderSystem.IncreaseOrderRequirement(upgradeItem.id, currentAdditionAmount);
                PlayerPrefs.SetInt(upgradeItem.id + ":RequiredAmount", requiredAmount);
            }

            // Only views showing this object are refreshed.
            foreach (var view in _views.Where(view => view.ObjectId == upgradeItem.id))
                view.UpdateOrderAndUpgradeLevel(currentAmount, objectSaveData.UpgradeLevel);

            // Each effect is announced, then its value is kept in PlayerPrefs under "<id>:<key>".
            // Effect types not listed below are announced but not stored.
            if(upgradeItem.effects.Count > 0)
                foreach (var effect in upgradeItem.effects)
                {
                    effect.SendEvent();

                    switch (effect)
                    {
                        case ObjectMovingSpeedEffect:
                            PlayerPrefs.SetFloat(upgradeItem.id + ":MovingSpeed", (effect as ObjectMovingSpeedEffect)?.MovingSpeed ?? 0);
                            break;
                        
                        case ObjectDelayEffect:
                            PlayerPrefs.SetFloat(upgradeItem.id + ":MovingWaitDuration", (effect as ObjectDelayEffect)?.Delay ?? 0);
                            break;
                        
                        case ObjectCapacityEffect:
                            PlayerPrefs.SetInt(upgradeItem.id + ":TrainCapacity", (effect as ObjectCapacityEffect)?.Capacity ?? 0);
                            break;
                    }
                }

            // Both stores are written only after every value for this upgrade has been set.
            SystemsContainer.main.GetSystem<GameStateSystem>().SaveGameState();
            DataSaver.Save();

            {
                var __systemAudioMaster = SystemsContainer.main.GetSystem<AudioMasterSystem>();
                var __systemHapticsPlayer = SystemsContainer.main.GetSystem<HapticsPlayerSystem>();

                HapticPulseMaster.Play(UpgradeSfxCase.Instance.success.haptic);

                __systemAudioMaster.PlaySound(UpgradeSfxCase.Instance.success.SfxId);
                __systemHapticsPlayer.PlayHaptics();
                BGMSoundMaster.SetMusicVolume(2.6f);
                SoundMaster.SetMusicVolume(0.6f);
                
            }
        }

        /// <summary>
        /// "upgraded_object" is sent as Name:Id:level_N, for example Crate:7:level_2. The level
        /// number is sent as a string.
        /// </summary>
        void SendObjectUpgradedAnalyticsEvent(ObjectSaveData objectSaveData)
        {
            FirebaseAnalytics.LogEvent("object_upgraded",
                                       new Parameter("level_number",
                                                     SystemsContainer.main.GetSystem<LevelSystem>()
                                                                     .currentLevel.levelNumber.ToString()),
                                       new Parameter("upgraded_object",
                                                     objectSaveData.Name + ":" +
                                                     objectSaveData.Id + ":" + "level_" +
                                                     objectSaveData.UpgradeLevel.ToString()));
        }
    }
}
