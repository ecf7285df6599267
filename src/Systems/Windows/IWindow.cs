/*
 * A UI window contract built on a Canvas, a CanvasGroup and a RectTransform. It carries flags for
 * visibility and for appearing or disappearing, plus a list of nested child windows.
 */
using System.Collections.Generic;
using UnityEngine;

namespace LanroTra.Systems.Windows
{
    public interface IWindow
    {
        public RenderMode CameraRenderMode { get; }
        public bool IsInitialized { get; }
        public bool IsVisible { get; }
        public bool IsAppearing { get; }
        public bool IsDisappearing { get; }
        public CanvasGroup CanvasGroup { get; }
        public Canvas Canvas { get; }
        public RectTransform RectTransform { get; }
        public List<IWindow> Windows { get; }

        public void SetActive(bool isActive = true);

        public void SetInteractible(bool isInteractible = true);

        /// <summary>
        /// A null delay or duration means the caller passed no value.
        /// </summary>
        public void Appear(float? delay = null, float? duration = null);

        /// <summary>
        /// Besides the optional timing values, the last flag asks the window to deactivate itself
        /// as well.
        /// </summary>
        public void Disappear(float? delay = null, float? duration = null , bool disactivate = false);
    }
}
