/*
 * Event carrying the LeanFinger of a finger update; InputSystem sends it on each LeanTouch update
 * while input is enabled.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PanExecutingEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PanExecutingEvent Create(LeanFinger leanFinger)
        {
            PanExecutingEvent anEvent = Get<PanExecutingEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
