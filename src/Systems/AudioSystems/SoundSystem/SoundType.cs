/*
 * Sound effect ids; None is value 0, the default, through CurrencyUpdate at 4.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    public enum SoundType
    {
        None,
        ButtonClick,
        ToggleButtonEnabled,
        ToggleButtonDisabled,
        CurrencyUpdate
    }
}
