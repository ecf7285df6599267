/*
 * Wraps a new currency multiplier value in an event. Create only fills the event and returns it,
 * so the caller has to send it.
 */
using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Orders
{
    public class CurrencyMultiplierChangedEvent : CustomEvent
    {
        public float CurrencyMultiplier { get; private set; }

        public static CurrencyMultiplierChangedEvent Create(float multiplier)
        {
            var e = Get<CurrencyMultiplierChangedEvent>();
            e.CurrencyMultiplier = multiplier;
            return e;
        }
    }
}
