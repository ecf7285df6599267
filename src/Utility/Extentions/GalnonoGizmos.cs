/*
 * Editor gizmo helpers. One draws a colored ray that ends in a sphere. The other draws a
 * horizontal arc in the XZ plane as straight chords, centered on the heading of dir and spanning
 * anglesRange degrees.
 */
using UnityEngine;  
  
namespace LanroTra.Utility.Extentions  
{  
    public static class GalnonoGizmos  
    {  
        public static void DrawRay(Vector3 position, Vector3 dir, float radius, Color color)  
        {  
            // Gizmos.color is shared static state, so this color also stays in effect for later
            // gizmo calls.
            Gizmos.color = color;  
            Gizmos.DrawRay(position, dir);  
            // The sphere marks the tip of the ray at position + dir.
            Gizmos.DrawSphere(position + dir, radius);  
        }  
  
        public static void DrawWireArc(Vector3 position, Vector3 dir, float anglesRange, float radius, float maxSteps = 20)  
        {  
            float currentAngle = GetAnglesFromDir(position, dir);  
            float minAngle = currentAngle - anglesRange / 2f;  
            float maxAngle = currentAngle + anglesRange / 2f;  
  
            // For example, a 90 degree range with 20 steps gives 4.5 degrees per chord.
            float angleStep = (maxAngle - minAngle) / maxSteps;
  
            // The first point lies on the circle at minAngle, and y stays at position.y for every
            // point.
            Vector3 lastPosition = new Vector3(  
                position.x + radius * Mathf.Cos(minAngle * Mathf.Deg2Rad),  
                position.y,  
                position.z +  radius * Mathf.Sin(minAngle * Mathf.Deg2Rad)  
            );  
 
            Vector3 newPosition;  
            float angle;  
            for (int i = 0; i < maxSteps; i++)  
            {  
                // i + 1 is used because the start point already exists, so the last iteration
                // lands exactly on maxAngle.
                angle = minAngle + angleStep * (i +1);  
                newPosition =  new Vector3(  
                    position.x + radius * Mathf.Cos(angle * Mathf.Deg2Rad),  
                    position.y,  
                    position.z +  radius * Mathf.Sin(angle * Mathf.Deg2Rad)  
                );  
                Gizmos.DrawLine(lastPosition, newPosition);  
                lastPosition = newPosition;  
            }
        }  
  
        private static float GetAnglesFromDir(Vector3 position, Vector3 dir)  
        {  
            // Returns the heading in degrees in the XZ plane, measured from +X toward +Z; dir.y
            // has no effect on it.
            return Mathf.Atan2(dir.z, dir.x) * Mathf.Rad2Deg;  
        }  
    }  
}
