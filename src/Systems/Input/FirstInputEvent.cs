using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input
{
    /// <summary>
    /// Raised once, on the first tap the input system receives.
    /// </summary>
    public class FirstInputEvent : CustomEvent
    {
        public static FirstInputEvent Create()
        {
            // Taken from the event system's object store through GetObject.
            FirstInputEvent anEvent = GetObject<FirstInputEvent>();
            return anEvent;
        }
    }
}
