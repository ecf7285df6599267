using System;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class CollectedGridObjectCount
    {
        /// <summary>
        /// Holds a GridObjectType as an int; valid values run from 1 to 12, not 0.
        /// </summary>
        public int GridObjectTypeInt;
        public int Count;
    }
}
