using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    /// <summary>
    /// Tap gesture tutorial; the tap RectTransform and Image are assigned in the Inspector.
    /// </summary>
    public class TapHandTutorial : BaseHandTutorial
    {
        [SerializeField] private RectTransform tapRectTransform;
        [SerializeField] private Image tapImage;

        protected override void SetDefaults()
        {
            base.SetDefaults();
            tapRectTransform.localScale = Vector3.zero;
            tapImage.color = new Color(tapImage.color.r, tapImage.color.g, tapImage.color.b, 1);
        }

        /// <summary>
        /// The tap grows while it fades out, then plays again after delayBetweenLoops while the
        /// hand is shown.
        /// </summary>
        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            SetDefaults();

            LoopWhileShown(DOTween.Sequence()
                .Append(tapRectTransform.DOScale(1, duration).SetEase(ease))
                .Join(tapImage.DOFade(0, duration).SetEase(ease)));
        }
    }
}
