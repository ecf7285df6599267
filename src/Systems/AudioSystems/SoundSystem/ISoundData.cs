/*
 * Sound clip data adding a SoundType enum alongside the inherited int Type.
 */
namespace LanroTra.Systems.AudioSystems.SoundSystem
{
    public interface ISoundData : IListenableData
    {
        SoundType TypeEnum { get; }   
    }
}
