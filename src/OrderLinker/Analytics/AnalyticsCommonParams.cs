namespace LanroTra.OrderLinker.Analytics
{
    /// <summary>
    /// Parameter names shared by the game's analytics events.
    /// </summary>
    public static class AnalyticsCommonParams
    {
        public const string LEVEL_NUMBER = "level_number";
    }
}
