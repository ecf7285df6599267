/*
 * Read-only description of a playable clip: int type, name, AudioClip, volume and pitch.
 */
using System;

namespace LanroTra.Systems.AudioSystems
{
    public interface IListenableData
    {
        int Type { get; }
        string Name { get; }
        UnityEngine.AudioClip Clip { get; }
        float Volume { get; }
        float Pitch { get; }
    }
}
