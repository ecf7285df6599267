/*
 * Checks that a grid cell lies inside a grid of gridSize, with 0 inclusive and the size exclusive
 * on both axes.
 */
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class Vector2IntExtensions
    {
        public static bool IsPositionInBound(this Vector2Int checkPos, Vector2Int gridSize)
        {
            return checkPos.x >= 0 && checkPos.x < gridSize.x
                && checkPos.y >= 0 && checkPos.y < gridSize.y;
        }
    }
}
