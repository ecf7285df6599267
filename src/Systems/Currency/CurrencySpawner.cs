using LanroTra.Constants;

namespace LanroTra.Systems.Currency
{
    /// <summary>
    /// Pays coins into the GOLD currency.
    /// </summary>
    public class CurrencySpawner : BaseSystem<CurrencySpawner>
    {
        public void SpawnCoin(int amount)
        {
            CurrencySystem.Instance.GetCurrency(GalnonoConstants.GOLD_CURRENCY).AddCurrency(amount);
        }
    }
}
