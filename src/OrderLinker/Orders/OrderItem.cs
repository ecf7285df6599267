/*
 * Serializable order entry pairing object data with an int target count.
 */
using System;
using LanroTra.OrderLinker.Grids;

namespace LanroTra.OrderLinker.Orders
{
    [Serializable]
    public class OrderItem
    {
        public ObjectData objectData;
        public int targetCount;
    }
}
