/*
 * Clamps the pitch and yaw of a rotation to bounds given in signed degrees and leaves roll
 * unchanged.
 */
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class QuaternionExtentions
    {
        public static Quaternion ClampRotation(this Quaternion quaternion, 
            Vector3 boundsMin, Vector3 boundsMax)
        {
            var eulerAngle = quaternion.eulerAngles;
            
            // eulerAngles come back in 0..360, so angles above 180 are moved to -180..180 so that
            // negative bounds compare correctly, e.g. 350 becomes -10.
            if (eulerAngle.x > 180)
                eulerAngle.x -= 360;
            
            if (eulerAngle.y > 180)
                eulerAngle.y -= 360;

            eulerAngle.x = Mathf.Clamp(eulerAngle.x,boundsMin.x, boundsMax.x);
            eulerAngle.y = Mathf.Clamp(eulerAngle.y,boundsMin.y, boundsMax.y);

            if (eulerAngle.x < 0)
                eulerAngle.x += 360;
            
            if (eulerAngle.y < 0)
                eulerAngle.y += 360;
            
            return Quaternion.Euler(eulerAngle);
        }
    }
}
