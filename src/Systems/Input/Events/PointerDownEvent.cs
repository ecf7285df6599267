/*
 * Event carrying the LeanFinger that went down; Create obtains an instance through the base Get
 * and stores the finger.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PointerDownEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PointerDownEvent Create(LeanFinger leanFinger)
        {
            PointerDownEvent anEvent = Get<PointerDownEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
