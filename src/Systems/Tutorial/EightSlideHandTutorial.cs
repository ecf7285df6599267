using DG.Tweening;
using UnityEngine;

namespace LanroTra.Systems.Tutorial
{
    /// <summary>
    /// Figure-eight hand gesture tutorial, built on BaseHandTutorial and holding an Animator
    /// reference.
    /// </summary>
    public class EightSlideHandTutorial : BaseHandTutorial
    {
        private Animator _animator;

        Animator animator => _animator ??= GetComponent<Animator>();

        protected override void SetDefaults()
        {
            base.SetDefaults();
            animator.enabled = false;
        }

        /// <summary>
        /// The Animator plays its state from the start for duration, then again after
        /// delayBetweenLoops while the hand is shown.
        /// </summary>
        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
            animator.enabled = true;
            animator.Play(0, -1, 0f);

            LoopWhileShown(DOTween.Sequence().AppendInterval(duration));
        }
    }
}
