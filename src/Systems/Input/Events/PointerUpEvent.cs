/*
 * Event carrying the LeanFinger that was lifted; InputSystem sends it after any PanEndedEvent for
 * the same release.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PointerUpEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PointerUpEvent Create(LeanFinger leanFinger)
        {
            PointerUpEvent anEvent = Get<PointerUpEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
