/*
 * Defines an event that reports whether the last grid level has been reached once the grid size is
 * set, and sends itself as soon as it is built.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Grids.Events
{
    public class GridSizeInitializedEvent : CustomEvent
    {
        public bool IsLastGridLevelReached { get; private set; }

        public static GridSizeInitializedEvent Create(bool isLastGridLevelReached)
        {
            GridSizeInitializedEvent gridSizeInitializedEvent = new GridSizeInitializedEvent
            {
                IsLastGridLevelReached = isLastGridLevelReached
            };

            // The event is sent before it is returned, so listeners have already run by the time
            // the caller gets the instance.
            SendEvent(gridSizeInitializedEvent);
            return gridSizeInitializedEvent;
        }
    }
}
