namespace LanroTra.Constants
{
    /// <summary>
    /// Plain UI texts; there is no localisation system.
    /// </summary>
    public static class LocalizationConstants
    {
        public static class Common
        {
            public const string FULLY_UPGRADED = "Fully upgraded";
            public const string INSUFFICIENT_FUNDS = "Insufficient funds";
            public const string KEEP_SELLING = "Keep selling";
        }
    }
}
