/*
 * ScriptableObject asset, created from the asset menu, with link tuning values and DOTween
 * move-down ease, duration and overshoot settings.
 */
using DG.Tweening;
using UnityEngine;

namespace LanroTra.OrderLinker.Commons
{
    [CreateAssetMenu(fileName = "OrderLinkGameSettings", menuName = "ScriptableObject/OrderLinkGameSettings")]
    public class OrderLinkGameSettings : ScriptableObject
    {
        /// <summary>
        /// MIN_LINK_COUNT has no initializer, so it stays 0 until set in the asset.
        /// </summary>
        [Header("Link")] public int MIN_LINK_COUNT;
        public float glowAvailableLinkDuration = 1;
        public float eachGridObjectDestroyDelay = 0.05f;
        public Color LineColor = Color.white;
     
        [Header("Move")] 
        public Ease moveDownEase;
        public float moveDownDuration = 0.35f;
        public float moveDownEaseOvershoot = 1.25f;
    }
}
