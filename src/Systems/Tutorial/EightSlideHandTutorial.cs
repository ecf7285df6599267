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

        Animator animator => null;

        protected override void SetDefaults()
        {
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
        }
    }
}
