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
        }

        protected override void PlayTutorialAnimation(bool isFirst = true)
        {
        }
    }
}
