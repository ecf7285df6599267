/*
 * An event with no payload; Create returns a new instance on every call.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.RateUs
{
    public class RequestRateUsEvent : CustomEvent
    {
        public static RequestRateUsEvent Create()
        {
            return new RequestRateUsEvent();
        }
    }
}
