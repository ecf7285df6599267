/*
 * Serializable board setup: a level number, forced orders, and a serialized dictionary of grid
 * objects.
 */
using System;
using System.Collections.Generic;
using LanroTra.OrderLinker.Orders;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class BoardObjects
    {
        public int Level;
        public List<Order> forceOrders;
        public GridObjectPosSerializedDictionary objects;
    }
}
