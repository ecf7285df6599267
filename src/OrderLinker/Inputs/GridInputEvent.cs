/*
 * Packs one grid input for event handlers: Create takes an instance from Get, sets the piece,
 * input type and hit point, then dispatches it through SendEvent.
 */
using LanroTra.OrderLinker.Grids;
using LanroTra.OrderLinker.Orders;
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.OrderLinker.Inputs
{
    public class GridInputEvent : CustomEvent
    {
        public GridObject gridObject;
        public InputType inputType;
        public Vector3 hitPoint;
        
        public static void Create(GridObject gridObject, InputType inputType, Vector3 hitPoint)
        {
            GridInputEvent gridInputEvent = Get<GridInputEvent>();
            // The piece may be null, as for an Up sent after a raycast miss.
            gridInputEvent.gridObject = gridObject;
            gridInputEvent.inputType = inputType;
            gridInputEvent.hitPoint = hitPoint;
            SendEvent(gridInputEvent);
        }
    }
}
