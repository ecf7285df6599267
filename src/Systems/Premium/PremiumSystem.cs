/*
 * Holds the saved no-ads flag read through HasNoAd; BuyHasNoAd is empty, so nothing here sets it.
 */
using LanroTra.Systems.Publishing.Ad;
using LanroTra.Systems.Save;
using UnityEngine;

namespace LanroTra.Systems.Premium
{
    public class PremiumSystem : BaseSystem<PremiumSystem>
    {
        #region Varialbles

        [SavedAs("Galnono.Premium.HasNoAd")] private bool hasNoAd;

        public bool HasNoAd => hasNoAd;

        #endregion

        public void BuyHasNoAd()
        {
        }
    }
}
