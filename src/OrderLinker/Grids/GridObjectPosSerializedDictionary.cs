/*
 * Serializable map from grid coordinates to piece types, with helpers that take x and y
 * separately.
 */
using System;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class GridObjectPosSerializedDictionary : SerializableDictionary<Vector2Int, GridObjectType>
    {
        public GridObjectType Get(int x, int y)
        {
            var coords = new Vector2Int(x, y);
            return this[coords];
        }

        /// <summary>
        /// Acts as insert-or-overwrite, so adding the same coordinates twice keeps the last type
        /// rather than failing.
        /// </summary>
        public void Add(int x, int y, GridObjectType gridObjectType)
        {
            var coords = new Vector2Int(x, y);

            if (!this.ContainsKey(coords))
            {
                Add(coords, gridObjectType);
                return;
            }

            this[coords] = gridObjectType;
        }
    }    
}
