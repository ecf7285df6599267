/*
 * An AudioSource holder that also exposes an array of Sound entries.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    public interface ISoundable : IListenable
    {
        Sound[] Sounds { get; }
    }
}
