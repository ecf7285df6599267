// Stand-in for RennoNia.Advertisements.RLRewardedAdResult (moved from src: the ad stand-in's callback passes it).
namespace RennoNia.Advertisements
{
    public enum RLRewardedAdResult
    {
        /// <summary>
        /// Failed is 0, so an unset result reads as Failed, not Finished.
        /// </summary>
        Failed,
        Skipped,
        Finished,
        Shown,
        NotLoaded
    }
}
