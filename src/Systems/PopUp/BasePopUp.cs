/*
 * Abstract base for pop-up windows built on BaseWindow. It gives subclasses the serialized
 * contents and background references. Once a disappear finishes, it starts a coroutine that yields
 * a single frame.
 */
using System.Collections;
using LanroTra.Systems.Windows;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace LanroTra.Systems.PopUp
{
    public abstract partial class BasePopUp : BaseWindow, IPopUp
    {
        [SerializeField] private RectTransform _contentsRectTransform;
        protected RectTransform contentsRectTransform => _contentsRectTransform;

        [SerializeField] private Graphic _backGroundGraphic;
        protected Graphic backgroundGraphic => _backGroundGraphic;

        private Button _backgroundButton;
        protected Button backgroundButton => _backgroundButton;

        /// <summary>
        /// Holds the coroutine started after the first completed disappear. Nothing here clears it,
        /// so later disappears on the same instance start no new coroutine.
        /// </summary>
        private Coroutine destroyCoroutine;

        #region MonoBehaviour methods

        protected override void Initialize()
        {
            base.Initialize();
        }

        /// <summary>
        /// Does nothing unless a subclass overrides it.
        /// </summary>
        public virtual void OnBackgroundTap()
        {
        }

        /// <summary>
        /// The base completion logic runs first, then the null check keeps the coroutine to a
        /// single start.
        /// </summary>
        protected override void OnDisappearingComplete()
        {
            base.OnDisappearingComplete();

            if (destroyCoroutine == null)
                destroyCoroutine = StartCoroutine(DestroyCoroutine());
        }

        #endregion


        #region Methods

        private IEnumerator DestroyCoroutine()
        {
            yield return null;
        }

        #endregion
    }
}
