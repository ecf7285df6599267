using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids.Events
{
    public class GridSizeUpdatedEvent : CustomEvent
    {
        public Vector2Int NewValue { get; private set; }

        /// <summary>
        /// Sends the event immediately with the board's new size.
        /// </summary>
        public static void Create(Vector2Int newValue)
        {
            GridSizeUpdatedEvent gridSizeUpdatedEvent = new GridSizeUpdatedEvent
            {
                NewValue = newValue
            };

            SendEvent(gridSizeUpdatedEvent);
        }
    }
}
