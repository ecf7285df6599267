/*
 * Contract for an analytics event: a name plus its EventParams parameters.
 */
namespace LanroTra.OrderLinker.Analytics
{
    public interface IAnalyticsEvent
    {
        string Name { get; }
        EventParams Parameters { get; }
    }
}
