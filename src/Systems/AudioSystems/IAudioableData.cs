/*
 * Read-only playback settings matching Unity AudioSource properties: priority, volume, pitch,
 * stereo pan, spatial blend, reverb zone mix, plus 3D sound settings.
 */
namespace LanroTra.Systems.AudioSystems
{
    public interface IAudioableData
    {
        int Priority { get; }
        float Volume { get; }
        float Pitch { get; }
        float StereoPan { get; }
        float SpatialBlend { get; }
        float ReverbZoneMix { get; }
        ThreeDSoundSettings ThreeDSoundSettings { get; }
    }
}
