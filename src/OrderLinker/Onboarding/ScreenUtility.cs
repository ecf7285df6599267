using UnityEngine;

namespace LanroTra.OrderLinker.Onboarding
{
    public static class ScreenUtility
    {
        /// <summary>
        /// The point in the main camera's viewport, from (0, 0) at the bottom left to (1, 1).
        /// </summary>
        public static void WorldCoordsToNormalized(Vector2 point, out Vector2 normalizedPoint)
        {
            normalizedPoint = Camera.main.WorldToViewportPoint(point);
        }
    }
}
