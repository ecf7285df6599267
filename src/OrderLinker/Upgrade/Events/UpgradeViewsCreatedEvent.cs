/*
 * Carries the upgrade entry views that were created. The list reference is stored as it is given,
 * so later changes to that list show through the event.
 */
using System.Collections.Generic;
using LanroTra.UI.Windows.Upgrade;
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade.Events
{
    public class UpgradeViewsCreatedEvent : CustomEvent
    {
        public List<UpgradeItemEntryView> Views { get; private set; }

        public static UpgradeViewsCreatedEvent Create(List<UpgradeItemEntryView> views)
        {
            var e = Get<UpgradeViewsCreatedEvent>();
            e.Views = views;
            return e;
        }
    }
}
