// Stand-in for DOTween's UI module (DG.Tweening): CanvasGroup, Image and RectTransform shortcuts.
using UnityEngine;
using UnityEngine.UI;

namespace DG.Tweening
{
    public static class DOTweenModuleUI
    {
        public static Tweener DOFade(this CanvasGroup target, float endValue, float duration) =>
            Tweens.Float(target, () => target.alpha, x => target.alpha = x, endValue, duration);

        public static Tweener DOColor(this Image target, Color endValue, float duration) =>
            Tweens.Color(target, () => target.color, x => target.color = x, endValue, duration);

        public static Tweener DOFade(this Image target, float endValue, float duration) =>
            Tweens.Float(target, () => target.color.a, x => { var c = target.color; c.a = x; target.color = c; }, endValue, duration);

        /// <summary>
        /// In these three anchor shortcuts snapping is ignored; in the library, true rounds the
        /// values to whole numbers.
        /// </summary>
        public static Tweener DOAnchorPos(this RectTransform target, Vector2 endValue, float duration, bool snapping = false) =>
            Tweens.Vector2(target, () => target.anchoredPosition, x => target.anchoredPosition = x, endValue, duration);

        public static Tweener DOAnchorPosX(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Tweens.Float(target, () => target.anchoredPosition.x, x => target.anchoredPosition = new Vector2(x, target.anchoredPosition.y), endValue, duration);

        public static Tweener DOAnchorPosY(this RectTransform target, float endValue, float duration, bool snapping = false) =>
            Tweens.Float(target, () => target.anchoredPosition.y, x => target.anchoredPosition = new Vector2(target.anchoredPosition.x, x), endValue, duration);
    }
}
