using System.Collections.Generic;
using System.Linq;
using LanroTra.Extensions;
using LanroTra.Systems.EditorSystem;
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
