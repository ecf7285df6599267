using LanroTra.Systems;

namespace LanroTra.OrderLinker.Onboarding
{
    /// <summary>
    /// The game has no weather, so there is nothing to apply.
    /// </summary>
    public class CityWeatherManager : BaseSystem<CityWeatherManager>
    {
        public void ApplyShuffledWeathers()
        {
        }
    }
}
