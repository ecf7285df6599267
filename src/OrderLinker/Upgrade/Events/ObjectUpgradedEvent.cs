/*
 * Carries an upgraded object's data and its new level. TryUpgrade sends it after storing that
 * level, so the first upgrade of an object reports 1.
 */
using LanroTra.OrderLinker.Grids;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade.Events
{
    public class ObjectUpgradedEvent : CustomEvent
    {
        public ObjectData ObjectData { get; private set; }
        public int UpgradedLevel { get; private set; }

        public static ObjectUpgradedEvent Create(ObjectData objectData, int upgradedLevel)
        {
            var e = Get<ObjectUpgradedEvent>();
            e.ObjectData = objectData;
            e.UpgradedLevel = upgradedLevel;
            return e;
        }
    }
}
