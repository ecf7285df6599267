/*
 * Event carrying an amount spent; the panel handler subtracts it from both its target and its
 * shown value.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Currency.Events
{
    public class CurrencySpentEvent : CustomEvent
    {
        public float Amount { get; private set; }

        public static CurrencySpentEvent Create(float amount)
        {
            return new CurrencySpentEvent
            {
                Amount = amount
            };

        }
    }
}
