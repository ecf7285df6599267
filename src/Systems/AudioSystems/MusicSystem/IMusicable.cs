/*
 * An AudioSource holder that also exposes a Music instance.
 */
namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public interface IMusicable : IListenable
    {
        Music Music { get; }
    }
}
