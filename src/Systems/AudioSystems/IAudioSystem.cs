/*
 * Contract for an audio system exposing a Unity AudioMixerGroup.
 */
using UnityEngine.Audio;

namespace LanroTra.Systems.AudioSystems
{
    public interface IAudioSystem
    {
        AudioMixerGroup AudioMixerGroup { get; }
    }
}
