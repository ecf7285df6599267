/*
 * Event carrying the LeanFinger of a pan end, sent by InputSystem on DragEnd and on PointerUp
 * while dragging.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PanEndedEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PanEndedEvent Create(LeanFinger leanFinger)
        {
            PanEndedEvent anEvent = Get<PanEndedEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
