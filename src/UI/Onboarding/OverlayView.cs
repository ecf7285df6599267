/*
 * Drives the onboarding overlay: a faded background whose unmasked areas expose the grid, the
 * order area or a UI button, one at a time. UpdateView picks the area by visibility type,
 * activates only that area's rect and sizes it from grid bounds, from a settings factor, or from a
 * target rect that SetTargetUIRect must supply first. Show and Hide fade the shared CanvasGroup
 * over 0.3 seconds. Show activates the object before fading in, and Hide deactivates it after
 * fading out.
 */
using DG.Tweening;
using System;
using Cysharp.Threading.Tasks;
using LanroTra.OrderLinker.Onboarding.Commands;
using LanroTra.Systems.CollectableSystem;
using LanroTra.Systems.GameSettingSystem;
using LanroTra.Systems.Windows.MainUIWindows;
using LanroTra.Utility.HelperClasses;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace LanroTra.UI.Onboarding
{
    public class OverlayView : MonoBehaviour
    {
        /// <summary>
        /// Concrete subclass so the generic dictionary can be serialized and filled in the
        /// Inspector; UpdateUnmaskedArea acts only on types present as keys.
        /// </summary>
        [Serializable]
        private class OverlayDictionary : SerializableDictionary<OverlayVisibilityType, bool>
        {
        }

        [SerializeField] private OverlayDictionary _Overlays;

        [SerializeField] private RectTransform _GridUnmaskedAreaRect;
        [SerializeField] private RectTransform _OrderUnmaskedAreaRect;
        [SerializeField] private RectTransform _UIButtonUnmaskedAreaRect;
        [SerializeField] private CanvasGroup _CanvasGroup;

        private RectTransform _targetUIRect;
        /// <summary>
        /// Nullable so "not captured yet" is told apart from a captured width of zero.
        /// </summary>
        private float? _orderUnmaskedAreaWidth;

        public void UpdateView(OverlayVisibilityType visibilityType)
        {
            UpdateUnmaskedArea(visibilityType);
        }

        private void UpdateUnmaskedArea(OverlayVisibilityType visibilityType)
        {
            // Only the key's presence decides; a type missing from _Overlays leaves every unmasked
            // rect as it was.
            if (_Overlays.TryGetValue(visibilityType, out bool visible) == false)
                return;

            // At most one of the three unmasked rects is active afterwards; a type other than
            // these three turns all of them off.
            _GridUnmaskedAreaRect.gameObject.SetActive(visibilityType is OverlayVisibilityType.Grid);
            _OrderUnmaskedAreaRect.gameObject.SetActive(visibilityType is OverlayVisibilityType.Order);
            _UIButtonUnmaskedAreaRect.gameObject.SetActive(visibilityType is OverlayVisibilityType.UIButton);

            switch (visibilityType)
            {
                case OverlayVisibilityType.Grid:
                {
                    UpdateGridUnmaskedArea();
                    break;
                }
                case OverlayVisibilityType.Order:
                {
                    UpdateOrderUnmaskedArea();
                    break;
                }
                case OverlayVisibilityType.UIButton:
                {
                    UpdateUIButtonUnmaskedArea();
                    break;
                }
            }
        }

        private void UpdateUIButtonUnmaskedArea()
        {
            // With no target set through SetTargetUIRect, the button area keeps its last position
            // and size.
            if (_targetUIRect is null)
                return;

            // anchoredPosition is relative to each rect's own anchors, so the two only line up
            // when they share parent space and anchor setup.
            _UIButtonUnmaskedAreaRect.anchoredPosition = _targetUIRect.anchoredPosition;
            // The hole is 1.5 times the target in each dimension, e.g. a 100x40 button gives a
            // 150x60 hole.
            _UIButtonUnmaskedAreaRect.sizeDelta = new Vector2(_targetUIRect.rect.width * 1.5f, _targetUIRect.rect.height * 1.5f);
        }

        private void UpdateGridUnmaskedArea()
        {
            float outlineWidth = GameSettingProvider.Provider.AssetsData.OverlayView.GridOutline;
            // Size works out to (2.5*step - left - right, 1.1*step - top - bottom); with step 100
            // and all four margins 20 that is 210 by 70, and the position becomes (105, -35), half
            // the size right and down from the anchor.
            float xOffset = CollectableGridSize.step * 2.5f;
            float yOffset = CollectableGridSize.step * 1.1f;
            var bottomLeft = new Vector2(0, yOffset) - new Vector2(CollectableGridSize.left, CollectableGridSize.top);
            var topRight = new Vector2(xOffset, 0) -
                           new Vector2(CollectableGridSize.right, CollectableGridSize.bottom);
            _GridUnmaskedAreaRect.sizeDelta = topRight + bottomLeft;
            _GridUnmaskedAreaRect.anchoredPosition = new Vector2(_GridUnmaskedAreaRect.sizeDelta.x / 2, -_GridUnmaskedAreaRect.sizeDelta.y / 2);
        }

        private void UpdateOrderUnmaskedArea()
        {
            // The width as laid out is kept from the first call, so every call scales that same
            // width; with a factor of 0.8 the hole stays at 0.8 of it.
            _orderUnmaskedAreaWidth ??= _OrderUnmaskedAreaRect.sizeDelta.x;
            // Only the width is scaled by MainCanvasUnmaskedOrdersWidth; the height stays as laid
            // out.
            var x = _orderUnmaskedAreaWidth.Value * GameSettingProvider.Provider.MainCanvasUnmaskedOrdersWidth;
            _OrderUnmaskedAreaRect.sizeDelta = new Vector2(x, _OrderUnmaskedAreaRect.sizeDelta.y);
        }

        public void SetTargetUIRect(RectTransform targetUIRect)
        {
            _targetUIRect = targetUIRect;
        }

        /// <summary>
        /// Activates the overlay and fades the background in to the given alpha.
        /// </summary>
        public async UniTask Show(float backgroundAlpha)
        {
            // The fade starts from whatever alpha the group holds, so after a Hide it rises from 0
            // to backgroundAlpha.
            gameObject.SetActive(true);
            await _CanvasGroup.DOFade(backgroundAlpha, 0.3f);
        }

        /// <summary>
        /// Fades the background out, then deactivates the overlay.
        /// </summary>
        public async UniTask Hide()
        {
            await _CanvasGroup.DOFade(0, 0.3f);
            gameObject.SetActive(false);
        }
    }
}
