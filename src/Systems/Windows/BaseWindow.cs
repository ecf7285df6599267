/*
 * Base class for UI windows that fade a CanvasGroup in and out and pass that on to every window
 * component nested beneath them. ForceInitialize must run before use: it caches components,
 * collects and deactivates the nested windows, and sets the starting active state. Appear and
 * Disappear start coroutines that set the state flags, call the subclass hooks in a fixed order
 * and wait on delay and duration. Each coroutine ends only after every nested window has cleared
 * its own IsAppearing or IsDisappearing flag.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace LanroTra.Systems.Windows {
    /// <summary>
    /// ForceInitialize fetches both components with GetComponent, so requiring them keeps
    /// CanvasGroup and RectTransform from being null.
    /// </summary>
    [RequireComponent(typeof(CanvasGroup), typeof(RectTransform))]
    public abstract class BaseWindow : MonoBehaviour, IWindow {
        /// <summary>
        /// Applied last in ForceInitialize, after the nested windows are switched off, so a window
        /// can start hidden.
        /// </summary>
        [SerializeField]
        private bool isActiveAtStart = true;

        [SerializeField]
        private RenderMode cameraRenderMode = RenderMode.WorldSpace;

        [SerializeField]
        private GameObject blockerGameObject;

        protected CanvasGroup canvasGroup;

        private Canvas canvas;

        private RectTransform rectTransform;

        /// <summary>
        /// Holds every IWindow found under this object at any depth, except this window itself.
        /// ForceInitialize fills it, and Appear and Disappear drive it.
        /// </summary>
        private List<IWindow> windows;

        public RenderMode CameraRenderMode => cameraRenderMode;

        public bool IsInitialized { get; protected set; }

        public bool IsVisible { get; protected set; }

        public bool IsAppearing { get; protected set; }

        public bool IsDisappearing { get; protected set; }

        public CanvasGroup CanvasGroup => canvasGroup;

        public Canvas Canvas => canvas;

        public RectTransform RectTransform => rectTransform;

        public List<IWindow> Windows => windows;

        #region Unity methods

        /// <summary>
        /// Sets IsInitialized first, which WindowSystem.Add checks so it skips windows already set
        /// up. Nested windows are initialized recursively and then deactivated, so only this
        /// window's own isActiveAtStart decides what shows.
        /// </summary>
        public void ForceInitialize() {
            IsInitialized = true;

            canvasGroup = GetComponent<CanvasGroup>();
            rectTransform = GetComponent<RectTransform>();

            canvas = GetComponentInChildren<Canvas>(true);

            if (Canvas != null) Canvas.renderMode = CameraRenderMode;

            windows = new List<IWindow>();
            windows.AddRange(GetComponentsInChildren<IWindow>(true));
            // GetComponentsInChildren includes components on this GameObject, so without this the
            // window would list itself and recurse into its own ForceInitialize.
            windows.Remove(this);

            foreach (var window in windows) {
                if (window is BaseWindow baseWindow) baseWindow.ForceInitialize();
                window.SetActive(false);
            }

            if (blockerGameObject != null)
                blockerGameObject.SetActive(false);

            gameObject.SetActive(isActiveAtStart);

            Initialize();
        }

        /// <summary>
        /// Hook for subclasses, run once at the end of ForceInitialize after the components and
        /// nested windows are ready.
        /// </summary>
        protected virtual void Initialize() {}

        protected virtual void Awake() {}

        protected virtual void Start() {}

        protected virtual void OnDestroy() {}


        #endregion

        #region Public methods

        public void SetActive(bool isActive = true) {
            gameObject.SetActive(isActive);
        }

        public void SetInteractible(bool isInteractable = true) {
            CanvasGroup.interactable = isInteractable;
        }

        public void SetBlocksRaycasts(bool blocksRaycasts = true) {
            CanvasGroup.blocksRaycasts = blocksRaycasts;
        }

        public void SetActiveBlocker(bool activate) {
            if (blockerGameObject != null) blockerGameObject.SetActive(activate);
        }

        /// <summary>
        /// The GameObject must be active for StartCoroutine to run, which is why callers such as
        /// WindowSystem.Show activate it first.
        /// </summary>
        public void Appear(float? delay = null, float? duration = null) {
            StartCoroutine(AppearCoroutine(delay, duration));
        }

        /// <summary>
        /// Waits delay twice, once before and once after AppearProgress, then waits duration. With
        /// delay 0.5, duration 1 and a one-second AppearProgress, the window becomes visible after
        /// at least 3 seconds, and later if a nested window is still appearing. With duration null,
        /// alpha stays at 0 unless AppearProgress raises it.
        /// </summary>
        private IEnumerator AppearCoroutine(float? delay, float? duration) {
            IsVisible = false;
            IsAppearing = true;

            CanvasGroup.alpha = 0;

            SetActive();

            OnPreAppear();

            if (delay != null) yield return new WaitForSeconds(delay.Value);

            if (duration != null) CanvasGroup.alpha = 1;

            if (Windows != null)
                Windows.ForEach(window => { window.SetActive(); window.Appear(delay, duration); });

            yield return AppearProgress();

            if (delay != null) yield return new WaitForSeconds(delay.Value);
            if (duration != null) yield return new WaitForSeconds(duration.Value);

            if (Windows != null) {
                yield return new WaitUntil(() => Windows.All(panel => !panel.IsAppearing));
            }

            IsAppearing = false;
            IsVisible = true;

            OnAppearingComplete();
        }

        protected virtual void OnPreAppear() {}

        protected virtual IEnumerator AppearProgress() {
            yield break;
        }

        protected virtual void OnAppearingComplete() {}

        public void Disappear(float? delay = null, float? duration = null, bool disActivate = false) {
            StartCoroutine(DisAppearCoroutine(delay, duration, disActivate));
        }

        /// <summary>
        /// Mirrors AppearCoroutine, except that IsVisible drops at once and the object stays active
        /// unless disactivate is true. Nested windows are not deactivated here, since their
        /// Disappear calls use the default false.
        /// </summary>
        protected IEnumerator DisAppearCoroutine(float? delay, float? duration, bool disactivate) {
            IsVisible = false;
            IsDisappearing = true;

            if (delay != null) yield return new WaitForSeconds(delay.Value);

            if (duration != null) CanvasGroup.alpha = 0;

            if (Windows != null)
                Windows.ForEach(window => { window.Disappear(delay, duration); });

            OnPreDisappear();
            yield return DisappearProgress();

            if (delay != null) yield return new WaitForSeconds(delay.Value);
            if (duration != null) yield return new WaitForSeconds(duration.Value);

            if (Windows != null) {
                yield return new WaitUntil(() => Windows.All(panel => !panel.IsDisappearing));
            }

            IsDisappearing = false;

            if (disactivate) SetActive(false);

            OnDisappearingComplete();
        }

        protected virtual void OnPreDisappear() {}

        protected virtual IEnumerator DisappearProgress() {
            yield break;
        }

        protected virtual void OnDisappearingComplete() {}
        #endregion

        private bool tryGetVisibleWindow(IWindow window) {
            if (window != null) return window.IsVisible;

            return false;
        }
    }
}
