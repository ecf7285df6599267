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
        private List<IPopUp> popUps => GetComponentsInChildren<IPopUp>().ToList();

        #region MonoBehaviour methods

        public override void Initialize()
        {
        }

        #endregion

        #region DataControl

        /// <summary>
        /// Returns default(T), which is null for reference types, so callers should check before
        /// use.
        /// </summary>
        public T Create<T>(IPopUp prefab = null) where T : IPopUp
        {
            return default(T);
        }

        public T Get<T>() where T : IPopUp
        {
            return default(T);
        }

        public T ForceGet<T>(IPopUp prefab = null) where T : IPopUp
        {
            return default(T);
        }

        /// <summary>
        /// A null delay or duration means no value was given by the caller.
        /// </summary>
        public void Show<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
            var popUp = popupPrefabs.Find(item => item.GetType() == typeof(T));

            if (popUp == null) return;

            // Initialised at its first show, once the systems it reads have loaded the save.
            if (!popUp.IsInitialized) popUp.ForceInitialize();

            popUp.SetActive();
            popUp.Appear(delay, duration);
        }

        public void Hide<T>(float? delay = null, float? duration = null) where T : IPopUp
        {
        }

        public bool IsVisible<T>() where T : IPopUp
        {
            return default(bool);
        }

        public void HideAll(float? delay = null, float? duration = null)
        {
        }

        #endregion
    }
}
