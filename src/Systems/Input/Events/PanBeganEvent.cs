/*
 * Event carrying the LeanFinger of a pan start; Create takes an instance from the base Get and
 * sets that finger.
 */
using Lean.Touch;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input.Events
{
    public class PanBeganEvent : CustomEvent
    {
        public LeanFinger leanFinger;

        public static PanBeganEvent Create(LeanFinger leanFinger)
        {
            PanBeganEvent anEvent = Get<PanBeganEvent>();
            anEvent.leanFinger = leanFinger;
            return anEvent;
        }
    }
}
