/*
 * Lets any IAnalyticsEvent send itself through AnalyticsController.
 */
namespace LanroTra.OrderLinker.Analytics.Events
{
    public static class AnalyticsEventExtensions
    {
        public static void SendPublisherEvent(this IAnalyticsEvent analyticsEvent)
        {
            AnalyticsController.SendAnalyticsEvent(analyticsEvent);
        }
    }
}
