/*
 * Defines a parameterless event that signals the grid manager has finished initializing.
 */
using LanroTra.Systems.EventSystem;

namespace LanroTra.OrderLinker.Grids
{
    public class GridManagerInitializedEvent : CustomEvent
    {
        public static void Create()
        {
            SendEvent(new GridManagerInitializedEvent());
        }
    }
}
