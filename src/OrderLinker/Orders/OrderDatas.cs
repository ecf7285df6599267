/*
 * Holds order settings as an asset: the order count, per-level ranges and the character icon
 * pools. It picks random icons, decides whether an order is special, and picks target counts for
 * the level range that covers the given level.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.OrderLinker.Orders
{
    [CreateAssetMenu(fileName = "OrderDatas", menuName = "ScriptableObject/OrderDatas")]
    public class OrderDatas : ScriptableObject
    {
        public int orderCount;

        [Space]
        [SerializeField] private List<OrderLevelRange> orderLevelRanges;

        public List<Sprite> charahterIcons;
        public List<Sprite> specialCharahterIcons;

        public Sprite GetRandomCharacterIcon(bool isSpecial)
        {
            // The int overload of Random.Range excludes its upper bound, so every index stays
            // within the chosen list, and that list must not be empty.
            int index =  UnityEngine.Random.Range(0, isSpecial ? specialCharahterIcons.Count : charahterIcons.Count);

            return isSpecial ? specialCharahterIcons[index] : charahterIcons[index];
        }

        public bool GetSpecialStatu(int level)
        {
            float random = UnityEngine.Random.Range(0f, 100f);

            // First takes the first range whose inclusive bounds contain the level and throws when
            // none does. A frequency of 25 makes about a quarter of the draws in 0 to 100 special.
            var levelRange = orderLevelRanges.First(x => x.minLevel <= level && level <= x.maxLevel);

            return random <= levelRange.specialOrderFrequency;
        }

        public int GetRandomTargetCount(bool isSpecial, int level) 
        {
            var levelRange = orderLevelRanges.First(x => x.minLevel <= level && level <= x.maxLevel);

            // The added 1 makes the upper bound inclusive: a range of (2, 4) yields 2, 3 or 4.
            return Random.Range(isSpecial ? levelRange.specialOrderCountRange.x : levelRange.orderCountRange.x, (isSpecial ? levelRange.specialOrderCountRange.y : levelRange.orderCountRange.y) + 1);
        }
    }
}
