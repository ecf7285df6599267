/*
 * Uses the base countdown unchanged, with 3 minutes (180 seconds, or 3 ticks in the editor) and
 * SpeedUpAnalytics labels, overriding none of its hooks.
 */
using UnityEngine;
using LanroTra.Systems.Analytics;

namespace LanroTra.UI.Footer
{
    public class SpeedUpBoosterView : BaseTimedRewardedView
    {
        #region Lazy Fields
        protected override float TimerDuration => 3f;

        protected override string RewardedCategory => SpeedUpAnalytics.RewardedCategory;

        protected override string RewardedSource => SpeedUpAnalytics.RewardedSource;

        protected override string RewardedItem => SpeedUpAnalytics.RewardedItem;
        #endregion
    }
}
