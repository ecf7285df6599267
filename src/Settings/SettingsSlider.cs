/*
 * A two-state switch visual: it recolors the background and the mark and slides the mark to x 0
 * when active or x -50 when inactive, over the given duration.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Settings
{
    public class SettingsSlider : MonoBehaviour
    {
        [SerializeField] private Image background;
        [SerializeField] private Image mark;
        [SerializeField] private RectTransform markTransform;

        [Space(5)]
        [SerializeField] private Color activeBackgroundColor;
        [SerializeField] private Color activeMarkColor;
        [Space(5)]
        [SerializeField] private Color inactivateBackgroundColor;
        [SerializeField] private Color inactivateMarkColor;

        /// <summary>
        /// Holds only the position tween; the color tweens are not stored.
        /// </summary>
        private Tween tween;

        public void OnStatusChange(bool isActive, float duration)
        {
            // Kill(false) stops a running slide where it is without jumping to its end, so the new
            // slide starts from the mark's current position.
            if (tween != null && tween.active)
                tween.Kill(false);

            if (isActive)
            {
                background.DOColor(activeBackgroundColor, duration);
                mark.DOColor(activeMarkColor, duration);

                tween = markTransform.DOAnchorPosX(+0, duration)
                                     .SetEase(Ease.OutSine);
            }
            else
            {
                background.DOColor(inactivateBackgroundColor, duration);
                mark.DOColor(inactivateMarkColor, duration);

                // A duration of 0 places the mark and colors at once, as the popup's
                // initialization uses.
                tween = markTransform.DOAnchorPosX(-50, duration)
                                     .SetEase(Ease.OutSine);
            }
        }
    }
}
