/*
 * Contract for anything exposing a Unity AudioSource to play through.
 */
namespace LanroTra.Systems.AudioSystems
{
    public interface IListenable
    {
        UnityEngine.AudioSource AudioSource { get; }
    }
}
