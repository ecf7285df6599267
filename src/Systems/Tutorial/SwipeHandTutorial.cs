/*
 * Animates a tutorial hand swiping between two serialized anchored positions, starting from
 * leftTo.
 */
using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    public class SwipeHandTutorial : BaseHandTutorial
    {
        [SerializeField] private Vector2 rightTo;
        [SerializeField] private Vector2 leftTo;

        protected override void SetDefaults()
        {
            base.SetDefaults();
            handRectTransform.anchoredPosition = leftTo;
        }

        protected override void OnPreAppear()
        {
            // Resets to leftTo before each appearance, so the hand starts there whatever position
            // an earlier animation left it in.
            SetDefaults();
        }

        /// <summary>
        /// The hand swipes right and back left, then plays again after delayBetweenLoops while it
        /// is shown.
        /// </summary>
        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            // One pass takes twice duration: with 0.5, the hand reaches rightTo at 0.5 s and is
            // back at leftTo at 1 s.
            LoopWhileShown(DOTween.Sequence()
                .Append(handRectTransform.DOAnchorPos(rightTo, duration).SetEase(ease))
                .Append(handRectTransform.DOAnchorPos(leftTo, duration).SetEase(ease)));
        }
    }
}
