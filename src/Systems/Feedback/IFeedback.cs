/*
 * Window contract carrying settable feedback animation values: duration, scale, rotation angle and
 * repeat count, appear position, DisappearAncOffset and a fade-off disappear flag.
 */
using DG.Tweening;
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.Systems.Feedback
{
    public interface IFeedback : IWindow
    {
        float Duration { get; set; }
        float Scale { get; set; }
        float RotationAngle { get; set; }
        int RotationRepeat { get; set; }
        Vector3 AppearPosition { get; set; }
        Vector2 DisappearAncOffset { get; set; }
        bool HasFadeOffDisappear { get; set; }
    }
}
