/*
 * Asks whether a price can be afforded, carrying the price and two callbacks. The panel handler
 * compares Price with its displayed balance and invokes one of the callbacks.
 */
using System;
using LanroTra.Systems.EventSystem;

namespace LanroTra.Systems.Currency.Events
{
    public class IsCurrencyEnoughEvent : CustomEvent
    {
        public Action HaveEnoughCallback { get; private set; }
        public Action NotHaveEnoughCallback { get; private set; }
        /// <summary>
        /// Float, so the check turns on the float value, not the exact double balance.
        /// </summary>
        public float Price { get; private set; }

        public static IsCurrencyEnoughEvent Create(float price, Action haveEnoughCallback, Action notHaveEnoughCallback)
        {
            return new IsCurrencyEnoughEvent
            {
                HaveEnoughCallback = haveEnoughCallback,
                NotHaveEnoughCallback = notHaveEnoughCallback,
                Price = price
            };
        }
    }
}
