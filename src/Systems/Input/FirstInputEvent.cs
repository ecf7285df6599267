/*
 * Payload-free event InputSystem sends on its first tap, even while input is still disabled.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Input
{
    public class FirstInputEvent : CustomEvent
    {
        public static FirstInputEvent Create()
        {
            // A new instance, through Get.
            return Get<FirstInputEvent>();
        }
    }
}
