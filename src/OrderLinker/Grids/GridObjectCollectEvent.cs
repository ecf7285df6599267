/*
 * Carries the details of a collected grid piece to listeners: its type, the object, its data, its
 * world position and the particle delay.
 */
using LanroTra.Systems.EventSystem;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    public class GridObjectCollectEvent : CustomEvent
    {
        public GridObjectType gridObjectType;
        public GridObject gridObject;
        /// <summary>
        /// Create never assigns this field, so it keeps its default of (0,0).
        /// </summary>
        public Vector2Int gridPosition;
        public ObjectData objectData;
        public Vector3 gridElementWorldPosition;
        public float delay;

        /// <summary>
        /// Builds the payload and sends it at once; nothing is returned to the caller.
        /// </summary>
        public static void Create(GridObjectType gridObjectType, GridObject gridObject, ObjectData objectData,
            Vector3 gridElementWorldPosition, float delay)
        {
            GridObjectCollectEvent collectEvent = new GridObjectCollectEvent
            {
                gridObjectType = gridObjectType,
                gridObject = gridObject,
                objectData = objectData,
                gridElementWorldPosition = gridElementWorldPosition,
                delay = delay,
            };
            SendEvent(collectEvent);
        }
    }
}
