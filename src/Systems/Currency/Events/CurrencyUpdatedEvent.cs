/*
 * Event broadcast after every CurrencyData set or add, carrying the currency key as CurrencyName
 * and the newly stored balance.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Currency.Events
{
    public class CurrencyUpdatedEvent : CustomEvent
    {
        public string CurrencyName { get; private set; }
        public double Amount { get; private set; }

        public CurrencyUpdatedEvent(){}
        /// <summary>
        /// The setters are private, so Create uses an object initializer to fill both fields.
        /// </summary>
        public static CurrencyUpdatedEvent Create(string currencyName, double amount)
        {
            return new CurrencyUpdatedEvent
            {
                CurrencyName = currencyName,
                Amount = amount
            };

        }
    }
}
