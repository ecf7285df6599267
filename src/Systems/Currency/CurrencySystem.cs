/*
 * Keeps the list of currency assets set on this system object and returns one by key.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.Systems.Currency
{
    public class CurrencySystem : BaseSystem<CurrencySystem>
    {
        [SerializeField] private List<CurrencyData> currencyScriptables;
        public CurrencyData GetCurrency(string key)
        {
            // First throws when no asset matches; with duplicate keys, the earliest in the list
            // wins.
            return currencyScriptables.First(p => p.Key == key);
        }
    }
}
