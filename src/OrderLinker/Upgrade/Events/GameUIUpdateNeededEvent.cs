using CustomEvent = LanroTra.Systems.EventSystem.CustomEvent;

namespace LanroTra.OrderLinker.Upgrade.Events
{
    /// <summary>
    /// Asks the game UI to refresh after an upgrade.
    /// </summary>
    public class GameUIUpdateNeededEvent : CustomEvent
    {
        public static GameUIUpdateNeededEvent Create()
        {
            return Get<GameUIUpdateNeededEvent>();
        }
    }
}
