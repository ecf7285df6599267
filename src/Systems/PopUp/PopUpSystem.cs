using System.Collections.Generic;
using System.Linq;
using LanroTra.Utility.Extentions;
using UnityEngine;
using Object = UnityEngine.Object;

namespace LanroTra.Systems.PopUp
{
    [DisallowMultipleComponent]
    public class PopUpSystem : BaseSystem<PopUpSystem>
    {
        [SerializeField] private List<BasePopUp> popupPrefabs;

        /// <summary>
        /// Searched by the name "SafeArea" on every access rather than cached.
        /// </summary>
        private RectTransform safeAreaRectTransform =>
            gameObject.FindComponent<RectTransform>("SafeArea");


        /// <summary>
        /// Rebuilt from the child hierarchy on every access, so it reflects added or removed
        /// pop-ups but allocates a new list each time.
        /// </summary>
        private List<IPopUp> popUps => GetComponentsInChildren<IPopUp>(true).ToList();

        #region MonoBehaviour methods

        public override void Initialize()
        {
            base.Initialize();

            // Each serialized pop-up is registered as it is, so Get returns that very object, not a
            // spawned copy.
            foreach (var popUp in popupPrefabs)
            {
                Create<IPopUp>(popUp);
            }
        }

        #endregion

        #region DataControl

        /// <summary>
        /// Returns default(T), which is null for reference types, so callers should check before
        /// use.
        /// </summary>
        public T Create<T>(IPopUp prefab = null) where T : IPopUp
        {
            var popUp = (BasePopUp)prefab;
            // Falls back to the first serialized entry of exactly type T; if none exists, popUp
            // stays null and the next line throws.
            popUp ??= popupPrefabs.Find(item => item.GetType() == typeof(T));

            // Registered by being a child of the safe area, where popUps finds it.
            popUp.transform.SetParent(safeAreaRectTransform, false);
            return (T)(IPopUp)popUp;
        }

        public T Get<T>() where T : IPopUp
        {
            return (T)popUps.Find(item => item.GetType() == typeof(T));
        }

        public T ForceGet<T>(IPopUp prefab = null) where T : IPopUp
        {
            var popUp = Get<T>();

            popUp ??= Create<T>(prefab);

            return popUp;
        }

        /// <summary>
        /// A null delay or duration means no value was given by the caller.
        /// </summary>
        public void Show<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
            var popUp = Get<T>() as BasePopUp;

            if (popUp == null) return;

            // Initialised at its first show, once the systems it reads have loaded the save.
            if (!popUp.IsInitialized) popUp.ForceInitialize();

            popUp.SetActive();
            popUp.Appear(delay, duration);
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
            var popUp = Get<T>();

            popUp?.Disappear(delay, duration);
        }

        public bool IsVisible<T>() where T : IPopUp
        {
            var popUp = Get<T>();
            if (popUp == null)
                return false;

            return popUp.IsVisible;
        }

        /// <summary>
        /// Hides every pop-up that is shown.
        /// </summary>
        public void HideAll(float? delay = null, float? duration = null)
        {
            popUps.Where(popUp => popUp.IsVisible).ToList().ForEach(popUp => popUp.Disappear(delay, duration));
        }

        #endregion
    }
}
