using System;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class CollectedGridObjectCount
    {
        /// <summary>
        /// Holds a GridObjectType; valid values start at 1, not 0.
        /// </summary>
        public GridObjectType gridObjectType;
        public int count;
    }
}
