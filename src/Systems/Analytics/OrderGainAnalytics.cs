/*
 * Each send helper builds an analytics event from the caller's name and an empty parameter set,
 * then sends it straight to the publisher channel. The constants label this booster's rewarded ad.
 */
using LanroTra.OrderLinker.Analytics;
using LanroTra.OrderLinker.Analytics.Events;

namespace LanroTra.Systems.Analytics
{
    /// <summary>
    /// Ad labels and events of the order gain booster.
    /// </summary>
    public static class OrderGainAnalytics
    {
        public const string RewardedCategory = "REWARDED_BOOSTER";
        public const string RewardedSource = "BUTTON";
        public const string RewardedItem = "order_gain";

        /// <summary>
        /// The name is passed on unchanged, and the two helpers have identical bodies.
        /// </summary>
        public static void SendCoinMultiplierEvent(string name) => AnalyticsEvent.Create(name, EventParams.Create()).SendPublisherEvent();

        public static void SendXpMultiplierEvent(string name) => AnalyticsEvent.Create(name, EventParams.Create()).SendPublisherEvent();
    }
}
