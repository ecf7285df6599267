/*
 * Describes one kind of grid object: its type, icon, economy values, prefab, effects and an
 * upgrade table. The helpers read the upgrade table using the saved upgrade level.
 */
using System.Collections.Generic;
using JetBrains.Annotations;
using LanroTra.OrderLinker.Upgrade;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [CreateAssetMenu(fileName = "ObjectData", menuName = "ScriptableObject/ObjectData")]
    public class ObjectData : ScriptableObject
    {
        public GridObjectType GridObjectType;
        public Sprite Icon;
        public string Id;
        public string Name;
        public float BaseExperience;
        public double BasePrice;
        public List<ObjectUpgradeData> UpgradeData;
        public int UpgradeStepAmount;
        public GameObject GridAssetPrefab;
        public List<ObjectEffect> effects = new List<ObjectEffect>();

        /// <summary>
        /// An object is fully upgraded once the saved level reaches the number of upgrade entries;
        /// with three entries, level 3 counts as final.
        /// </summary>
        public bool IsFinalUpgradeLevelReached(int savedUpgradeLevel)
        {
            return savedUpgradeLevel >= UpgradeData.Count;
        }

        public bool TryGetNextUpgradeData(out ObjectUpgradeData upgradeData, int savedUpgradeLevel)
        {
            if (savedUpgradeLevel >= UpgradeData.Count)
            {
                upgradeData = null;
                return false;
            }

            // Matches on each entry's upgradeLevel field rather than its list position.
            upgradeData = UpgradeData.Find(item => item.upgradeLevel == savedUpgradeLevel);
            return true;
        }
        
        public ObjectUpgradeData GetCurrentUpgradeData(int savedUpgradeLevel)
        {
            return UpgradeData.Find(item => item.upgradeLevel == savedUpgradeLevel);
        }

        /// <summary>
        /// Unlike the lookups above, the price is read by list position. With three entries, levels
        /// 0 to 2 return that entry's goldPrice and level 3 returns 0.
        /// </summary>
        public int CalculateUpgradePrice(int savedUpgradeLevel)
        {
            return savedUpgradeLevel < UpgradeData.Count ? UpgradeData[savedUpgradeLevel].goldPrice : 0;
        }
    }
}
