/*
 * Serializable upgrade entry: upgrade level, gold price, instance multiplier and addition amount,
 * all ints.
 */
using System;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class ObjectUpgradeData
    {
        public int upgradeLevel;
        public int goldPrice;
        public int instanceMultiplier;
        public int additionAmount;
    }
}
