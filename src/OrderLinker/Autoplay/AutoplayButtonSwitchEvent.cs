/*
 * Event carrying the autoplay status chosen by a click; Create obtains an instance via Get, sets
 * it and sends it.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Autoplay
{
    public class AutoplayButtonSwitchEvent : CustomEvent
    {
        public bool isActive;

        public static void Create(bool isActive)
        {
            var e = Get<AutoplayButtonSwitchEvent>();
            e.isActive = isActive;
            SendEvent(e);
        }
    }
}
