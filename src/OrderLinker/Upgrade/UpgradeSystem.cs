/*
 * Tracks per-object upgrade levels for the loaded level and changes them when a player buys an
 * upgrade. Each LevelLoadedEvent loads that level's record, or builds a fresh one, into
 * upgradeSaveData, which every check and upgrade reads afterwards. TryUpgrade checks the max
 * level, then affordability, then charges gold, raises the level, runs the one-time task checks,
 * sends events and saves. Records are stored under the key prefix plus the level ID, so each level
 * keeps its own record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using LanroTra.Constants;
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Upgrade.Catalogs;
using LanroTra.OrderLinker.Upgrade.Events;
using LanroTra.Systems;
using LanroTra.Systems.Currency;
using LanroTra.Systems.EventSystem;
using LanroTra.Systems.Levels;
using LanroTra.Systems.Levels.Data;
using LanroTra.Systems.Levels.Events;
using LanroTra.Systems.Save;
using LanroTra.UI.Windows.Upgrade;
using UnityEngine;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade
{
    public class UpgradeSystem : BaseSystem<UpgradeSystem>
    {
        /// <summary>
        /// Ids the catalog lacks make the checks return false and make TryUpgrade throw.
        /// </summary>
        [SerializeField] private ObjectDataCatalog objectDataCatalog;
        
        // Cache
        [SerializeField] private UpgradeSaveData upgradeSaveData;
        
        /// <summary>
        /// The level ID is appended to this prefix, so each level is saved separately.
        /// </summary>
        private const string SaveKey = "Upgrade.SaveData";

        // Systems
        private LevelSystem _levelSystem;
        private CurrencySystem _currencySystem;
        private SaveSystem _saveSystem;
        /// <summary>
        /// Created in Initialize and disposed in DeInitialize.
        /// </summary>
        private UpgradeController _upgradeController;

        /// <summary>
        /// Each singleton is fetched on first use and kept afterwards.
        /// </summary>
        private LevelSystem LevelSystem => _levelSystem ?? (_levelSystem = LevelSystem.Instance);
        private CurrencySystem CurrencySystem => _currencySystem ?? (_currencySystem = CurrencySystem.Instance);
        private SaveSystem SaveSystem => _saveSystem ?? (_saveSystem = SaveSystem.Instance);
        private AllLevels AllLevels => LevelSystem.AllLevels;

        public UpgradeSaveData UpgradeSaveData => upgradeSaveData;

        public override void Initialize()
        {
            _upgradeController = new UpgradeController();
            EventManager.RegisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        public override void DeInitialize()
        {
            // The null-conditional call lets DeInitialize run even if Initialize never did.
            _upgradeController?.Dispose();
            EventManager.UnregisterHandler<LevelLoadedEvent>(OnLevelLoaded);
        }

        /// <summary>
        /// The current level must be a LevelData. Otherwise the cast gives null, and reading its ID
        /// in SetUpgradeData throws.
        /// </summary>
        private void OnLevelLoaded(LevelLoadedEvent e) => SetUpgradeData(LevelSystem.CurrentLevel as LevelData);
        
        /// <summary>
        /// An object with no record counts as level 0, so it is upgradable. With 3 tiers, a record
        /// at level 2 gives true and one at level 3 gives false.
        /// </summary>
        public bool IsObjectUpgradable(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                return false;

            var objectSaveData = upgradeSaveData.Objects.Find(x => x.Id == objectId);

            return objectSaveData == null || objectSaveData.UpgradeLevel < objectData.UpgradeData.Count;
        }
        
        /// <summary>
        /// Unlike IsObjectUpgradable, this needs an existing record: objects never upgraded give
        /// false.
        /// </summary>
        public bool IsObjectFurtherUpgradable(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                return false;

            var objectSaveData = upgradeSaveData.Objects.Find(x => x.Id == objectId);

            return objectSaveData != null && objectSaveData.UpgradeLevel < objectData.UpgradeData.Count;
        }

        /// <summary>
        /// Only objects with records are checked, and ids missing from the catalog count as done.
        /// An empty record list gives true.
        /// </summary>
        public bool IsAllItemsFullyUpgraded()
        {
            var notFullyUpgradedItems = upgradeSaveData.Objects.Where(x =>
            {
                return objectDataCatalog.TryGetObjectWithId(x.Id, out var itemData)
                       && x.UpgradeLevel < itemData.UpgradeData.Count;
            });

            return notFullyUpgradedItems.Count() == 0; 
        }
        
        /// <summary>
        /// The save data's UpgradeLevel must be below the tier count, or indexing UpgradeData
        /// throws; TryUpgrade checks that first.
        /// </summary>
        public bool IsObjectAffordable(ObjectData objectData, ObjectSaveData objectSaveData)
        {
            var CumulativeLevel = LevelSystem.CumulativeLevelNumber;

            // Only price tiers whose unlock level is strictly below the cumulative level count, so
            // a tier with upgradeLevel 4 needs CumulativeLevel 5.
            var objectLevelData = objectData.UpgradeData.Where(x => CumulativeLevel >= x.upgradeLevel + 1);
            // LastOrDefault gives null when no unlocked tier costs at most the current coin
            // balance, and the comparison is then false.
            var canBuyWithCurrentCurrency = objectLevelData.LastOrDefault(x => x.goldPrice <= CurrencySystem.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency)
                ?.goldPrice >
                                            objectData.UpgradeData[objectSaveData.UpgradeLevel].goldPrice;

            // The tier checked is the next one, index UpgradeLevel, the tier TryUpgrade charges.
            var checkLevelData = objectData.UpgradeData[objectSaveData.UpgradeLevel];

            var currencyMultiplier = 1f;

            // If the variable is absent, the multiplier stays at 1.
            if (DataStore.TryGetGameplayVariable("Items.CurrencyMultiplier", out var multiplier))
                currencyMultiplier = Convert.ToSingle(multiplier);

            // Example: unlocked tier prices are 50, 100 and 200, the next tier costs 100, the
            // multiplier is 1.5 and the balance is 120. The last affordable unlocked tier costs
            // 100, which is not above 100, so the minimum becomes 150 and the check fails.
            var minPrice = !canBuyWithCurrentCurrency
                ? checkLevelData.goldPrice * currencyMultiplier
                : checkLevelData.goldPrice;
            return CurrencySystem.GetCurrency(GalnonoConstants.GOLD_CURRENCY).Currency >= minPrice;
        }


        /// <summary>
        /// Throws for an unknown id. It returns false at max level or when the object is
        /// unaffordable, and a record created here stays in the list even then.
        /// </summary>
        public bool TryUpgrade(string objectId)
        {
            if (!objectDataCatalog.TryGetObjectWithId(objectId, out var objectData))
                throw new InvalidOperationException($"Failed to find ObjectData for ObjectId : {objectId}");

            var objectSaveData = upgradeSaveData.Objects.Find(x => x.Id == objectId);

            if (objectSaveData == null)
            {
                objectSaveData = new ObjectSaveData
                {
                    Id = objectId,
                    UpgradeLevel = 0
                };
                upgradeSaveData.Objects.Add(objectSaveData);
            }
            
            // This runs before the affordability check, which keeps the UpgradeData index in range
            // there.
            if (objectSaveData.UpgradeLevel >= objectData.UpgradeData.Count)
            {
                Debug.Log($"Object is at max level : {objectSaveData.UpgradeLevel} {objectData.UpgradeData.Count}");
                return false;
            }
            else if (!IsObjectAffordable(objectData, objectSaveData))
            {
                return false;
            } 
        
            // The coin charge uses the next tier (index UpgradeLevel), the tier the affordability
            // check used.
            CurrencySystem.GetCurrency(GalnonoConstants.GOLD_CURRENCY).AddCurrency(-objectData.UpgradeData[objectSaveData.UpgradeLevel].goldPrice);
            
            // The new level counts from 1, so an object at 0 becomes 1.
            var level = objectSaveData.UpgradeLevel + 1;

            objectSaveData.UpgradeLevel = level;

            // Three task checks follow: the bare level, the grid object type with the level, and
            // the object's name.
            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                $"Level {level}");

            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                $"{objectData.GridObjectType} {level}");

            OneTimeTasks.Instance.CheckOneTimeTaskSuccess(TaskGroup.Upgrade, TaskType.Upgrade,
                objectData.Name);
            
            // Sent after the level is stored, so handlers read the new state.
            EventManager.Send(ObjectUpgradedEvent.Create(objectData, level));

            EventManager.Send(GameUIUpdateNeededEvent.Create());

            // When the prefab yields a TaskParamIpBox, its text gets the new level.
            if (objectData.GridAssetPrefab.Is<TaskParamIpBox>( out var result))
                result.ChangeTextMinLevel(level);
            
            // Saving last stores the new level together with any record created above.
            SaveUpgradeData();
            
            return true;
        }

        /// <summary>
        /// Gives null for objects that have never been upgraded in this level.
        /// </summary>
        public ObjectSaveData GetObjectSaveData(ObjectData objectData)
        {
            return upgradeSaveData.Objects.FirstOrDefault(x => x.Id == objectData.Id);
        }

        /// <summary>
        /// levelData must not be null, since its ID builds the key.
        /// </summary>
        public void SetUpgradeData(LevelData levelData)
        {
            // Without a stored record, every object of the level starts at upgrade level 0.
            upgradeSaveData = SaveSystem.Get<UpgradeSaveData>(SaveKey + levelData.ID) ?? UpgradeSaveData.FromLevelData(levelData);
        }

        public void SaveUpgradeData()
        {
            // The encyclopedia is refreshed from the catalog before the whole record is stored under
            // the level's key.
            upgradeSaveData.UpdateEncyclopedia(objectDataCatalog);
            SaveSystem.Set(SaveKey + upgradeSaveData.LevelId, upgradeSaveData);
        }

        /// <summary>
        /// Keeps LevelId, empties the objects and encyclopedia, and writes at once; records of
        /// other levels are untouched.
        /// </summary>
        public void ClearSavedUpgradeData()
        {
            upgradeSaveData.Objects = new List<ObjectSaveData>();
            upgradeSaveData.Encyclopedia = new List<string>();
            SaveSystem.Set(SaveKey + upgradeSaveData.LevelId, upgradeSaveData);
        }
        
        #region EditorMethods

        [ContextMenu(nameof(Editor_ClearSavedUpgradeData))]
        private void Editor_ClearSavedUpgradeData()
        {
            ClearSavedUpgradeData();
        }
        
        /// <summary>
        /// Reloads the current level's record and writes it back with a refreshed encyclopedia.
        /// </summary>
        [ContextMenu(nameof(Editor_SetAndSaveUpgradeData))]
        private void Editor_SetAndSaveUpgradeData()
        {
            var AllLevels = LevelSystem.AllLevels;
            SetUpgradeData(LevelSystem.CurrentLevel as LevelData);
            SaveUpgradeData();
        }

        #endregion
    }
}
