/*
 * Wraps the IWindow appear and disappear calls with default timings, and counts a window that is
 * still appearing as visible.
 */
using LanroTra.Systems.Windows;
using UnityEngine;

namespace LanroTra.Utility.Extentions
{
    public static class IWindowExtentions
    {
        public static void Show(this IWindow iWindow, float? delay = null, float? duration = null)
        {
            // Null arguments fall back to a 0.4 delay and a 0.4 duration; Hide uses a 0.6 default
            // delay instead.
            iWindow.Appear(delay ?? 0.4f, duration ?? 0.4f);
        }

        public static void Hide(this IWindow iWindow, float? delay = null, float? duration = null)
        {
            iWindow.Disappear(delay ?? 0.6f, duration ?? 0.4f);
        }
        
        public static bool IsVisible(this IWindow iWindow)
        {
            return iWindow.IsVisible || iWindow.IsAppearing;
        }
    }
}
