// Stand-in for RennoNia.Model.RLAdFormat (moved from src with the ad SDK's result enum).
namespace RennoNia.Model
{
    /// <summary>
    /// These are const, so callers compile the strings in and need a rebuild after any change.
    /// </summary>
    public class RLAdFormat
    {
        public const string Interstitial = "Fullscreen";
        public const string RewardedAd = "Rewarded Video";
        public const string Banner = "Banner";
    }
}
