/*
 * Window with no behaviour of its own; it exposes the RectTransforms assigned in the inspector
 * through read-only properties so other code can reach them.
 */
using System;
using DG.Tweening;
using LanroTra.Systems.GameStates;
using LanroTra.Systems.Levels.Events;
using UnityEngine;

namespace LanroTra.Systems.Windows.MainUIWindows
{
    public class StaticMainCanvas : BaseWindow
    {
        /// <summary>
        /// Groups the three RectTransforms of the order-linker collectible display so they
        /// serialize as one inspector block.
        /// </summary>
        [Serializable]
        public class OrderLinkerCollectibleRects
        {
            public RectTransform OrderShowcaseRect;
            public RectTransform CollectedItemInfoRect;
            public RectTransform CollectedItemImageParentRect;
        }

        [SerializeField] private RectTransform currencyRect;
        [SerializeField] private RectTransform experienceRect;
        [SerializeField] private RectTransform upgradeRect;
        [SerializeField] private RectTransform autoPlayRect;
        [SerializeField] private RectTransform gainMultiplierRect;
        [SerializeField] private OrderLinkerCollectibleRects orderLinkerCollectible;
        private RectTransform safeAreaTransform;
        public RectTransform CurrencyRect => currencyRect;
        public RectTransform ExperienceRect => experienceRect;
        public RectTransform UpgradeRect => upgradeRect;
        public RectTransform AutoplayRect => autoPlayRect;
        public RectTransform GainMultiplierRect => gainMultiplierRect;
        public OrderLinkerCollectibleRects OrderLinkerCollectible => orderLinkerCollectible;
        public RectTransform SafeAreaRectTransform => safeAreaTransform;
        /// <summary>
        /// Overrides Initialize with an empty body, so this window does no setup of its own.
        /// </summary>
        protected override void Initialize()
        {
        }
    }
}
