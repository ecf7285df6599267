/*
 * Pairs an event name with its EventParams. Both setters are private, so outside code sets them
 * only through Create.
 */
namespace LanroTra.OrderLinker.Analytics.Events
{
    public class AnalyticsEvent : IAnalyticsEvent
    {
        private string _eventName;
        private EventParams _parameters;

        public string Name
        {
            get => _eventName;
            private set => _eventName = value;
        }

        public EventParams Parameters
        {
            get => _parameters;
            private set => _parameters = value;
        }

        /// <summary>
        /// The EventParams reference is stored as given, so later changes to that object show up in
        /// this event.
        /// </summary>
        public static AnalyticsEvent Create(string eventName, EventParams parameters)
        {
            var result = new AnalyticsEvent();

            result.Name = eventName;
            result.Parameters = parameters;

            return result;
        }
    }
}
