/*
 * Pairs an object id with the upgrade entry view whose button was clicked. Create fills the event
 * and returns it; whoever calls it must send it.
 */
using LanroTra.UI.Windows.Upgrade;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade.Events
{
    public class ObjectUpgradeButtonClickedEvent : CustomEvent
    {
        public string ObjectId { get; private set; }
        public UpgradeItemEntryView View { get; private set; }

        public static ObjectUpgradeButtonClickedEvent Create(string objectId, UpgradeItemEntryView view)
        {
            var e = Get<ObjectUpgradeButtonClickedEvent>();
            e.ObjectId = objectId;
            e.View = view;
            return e;
        }
    }
}
