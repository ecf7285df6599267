using DG.Tweening;
using UnityEngine;
using UnityEngine.UI;

namespace LanroTra.Systems.Tutorial
{
    /// <summary>
    /// Swipe gesture tutorial; rightTo and leftTo are serialized so the two swipe targets are set
    /// in the Inspector.
    /// </summary>
    public class SwipeHandTutorial : BaseHandTutorial
    {
        [SerializeField] private Vector2 rightTo;
        [SerializeField] private Vector2 leftTo;

        protected override void SetDefaults()
        {
        }

        protected override void OnPreAppear()
        {
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
        }
    }
}
