/*
 * Vector2 helpers: lifting into a Vector3 on the XY or XZ plane, taking the smallest or largest
 * component, and a range test that treats x as the minimum and y as the maximum.
 */
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class Vector2Extentions
    {
        public static Vector3 GetVector3AsXY(this Vector2 vector2)
        {
            return new Vector3(vector2.x, vector2.y);
        }
        
        public static Vector3 GetVector3AsXZ(this Vector2 vector2)
        {
            return new Vector3(vector2.x, 0 ,vector2.y);
        }

        public static float GetMin(this Vector2 vector2)
        {
            return Mathf.Min(vector2.x, vector2.y);
        }
        
        public static float GetMax(this Vector2 vector2)
        {
            return Mathf.Max(vector2.x, vector2.y);
        }
     
        public static bool IsInBetween(this Vector2 vector2, float value)
        {
            // Both ends are inclusive; if x > y, no value passes.
            return value >= vector2.x && value <= vector2.y;
        }
    }
}
