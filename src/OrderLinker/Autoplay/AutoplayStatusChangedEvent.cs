/*
 * Broadcasts whether autoplay is on. Create obtains an instance through Get, sets isActive and
 * sends it through the event system.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Autoplay
{
    public class AutoplayStatusChangedEvent : CustomEvent
    {
        public bool isActive;
        
        public static void Create(bool isActive)
        {
            AutoplayStatusChangedEvent e = Get<AutoplayStatusChangedEvent>();
            e.isActive = isActive;
            SendEvent(e);

        }

    }
}
