/*
 * Holds an order's items and whether it is special, and totals their base experience and base
 * price, with both totals doubled for special orders.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace LanroTra.OrderLinker.Orders
{
    [Serializable]
    public class Order
    {
        public List<OrderItem> orderItems;
        public bool isSpecial;
        
        public float GetExperience()
        {
            // Example: items with base experience 10 and 5 give 15, or 30 when special; an empty
            // list gives 0.
            var multiplier = isSpecial ? 2f : 1f;
            return orderItems.Sum(x => x.objectData.BaseExperience * multiplier);
        }
        
        public double GetPrice()
        {
            var multiplier = isSpecial ? 2f : 1f;
            return orderItems.Sum(x => x.objectData.BasePrice * multiplier);
        }
    }
}
