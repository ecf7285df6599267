/*
 * Music track ids; None is value 0, the default.
 */
namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public enum MusicType
    {
        None,
        Music1,
    }
}
