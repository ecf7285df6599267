/*
 * Music clip data adding a loop flag and a MusicType enum value.
 */
namespace LanroTra.Systems.AudioSystems.MusicSystem
{
    public interface IMusicData : IListenableData
    {
        bool Loop { get; }
        MusicType TypeEnum { get; }
    }
}
