/*
 * Fluent setters for an IFeedback. Each one assigns a single property and returns the same
 * feedback, so calls can be chained, e.g. feedback.SetScale(1.2f).SetDuration(0.5f). The
 * RectTransform overload of SetAppearPosition reads that transform's world position and forwards
 * it to the Vector3 overload.
 */
using LanroTra.Systems.Feedback;
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class IFeedbackExtentions
    {
        public static IFeedback SetAppearPosition(this IFeedback feedback, 
            RectTransform appearRectTransform)
        {
            // Uses the RectTransform's world position, not its anchored position.
            return feedback.SetAppearPosition(appearRectTransform.position);
        }
        
        public static IFeedback SetAppearPosition(this IFeedback feedback, 
            Vector3 appearWorldPosition)
        {
            feedback.AppearPosition = appearWorldPosition;
            
            return feedback;
        }
        
        public static IFeedback SetDisappearAncOffset(this IFeedback feedback,
            Vector2 disappearAncOffset)
        {
            // The disappear offset is a Vector2, unlike the Vector3 appear position.
            feedback.DisappearAncOffset = disappearAncOffset;

            return feedback;
        }

        public static IFeedback SetScale(this IFeedback feedback,
            float scale)
        {
            feedback.Scale = scale;
            
            return feedback;
        }

        public static IFeedback SetDuration(this IFeedback feedback,
            float duration)
        {
            feedback.Duration = duration;

            return feedback;
        }

        public static IFeedback SetRotationAngle(this IFeedback feedback, 
            float rotationAngle)
        {
            feedback.RotationAngle = rotationAngle;
            
            return feedback;
        }

        public static IFeedback SetRotationRepeat(this IFeedback feedback, 
            int loopTime)
        {
            // The loopTime argument is stored as the RotationRepeat count.
            feedback.RotationRepeat = loopTime;

            return feedback;
        }

        public static IFeedback SetFadeOffOnDisappear(this IFeedback feedback, bool hasFadeOffDisappear)
        {
            feedback.HasFadeOffDisappear = hasFadeOffDisappear;
            
            return feedback;
        }
    }
}
