/*
 * Registry of windows, looked up by exact runtime type. Initialize registers every serialized
 * prefab entry and initializes each one as it is added. Show, Hide and IsVisible act on the first
 * registered window whose type equals T, and do nothing or return false when none matches.
 */
using System.Collections.Generic;
using System.Linq;
using LanroTra.Systems.Cameras;
using UnityEngine;

namespace LanroTra.Systems.Windows {
    [DisallowMultipleComponent]
    public class WindowSystem : BaseSystem<WindowSystem> {
        public const int PLANE_DISTANCE = 100;

        [SerializeField]
        private List<BaseWindow> windowPrefabs;

        private List<IWindow> windows;

        public List<IWindow> Windows => windows;

        public override void Initialize() {
            base.Initialize();

            windows = new List<IWindow>();

            var windowList = new List<BaseWindow>();
            windowList.AddRange(windowPrefabs);

            foreach (IWindow window in windowList) {
                Add(window);
            }
        }

        public void Add(IWindow panel) {
            if (panel == null) return;
            if (panel is BaseWindow window && !window.IsInitialized) window.ForceInitialize();
            Windows.Add(panel);
        }

        public void Remove(IWindow panel) {
            if (panel == null) return;
            Windows.Remove(panel);
        }

        /// <summary>
        /// Uses the given window or, when that is null, the first prefab entry of exact type T. The
        /// chosen object is wired to the UI camera and registered, not instantiated, and it must be
        /// a BaseWindow for the cast to hold.
        /// </summary>
        public T Create<T>(IWindow prefab = null) where T : IWindow {
            var window = (BaseWindow)prefab;
            window ??= windowPrefabs.Find(item => item.GetType() == typeof(T));

            if (window.Canvas != null) window.Canvas.worldCamera = CameraSystem.Instance.UICamera;

            Add(window);
            return (T)(IWindow)window;
        }

        /// <summary>
        /// Matches with GetType, so a subclass of T is not found under T.
        /// </summary>
        public T Get<T>() where T : IWindow {
            return (T)Windows.Find(item => item.GetType() == typeof(T));
        }

        public T ForceGet<T>(IWindow prefab = null) where T : IWindow {
            var window = Get<T>();

            window ??= Create<T>(prefab);

            return window;
        }

        public void Show<T>(float? delay = null, float? duration = null) where T : IWindow {
            var window = Get<T>();

            if (window != null) {
                // Activating first lets Appear start its coroutine on this GameObject.
                window.SetActive();
                window.Appear(delay, duration);
            }
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : IWindow {
            var window = Get<T>();

            // Leaves the object active at zero alpha, since Disappear is called without
            // deactivation.
            window?.Disappear(delay, duration);
        }

        public bool IsVisible<T>() where T : IWindow {
            var window = Get<T>();
            if (window == null)
                return false;

            return window.IsVisible;
        }
    }
}
