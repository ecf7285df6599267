namespace LanroTra.OrderLinker.Analytics
{
    /// <summary>
    /// Names of the game's own analytics events.
    /// </summary>
    public static class AnalyticsEvents
    {
        public const string AUTOPLAY_USE = "autoplay_use";
    }
}
