/*
 * Serializable map from grid coordinates to GridElement cells, with lookups that return null
 * instead of failing.
 */
using System;
using LanroTra.Utility.HelperClasses;
using UnityEngine;

namespace LanroTra.OrderLinker.Grids
{
    [Serializable]
    public class GridSerializedDictionary : SerializableDictionary<Vector2Int, GridElement>
    {
        public GridElement Get(int x, int y)
        {
            var coords = new Vector2Int(x, y);

            // A missing coordinate, such as one outside the board, gives null, so callers can
            // probe neighbours without checking first.
            if (!this.ContainsKey(coords))
            {
                return null;
            }

            return this[coords];
        }
        
        /// <summary>
        /// Delegates to the x/y overload, so it also returns null for missing cells.
        /// </summary>
        public GridElement Get(Vector2Int coordinates)
        {
            return Get(coordinates.x, coordinates.y);
        }

        /// <summary>
        /// Insert-or-overwrite: registering a cell at taken coordinates replaces the earlier one.
        /// </summary>
        public void Add(int x, int y, GridElement grid)
        {
            var coords = new Vector2Int(x, y);

            if (!this.ContainsKey(coords))
            {
                Add(coords, grid);
                return;
            }

            this[coords] = grid;
        }
    }
}
