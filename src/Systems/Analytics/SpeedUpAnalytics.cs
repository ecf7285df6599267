namespace LanroTra.Systems.Analytics
{
    /// <summary>
    /// Ad labels of the speed-up booster.
    /// </summary>
    public static class SpeedUpAnalytics
    {
        public const string RewardedCategory = "REWARDED_BOOSTER";
        public const string RewardedSource = "BUTTON";
        public const string RewardedItem = "speed_up";
    }
}
