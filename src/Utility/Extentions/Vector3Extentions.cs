/*
 * Vector3 helpers that drop a component to get a Vector2, project a point to screen coordinates
 * through the main camera, or return a copy with one component zeroed or set. Vector3 is a struct
 * passed by value, so the zero and set methods change only their own copy and the caller's vector
 * stays as it was.
 */
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class Vector3Extentions
    {
        public static Vector2 GetVector2AsXY(this Vector3 vector3)
        {
            return new Vector2(vector3.x, vector3.y);
        }
        
        public static Vector2 GetVector2AsXZ(this Vector3 vector3)
        {
            return new Vector2(vector3.x, vector3.z);
        }

        /// <summary>
        /// The implicit Vector3-to-Vector2 conversion drops the screen point's z, which is its
        /// depth.
        /// </summary>
        public static Vector2 ToScreenAnchoredPosition(this Vector3 v) => Camera.main.WorldToScreenPoint(v);
        
        public static Vector3 ZeroX(this Vector3 vector3)
        {
            vector3.x = 0;
            return vector3;
        }
        
        public static Vector3 ZeroY(this Vector3 vector3)
        {
            vector3.y = 0;
            return vector3;
        }
        
        public static Vector3 ZeroZ(this Vector3 vector3)
        {
            vector3.z = 0;
            return vector3;
        }
        
        public static Vector3 SetX(this Vector3 vector3, float x)
        {
            vector3.x = x;
            return vector3;
        }
        
        public static Vector3 SetY(this Vector3 vector3, float y)
        {
            vector3.y = y;
            return vector3;
        }
        
        public static Vector3 SetZ(this Vector3 vector3, float z)
        {
            vector3.z = z;
            return vector3;
        }
    }
}
