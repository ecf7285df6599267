/*
 * Event carrying the LeanFinger of a tap; InputSystem sends it after its first-input check, only
 * while input is enabled.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PointerTapEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PointerTapEvent Create(LeanFinger leanFinger)
        {
            PointerTapEvent anEvent = Get<PointerTapEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
