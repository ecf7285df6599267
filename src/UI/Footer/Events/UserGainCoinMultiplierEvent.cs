/*
 * Event holding the AddingMultiplier value given to Create; the private setter keeps it fixed
 * outside the class, defaulting to 0.
 */
namespace LanroTra.UI.Footer.Events {
    using Systems.EventSystem;

    public class UserGainCoinMultiplierEvent : CustomEvent {
        public float AddingMultiplier { get; private set; } = 0;

        public static UserGainCoinMultiplierEvent Create(float multiplier) {
            return new UserGainCoinMultiplierEvent {AddingMultiplier = multiplier};
        }
    }
}
