/*
 * Snapshot of the three stage-end conditions plus the combined ready flag. Create builds a new
 * instance on each call, and the private setters fix the values once it is built.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.LevelEnd.Events
{
    public class LevelEndConditionsUpdatedEvent : CustomEvent
    {
        public bool CurrencyConditionSatisfied { get; private set; }
        public bool GridLevelConditionSatisfied { get; private set; }

        public bool ObjectUpgradeConditionSatisfied { get; private set; }
        public bool IsReadyForLevelUp { get; private set; }

        /// <summary>
        /// Parameters run currency, grid level, object upgrade, then ready, and the caller must
        /// send the returned event itself.
        /// </summary>
        public static LevelEndConditionsUpdatedEvent Create(bool currencyCondition,
            bool gridLevelCondition, bool objectUpgradeCondition, bool readyForLevelUp)
        {
            return new LevelEndConditionsUpdatedEvent()
            {
                CurrencyConditionSatisfied = currencyCondition,
                GridLevelConditionSatisfied = gridLevelCondition,
                ObjectUpgradeConditionSatisfied = objectUpgradeCondition,
                IsReadyForLevelUp = readyForLevelUp,
            };
        }
    }
}
