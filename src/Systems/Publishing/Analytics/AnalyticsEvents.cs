namespace LanroTra.Systems.Analytics.Events
{
    /// <summary>
    /// Level-progress analytics event names; each value is its own name.
    /// </summary>
    public static class State
    {
        public const string LoadedLevel = "LoadedLevel";
        public const string StartedPlaying = "StartedPlaying";
        public const string FinishedSuccessfully = "FinishedSuccessfully";
        public const string FinishedWithFail = "FinishedWithFail";
    }

    /// <summary>
    /// Rewarded ad tracking names; each value is its own name.
    /// </summary>
    public static class AnalyticsTracks
    {
        public const string REW_BEGIN = "REW_BEGIN";
        public const string REW_FAILED = "REW_FAILED";
        public const string REW_END = "REW_END";
    }
}
