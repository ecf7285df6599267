/*
 * Event holding the Multiplier value given to Create; its private setter keeps it unchanged
 * outside the class.
 */
namespace LanroTra.UI.Footer.Events {
    using Systems.EventSystem;

    public class UserLostCoinMultiplierEvent : CustomEvent {
        public float Multiplier { get; private set; } = 0;

        public static UserLostCoinMultiplierEvent Create(float multiplier) {
            return new UserLostCoinMultiplierEvent {Multiplier = multiplier};
        }
    }
}
