using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade.Catalogs;
using LanroTra.OrderLinker.Upgrade.DataContainers;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Save;
using LanroTra.UI.Windows.Upgrade;
using UnityEngine;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade
{
    public class UpgradeSystem : BaseSystem<UpgradeSystem>
    {
        [SerializeField] private ObjectDataCatalog objectDataCatalog;
        
        // Cache
        [SerializeField] private UpgradeSaveData upgradeSaveData;
        
        private const string SaveKey = "Upgrade.SaveData";

        // Systems
        private LevelSystem _levelSystem;
        private CurrencySystem _currencySystem;
        private SaveSystem _saveSystem;
        private UpgradeController _upgradeController;

        private LevelSystem LevelSystem => _levelSystem ?? (_levelSystem = LevelSystem.Instance);
        private CurrencySystem CurrencySystem => _currencySystem ?? (_currencySystem = CurrencySystem.Instance);
        private SaveSystem SaveSystem => _saveSystem ?? (_saveSystem = SaveSystem.Instance);
        private AllLevels AllLevels => LevelSystem.LevelRuntimeData.AllLevels;

        public override void Initialize()
        {
            
        }
        
        public bool IsObjectUpgradable(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                return false;

            // A missing entry means the object has never been upgraded, so it still counts as
            // upgradable.
            var objectSaveData = upgradeSaveData.UpgradeData.Find(x => x.ObjectId == objectId);

            return objectSaveData == null || objectSaveData.Level < objectData.MaxLevel;
        }
        
        public bool IsObjectFurtherUpgradable(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                return false;

            var objectSaveData = upgradeSaveData.UpgradeData.Find(x => x.ObjectId == objectId);

            // Unlike IsObjectUpgradable, this needs an existing save entry, so never-upgraded
            // objects return false.
            return objectSaveData != null && objectSaveData.Level < objectData.MaxLevel;
        }

        public bool IsAllItemsFullyUpgraded()
        {
            // Only objects with a save entry are checked, so an empty save reports everything as
            // fully upgraded.
            var notFullyUpgradedItems = upgradeSaveData.UpgradeData.Where(x =>
            {
                return objectDataCatalog.TryGetObjectWithId(x.ObjectId, out var itemData)
                       && x.Level < itemData.MaxLevel;
            });

            return notFullyUpgradedItems.Count() == 0; 
        }
        
        public bool IsObjectAffordable(ObjectData objectData, ObjectSaveData objectSaveData)
        {
            var CumulativeLevel = LevelSystem.LevelRuntimeData.CumulativeLevel;

            // Only price tiers whose unlock level is strictly below the cumulative level count, so
            // a tier with UnlockLevel 4 needs CumulativeLevel 5.
            var objectLevelData = objectData.ObjectLevelDatas.Where(x => CumulativeLevel >= x.UnlockLevel + 1);
            // Last throws when no unlocked tier costs at most the current coin balance, so this
            // call assumes at least one such tier exists.
            var canBuyWithCurrentCurrency = objectLevelData.Last(x => x.RequiredSecondaryCurrency <= CurrencySystem.Coin)
                .RequiredSecondaryCurrency >
                                            objectData.ObjectLevelDatas[objectSaveData.Level - 1].RequiredSecondaryCurrency;

            // Save levels are 1-based here, so Level 0 would index -1; callers reach this only
            // after a save entry exists.
            var checkLevelData = objectData.ObjectLevelDatas[objectSaveData.Level - 1];

            var currencyMultiplier = 1f;

            if (DataStore.TryGetGameplayVariable("Items.CurrencyMultiplier", out var multiplier))
                currencyMultiplier = Convert.ToSingle(multiplier);

            // The multiplier applies only when the dearest affordable unlocked tier is not above
            // the current tier. With a price of 100 and a multiplier of 1.5, 150 coins are then
            // needed.
            var minPrice = !canBuyWithCurrentCurrency
                ? checkLevelData.RequiredSecondaryCurrency * currencyMultiplier
                : checkLevelData.RequiredSecondaryCurrency;
            return CurrencySystem.Coin >= minPrice;
        }


        public bool TryUpgrade(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                throw new InvalidOperationException($"Failed to find ObjectData for ObjectId : {objectId}");

            var objectSaveData = upgradeSaveData.UpgradeData.Find(x => x.ObjectId == objectId);

            // A first upgrade adds a Level 0 entry to the cache before the checks run, so the
            // entry stays even when the upgrade is refused.
            if (objectSaveData == null)
            {
                objectSaveData = new ObjectSaveData
                {
                    ObjectId = objectId,
                    Level = 0
                };
                upgradeSaveData.UpgradeData.Add(objectSaveData);
            }
            
            if (objectSaveData.Level >= objectData.MaxLevel)
            {
                Debug.Log($"Object is at max level : {objectSaveData.Level} {objectData.MaxLevel}");
                return false;
            }
            else if (!IsObjectAffordable(objectData, objectSaveData))
            {
                return false;
            } 
        
            // The coin charge uses the next tier (index Level), while the affordability check used
            // index Level - 1.
            CurrencySystem.IncreaseCoin(-objectData.ObjectLevelDatas[objectSaveData.Level].RequiredSecondaryCurrency);
            
            // The tasks and events below all receive the new level, not the old one.
            var level = objectSaveData.Level + 1;

            objectSaveData.Level = level;

            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                $"Level {level}");

            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                $"{objectData.GridType} {level}");

            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                objectData.Title);
            
            CustomEvent.Trigger(gameObject, ObjectUpgradedEvent.Create(objectData, level));

            CustomEvent.Trigger(gameObject, GameUIUpdateNeededEvent.Create());

            if (objectData.GridAssetPrefab.Is<TaskParamIpBox>( out var result))
                result.ChangeTextMinLevel(level);
            
            SaveUpgradeData();
            
            return true;
        }

        public ObjectSaveData GetObjectSaveData(ObjectData objectData)
        {
            return upgradeSaveData.UpgradeData.FirstOrDefault(x => x.ObjectId == objectData.ObjectId);
        }

        public void SetUpgradeData(LevelData levelData)
        {
            // Without stored JSON, upgrade progress starts from an empty save.
            upgradeSaveData = levelData.UpgradeSaveData != default ? JsonUtility.FromJson<UpgradeSaveData>(levelData.UpgradeSaveData) : new UpgradeSaveData();
        }

        public void SaveUpgradeData()
        {
            // The encyclopedia is refreshed from the catalog before the whole save goes back to
            // the level system.
            upgradeSaveData.UpdateEncyclopedia(objectDataCatalog);
            LevelSystem.UpdateLevelUpgradeSaveData(upgradeSaveData);
        }

        public void ClearSavedUpgradeData()
        {
            upgradeSaveData.UpgradeData = new List<ObjectSaveData>();
            upgradeSaveData.Encyclopedia = new List<string>();
            LevelSystem.UpdateLevelUpgradeSaveData(upgradeSaveData);
        }
        
        #region EditorMethods

        [ContextMenu(nameof(Editor_ClearSavedUpgradeData))]
        private void Editor_ClearSavedUpgradeData()
        {
            ClearSavedUpgradeData();
        }
        
        [ContextMenu(nameof(Editor_SetAndSaveUpgradeData))]
        private void Editor_SetAndSaveUpgradeData()
        {
            var AllLevels = LevelSystem.LevelRuntimeData.AllLevels;
            // LevelCurrent is 1-based relative to LevelDatas.
            SetUpgradeData(AllLevels.LevelDatas[AllLevels.LevelCurrent - 1]);
            SaveUpgradeData();
        }

        #endregion
    }
}
